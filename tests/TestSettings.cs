// The engine stand-in and the game keep static state (prefs, data path, App.Instance), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
