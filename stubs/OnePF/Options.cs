// Stand-in for OpenIAB's init options: held, not acted on.
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING,
        VERIFY_SKIP,
        VERIFY_ONLY_KNOWN
    }

    public enum SearchStrategy
    {
        INSTALLER,
        BEST_FIT,
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public bool simulateAskToBuyInSandbox;
        public Dictionary<string, string> storeKeys;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
    }
}
