/*
 * Adds per-template counting to VideoEntryTO on top of its serialized eventCounters array. Entries
 * are matched by an ordinal comparison between the stored template string and template.id.
 */
using System;
using UnityEngine;
using raksha;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.model{
    public partial class VideoEntryTO {
        public int GetEventCount(VideoEventTemplate template) {
            foreach (VideoEntryEventCountTO entryEventCountTO in eventCounters) {
                if (String.Equals(entryEventCountTO.eventTemplate, template.id, StringComparison.Ordinal))
                    return entryEventCountTO.dailyCount;
            }
            // A template with no entry counts as 0.
            return 0;
        }

        public void ClearEventCount() {
            eventCounters = new VideoEntryEventCountTO[0];
        }

        public void IncrementEventCount(VideoEventTemplate template) {
            foreach (VideoEntryEventCountTO entryEventCountTO in eventCounters) {
                if (String.Equals(entryEventCountTO.eventTemplate, template.id, StringComparison.Ordinal)) {
                    entryEventCountTO.dailyCount++;
                    return;
                }
            }
            // The first use of a template appends a new entry that starts at 1. Only the first
            // matching entry is ever updated, because the loop returns on the first match.
            ArrayUtils.AddToArray(ref eventCounters, new VideoEntryEventCountTO { eventTemplate = template.id, dailyCount = 1});
        }
    }
}
