using com.torvinex.pangolin.config;
using UnityEngine;

/// <summary>
/// Shows a chest reward; hidden when there is none.
/// </summary>
public class ChestAmountIcon : MonoBehaviour
{
	public ChestTemplate Chest { get; private set; }

	public void Setup(ChestTemplate chest)
	{
		Chest = chest;
		gameObject.SetActive(chest != null);
	}
}
