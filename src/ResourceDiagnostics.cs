/*
 * Debug overlay that lists six currencies from the player profile and colors each one by whether
 * the resources panel shows the same amount. ToggleUI creates or destroys a single instance that
 * survives scene loads, and OnGUI draws only while a profile exists and the panel is active in the
 * hierarchy.
 */
using UnityEngine;
using com.torvinex.pangolin.config;

public class ResourceDiagnostics : MonoBehaviour
    {

        /// <summary>
        /// The one live overlay, set and cleared only by ToggleUI.
        /// </summary>
        static ResourceDiagnostics Instance;

        GUIStyle BlackGUIStyle;
        ResourcesPanel ResourcesPanel;

        /// <summary>
        /// Row order on screen; MaxSoftCurrency2 and PickupCurrency1 have no panel value in
        /// GetActiveUIValue, so they always draw white.
        /// </summary>
        readonly ResourceType[] resourceTypes = new ResourceType[]
        {
	        ResourceType.SoftCurrency1,
	        ResourceType.SoftCurrency2,
            ResourceType.MaxSoftCurrency2,
	        ResourceType.PremiumCurrency,
	        ResourceType.EventCurrency1,
            ResourceType.PickupCurrency1
        };

        public static void ToggleUI()
        {
            if( Instance == null )
            {
                GameObject g = new GameObject("ResourceDiagnostics", typeof( ResourceDiagnostics ) );
                Instance = g.GetComponent<ResourceDiagnostics>();
                // Kept across scene loads so the overlay stays until it is toggled off.
                Object.DontDestroyOnLoad( g );
            }
            else
            {
                GameObject.Destroy( Instance.gameObject );
                Instance = null;
            }
        }

        void InitStyles()
        {
            // Built lazily on the first OnGUI call and reused afterwards.
            if( BlackGUIStyle == null )
            {
                BlackGUIStyle = new GUIStyle( GUI.skin.box );
                BlackGUIStyle.normal.background = MakeTex( 2, 2, Color.black );
            }
        }

        /// <summary>
        /// Fills a texture of the given size with one color, used as the solid background of the
        /// box.
        /// </summary>
        Texture2D MakeTex( int width, int height, Color col )
        {
            Color[] pix = new Color[width * height];

            for( int i = 0; i < pix.Length; ++i )
            {
                pix[i] = col;
            }

            Texture2D result = new Texture2D( width, height );
            result.SetPixels( pix );
            result.Apply();

            return result;
        }

        void OnGUI()
        {
            InitStyles();

            PlayerProfile playerProfile = App.Instance.Profile;
            if( ResourcesPanel == null )
            {
                // The panel is looked up once and cached; while it is still null the overlay tries
                // again on every OnGUI call.
                ResourcesPanel = App.Instance.ResourcesView.GetComponent<ResourcesPanel>();
            }

            if( playerProfile == null || ResourcesPanel == null || !ResourcesPanel.gameObject.activeInHierarchy )
            {
                return;
            }

            int height = 35;
            // Six rows of 35 pixels plus 5 pixels of padding give a box 215 pixels high, starting
            // 105 pixels from the top.
            int totalHeight = ( height * resourceTypes.Length ) + 5;
            Rect displayRect = new Rect( 0, 105, 500, totalHeight );

            GUI.Box( displayRect, string.Empty, BlackGUIStyle );
            displayRect.x += 10;

            GUIStyle style = new GUIStyle( GUI.skin.label );
            style.fontSize = 30;
            for( int i = 0; i < resourceTypes.Length; ++i )
            {
                int activeUIValue = GetActiveUIValue( resourceTypes[i] );
                int profileValue = playerProfile.Resources.Get(resourceTypes[i]);
                // Green when panel and profile agree, red when they differ, white when the panel
                // has no value (-1) for this type.
                Color col = activeUIValue != -1 ? ( activeUIValue == profileValue ? Color.green : Color.red ) : Color.white;
                style.normal.textColor = col;
                GUI.Label( displayRect, string.Format("{0}: {1}", resourceTypes[i], profileValue), style );
                displayRect.y += height;
            }
        }

        /// <summary>
        /// Returns the amount the panel shows for type, or -1 when the panel has no field for it.
        /// </summary>
        int GetActiveUIValue( ResourceType type )
        {
            switch( type )
            {
                case ResourceType.PremiumCurrency:
                {
                    return ResourcesPanel.PremiumCurrencyAmount;
                }
                case ResourceType.SoftCurrency1:
                {
                    return ResourcesPanel.SoftCurrency1Amount;
                }
                case ResourceType.EventCurrency1:
                {
                    return ResourcesPanel.EventCurrency1Amount;
                }
                case ResourceType.SoftCurrency2:
                {
                    return ResourcesPanel.SoftCurrency2Amount;
                }
                default:
                {
                    return -1;
                }
            }
        }
    }
