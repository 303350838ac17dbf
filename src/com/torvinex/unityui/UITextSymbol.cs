using UnityEngine;

namespace com.torvinex.unityui
{
	/// <summary>
	/// A piece of UI that shows a text.
	/// </summary>
	public class UITextSymbol : MonoBehaviour
	{
		[SerializeField]
		private UnityEngine.UI.Text label;

		public string Text
		{
			get { return label.text; }
			set { label.text = value; }
		}
	}
}
