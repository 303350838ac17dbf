using System.Collections.Generic;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui
{
    /// <summary>
    /// The missions dialog's list: the player's mission rank with its stars, then one row per active
    /// mission (the event mission last) with its task and progress counted from the mission's start.
    /// </summary>
    public class MissionListWidget : MonoBehaviour
    {
        public Text RankLabel;
        public Text RowPrefab;

        private readonly List<Text> rows = new List<Text>();

        private void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            PlayerProfile profile = App.Instance.Profile;
            MissionRankTemplate rank = profile.Missions.MissionRank;
            if (rank != null)
            {
                RankLabel.text = Lang.Tran("mission-rank", new Dictionary<string, string>
                {
                    {"stars", profile.Resources.Get(ResourceType.MissionStars).ToString()},
                    {"total", rank.starCount.ToString()}
                }, "Mission rank: [stars]/[total] stars");
            }

            foreach (Text row in rows)
            {
                Destroy(row.gameObject);
            }
            rows.Clear();

            foreach (PlayerMissions.MissionEntry mission in profile.Missions.AllActiveMissions())
            {
                MissionTemplate template = mission.Template;
                Text row = Instantiate(RowPrefab, transform);
                row.gameObject.SetActive(true);
                row.text = string.Format("{0}: {1} {2}/{3}{4}",
                    Lang.Tran(template.Name),
                    string.Format(Lang.Tran(template.Desc), template.GetAmountAsText()),
                    template.GetAmountAsText(mission.Entry.Current - mission.Entry.Start),
                    template.GetAmountAsText(),
                    mission.Entry.Complete ? " " + Lang.Tran("mission-complete", "Complete!") : string.Empty);
                rows.Add(row);
            }
        }

        /// <summary>
        /// The list's claim button: resolves the completed daily missions (rewards, rank stars) and refills their slots.
        /// </summary>
        public void Claim()
        {
            List<PlayerMissions.MissionEntry> claimed = new List<PlayerMissions.MissionEntry>();
            App.Instance.Profile.Missions.ResolveMissions(ref claimed, MissionCategoryType.Daily, true);
            Refresh();
        }
    }
}
