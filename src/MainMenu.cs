using com.torvinex.pangolin.events;
using com.torvinex.pangolin.ui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu screen.
/// </summary>
public class MainMenu : BaseDialog
{
	public Button PlayButton;
	public Button LeaderboardButton;
	public Button OptionsButton;
	public Button ShopButton;
	public Button MissionsButton;
	public VideoNotification VideoNotification;

	private GlobalLeaderboardWidget leaderboard;

	/// <summary>
	/// The play button starts a race, as its prefab wiring does in the engine. The menu closes once
	/// the race has started; the return to the menu adds a new one.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		App.Instance.ProfileUtil.CurrentProfileBus.AddListener<GameStartedEvent>(started => Close(), gameObject);
		PlayButton.onClick.AddListener(() => App.Instance.StartNewGame());
		LeaderboardButton.onClick.AddListener(ToggleLeaderboard);
		OptionsButton.onClick.AddListener(OpenOptions);
		ShopButton.onClick.AddListener(() => App.Instance.OpenShopMenu("main_menu"));
		MissionsButton.onClick.AddListener(() => RootUI.AddDialogPrefab(Resources.Load<MissionsDialog>("UIPrefabs/Missions")));
		VideoNotification.Button.onClick.AddListener(VideoNotification.OnClick);
		App.Instance.ProfileUtil.CurrentProfileBus.AddListener<AdEventEvent>(e => ShowVideoOffer(e.VideoEntry), gameObject);
		ShowVideoOffer(App.Instance.Profile.Videos.ActiveVideoEntry);
	}

	/// <summary>
	/// The video notification shows a timed offer (VideoNotification.Set takes no other) until the
	/// offer is used up or runs out, counting down its time.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (VideoNotification.ActiveEvent != null && App.Instance.Profile.Videos.ActiveVideoEntry != VideoNotification.ActiveEvent)
		{
			VideoNotification.SetActive(false);
		}
		else if (VideoNotification.ActiveEvent != null)
		{
			VideoNotification.SetTimer(VideoNotification.GetTimeRemaining());
		}
	}

	private void ShowVideoOffer(com.torvinex.pangolin.model.VideoEntryTO entry)
	{
		VideoNotification.Set(entry);
		VideoNotification.SetActive(VideoNotification.ActiveEvent != null && VideoNotification.ActiveEvent == App.Instance.Profile.Videos.ActiveVideoEntry);
	}

	/// <summary>
	/// The leaderboard button shows the global leaderboard on the menu, and hides it on the next tap.
	/// </summary>
	private void ToggleLeaderboard()
	{
		if (leaderboard == null)
		{
			leaderboard = RootUI.AddPrefabToLayer(Resources.Load<GlobalLeaderboardWidget>("UIPrefabs/GlobalLeaderboard"), transform);
		}
		else
		{
			leaderboard.gameObject.SetActive(!leaderboard.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Opens the options dialog with the listeners its prefab carries in the engine.
	/// </summary>
	private void OpenOptions()
	{
		OptionsDialog options = RootUI.AddDialogPrefab(Resources.Load<OptionsDialog>("UIPrefabs/Options"));
		options.ControlSlider.onValueChanged.AddListener(options.SliderValueChanged);
		options.MusicToggle.onValueChanged.AddListener(options.MusicToggleChanged);
		options.SoundToggle.onValueChanged.AddListener(options.SoundToggleChanged);
		options.BugButton.GetComponent<Button>().onClick.AddListener(options.ReportBug);
		options.RecoveryCodeInput.onEndEdit.AddListener(code => options.EnterRecoveryCode());
	}
}
