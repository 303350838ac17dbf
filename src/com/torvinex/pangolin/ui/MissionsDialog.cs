/*
 * Dialog that can close with the Escape key and reports its GameObject name as view name.
 */
using UnityEngine;

namespace com.torvinex.pangolin.ui
{
    public class MissionsDialog : BaseDialog
    {
        protected override bool CanCloseFromEscKey => true;
        
        protected override string AppViewName => this.gameObject.name;
    }
}
