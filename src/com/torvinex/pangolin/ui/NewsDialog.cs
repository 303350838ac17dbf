/*
 * Shows one news dialog described by the game config, at most once per news id. Check queues Show
 * on the app's sequence runner when four things hold: the config exists, a profile is loaded, the
 * profile's stats pass the conditions under an And test, and the id differs from the one stored in
 * PlayerPrefs. Show loads the prefab, adds it to the dialog root and calls Setup, which fills
 * whichever text, image and button fields are assigned. The id is stored as seen only when the
 * opening transition completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui
{
    /// <summary>
    /// Used for showing news blocks from game config, containing text and an image.
    /// </summary>
    public class NewsDialog : BaseDialog
    {
        /// <summary>
        /// Id of the displayed news, written to PlayerPrefs once the dialog has finished opening.
        /// </summary>
        private string currentId;

        [SerializeField] 
        private Text titleText;
        
        [SerializeField] 
        private Text bodyText;

        [SerializeField] 
        private ButtonSymbol button;

        [SerializeField] 
        private GameObject externalLinkButtonsContainer;

        [SerializeField] 
        private ButtonSymbol externalLinkDismissButton;

        [SerializeField] 
        private ButtonSymbol externalLinkButton;
        
        [SerializeField]
        private Image characterImage;

        const string PREF_LAST_SEEN = "NewsLastSeen";

        /// <summary>
        /// Stays null unless Setup found both an external link button and its text id.
        /// </summary>
        private string externalUrl;

        /// <summary>
        /// Checks and opens if we're to show this.
        /// </summary>
        public static void Check()
        {
            NewsConfig config = GameConfigHandler.Instance.Data.NewsConfig;
            
            if (config != null && App.HasProfile && App.Instance.Profile.Stats.CheckConditions(config.conditions, PlayerStats.TestTypes.And))
            {
                string lastSeen = PlayerPrefs.GetString(PREF_LAST_SEEN, null);
                if (config.id != lastSeen)
                {
                    App.Instance.SequenceRunner.QueueAppend(Show, config);
                }
            }
        }

        /// <summary>
        /// Removing the stored id lets Check show the current news again.
        /// </summary>
        public static void ResetLastSeen()
        {
            PlayerPrefs.DeleteKey(PREF_LAST_SEEN);
        }

        private static IEnumerator Show(NewsConfig newsConfig)
        {
            NewsDialog newsDialogPrefab = Resources.Load<NewsDialog>("UIPrefabs/NewsDialog");
            NewsDialog newsDialog = App.Instance.RootUI.Dialogs.AddDialogPrefab(newsDialogPrefab);
            newsDialog.Setup(newsConfig);
            // Yields frames while the dialog exists, is closed and is not transitioning; the
            // sequence step ends once it starts opening, is open, or is destroyed.
            while (newsDialog && (newsDialog.IsClosed && !newsDialog.IsTransitioning))
            {
                yield return null;
            }
        }
        
        private void Setup(NewsConfig newsConfig)
        {
            currentId = newsConfig.id;
            
            if (titleText && !string.IsNullOrEmpty(newsConfig.titleText_id))
            {
                Lang.SetTran(titleText, newsConfig.titleText_id);
            }
            if (bodyText && !string.IsNullOrEmpty(newsConfig.bodyText_id))
            {
                Lang.SetTran(bodyText, newsConfig.bodyText_id);
            }
            if (characterImage && !string.IsNullOrEmpty(newsConfig.characterImage))
            {
                ResourceCache.LoadSpriteIntoImage(newsConfig.characterImage, characterImage, ResourceCache.Scope.Scene);
            }

            if (button && !string.IsNullOrEmpty(newsConfig.buttonText_id))
            {
                button.TextId = newsConfig.buttonText_id;
            }
            // The dismiss button beside the external link reuses the main button's text id.
            if  (externalLinkDismissButton && !string.IsNullOrEmpty(newsConfig.buttonText_id))
            {
                externalLinkDismissButton.TextId = newsConfig.buttonText_id;
            }

            if (externalLinkButton && !string.IsNullOrEmpty(newsConfig.externalLinkButtonText_id))
            {
                this.externalLinkButton.TextId = newsConfig.externalLinkButtonText_id;
                // The link text is translated with the player's clide filled in;
                // OnVisitExternalLink opens it.
                externalUrl = Lang.Tran(newsConfig.externalLink_id, "clide", App.Instance.Profile.GetServerOrLocalClide());
            }
            
            // Either the single button or the external link buttons show, never both; the link
            // choice needs both the config flag and a link id.
            bool showExternalLink = newsConfig.showExternalLinkButton && !String.IsNullOrEmpty(newsConfig.externalLink_id);
            if (this.button != null) this.button.gameObject.SetActive(!showExternalLink);
            if (externalLinkButtonsContainer != null) externalLinkButtonsContainer.gameObject.SetActive(showExternalLink);
        }
        
        protected override void OnTransitionInComplete()
        {
            base.OnTransitionInComplete();
            PlayerPrefs.SetString(PREF_LAST_SEEN, currentId);
        }

        public void OnVisitExternalLink()
        {
            Application.OpenURL(externalUrl);
        }
    }
}
