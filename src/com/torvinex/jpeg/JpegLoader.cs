using UnityEngine;

namespace com.torvinex.jpeg
{
	/// <summary>
	/// Loads a JPEG into the Image on its object while enabled.
	/// </summary>
	public class JpegLoader : MonoBehaviour
	{
	}
}
