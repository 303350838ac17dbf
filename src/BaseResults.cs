using UnityEngine;

/// <summary>
/// One panel of the end-of-race results. Activate shows it and plays its intro; Complete tells
/// the HUD the panel is done (and hides it when it was activated with playOut).
/// </summary>
public class BaseResults : MonoBehaviour
{
	[SerializeField]
	protected UIAnimSequence IntroSequence;

	public readonly Command OnResultsComplete = new Command();

	protected GameSessionModel GameSession;

	private bool PlayOut;

	public bool IsActive { get; private set; }

	public virtual void Init(GameSessionModel gameSession)
	{
		GameSession = gameSession;
	}

	public virtual void Activate(bool playOut = true)
	{
		PlayOut = playOut;
		IsActive = true;
		gameObject.SetActive(true);
		if (IntroSequence != null)
		{
			IntroSequence.OnTriggerSequence();
		}
	}

	public virtual void Complete()
	{
		IsActive = false;
		if (PlayOut)
		{
			gameObject.SetActive(false);
		}
		OnResultsComplete.Fire();
	}
}
