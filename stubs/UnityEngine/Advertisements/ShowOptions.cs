// Stand-in for the ad SDK's UnityEngine.Advertisements.ShowOptions: the options of one Show call.
using System;

namespace UnityEngine.Advertisements {
    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }

        public string gamerSid { get; set; }
    }
}
