using com.torvinex.pangolin.config;
using UnityEngine;

/// <summary>
/// Shows a chest reward; hidden when there is none.
/// </summary>
public class ChestAmountIcon : MonoBehaviour
{
	public void Setup(ChestTemplate chest)
	{
		gameObject.SetActive(chest != null);
	}
}
