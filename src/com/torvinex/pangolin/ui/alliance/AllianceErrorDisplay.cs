/*
 * Shows alliance error and offline dialogs through the app's dialog sequence, each with one OK
 * button that closes it.
 */
namespace com.torvinex.pangolin.ui.alliance
{
    public static class AllianceErrorDisplay
    {
        public static void ShowErrorDialog(int errorCode, string errorString)
        {
            // Builds a per-code text id, for example alliance-error-404 for code 404, using
            // invariant-culture digits; codes without a translation fall back to the generic id.
            // The code is also passed as ErrorCode together with a default English text.
            string errorId = string.Format("alliance-error-{0}", errorCode.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (!Lang.HasTran(errorId))
            {
                errorId = "alliance-error-generic";
            }
            BasicDialog.AppendSequence(new BasicDialog.Parameters(Lang.Tran(errorId,
                                                "ErrorCode", errorCode.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                "An error ocurred ([ErrorCode]), please try again later"),
                                              true,
                                              new BasicDialog.Button { Text = Lang.Tran("button-ok"), IsClose = true }));
        }

        public static void ShowErrorDialog(string errorId)
        {
            BasicDialog.AppendSequence(new BasicDialog.Parameters(Lang.Tran(errorId, "There was a problem with your action"),
                                                                  true,
                                                                  new BasicDialog.Button { Text = Lang.Tran("button-ok"), IsClose = true }));
        }
        
        /// <summary>
        /// Reports offline when the app's network is Disconnected or the device reports no
        /// reachability. In that case it also queues the offline dialog, so callers only need to
        /// stop.
        /// </summary>
        public static bool IsOffline()
        {
            if (App.Instance.Network.State == NetworkManager.NetworkState.Disconnected ||
                UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                AllianceErrorDisplay.ShowErrorDialog("alliance-offline-message");
                return true;
            }
            return false;
        }
    }
}
