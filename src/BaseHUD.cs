using UnityEngine;

/// <summary>
/// A race HUD shown while the session is in one of its states: it turns itself on (OnActivated)
/// when the state comes and off (OnDeactivated) when it goes.
/// </summary>
public abstract class BaseHUD : MonoBehaviour
{
	protected GameSessionModel GameSession;

	public abstract bool IsRequiredState(GameSessionModel.GameState state);

	public virtual void Init(GameSessionModel gameSession)
	{
		GameSession = gameSession;
		GameSession.OnStateChanged.AddListener(OnStateChanged);
		// The race's HUDs go with the race, so none is left listening on the menu that follows.
		App.Instance.ProfileUtil.CurrentProfileBus.AddListener<com.torvinex.pangolin.events.GameEndedEvent>(ended => Close(), gameObject);
		gameObject.SetActive(false);
		OnStateChanged(GameSession.State);
	}

	private void OnStateChanged(GameSessionModel.GameState state)
	{
		bool required = IsRequiredState(state);
		if (required && !gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			OnActivated();
		}
		else if (!required && gameObject.activeSelf)
		{
			OnDeactivated();
			gameObject.SetActive(false);
		}
	}

	public virtual void OnActivated()
	{
	}

	public virtual void OnDeactivated()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void Close()
	{
		Destroy(gameObject);
	}

	protected virtual void OnDestroy()
	{
		if (GameSession != null)
		{
			GameSession.OnStateChanged.RemoveListener(OnStateChanged);
		}
	}
}
