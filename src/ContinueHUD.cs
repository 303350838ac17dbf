/*
 * Runs the screen shown in the Continue game state: a five-second countdown, the continue cost on
 * a button, and a comparison with the current rival or boss. OnActivated reads the rival tracker
 * to pick the message and the layout. Update ends the session when the timer runs out. Clicking
 * continue either calls ContinueRace or, if the player cannot afford it, pauses the timer while a
 * purchase prompt is open.
 */
using UnityEngine;
using UnityEngine.UI;

using com.torvinex.pangolin.config;

using SpaceApe.UI.MenuPages;

public class ContinueHUD : BaseHUD
{
    public const float kContinueCountdown = 5f;

	public LeaderboardPlayer Player;
	public LeaderboardPlayer Rival;
    public LeaderboardPlayer Boss;

	public ButtonSymbol ButtonSymbol;
    public ResourceSymbol ResourceSymbol;

    public Text Countdown;
    public Text TempterLabel;
    public Text BossTempterLabel;

    public GameObject RegularRoot;
    public GameObject BossRoot;

    private Timer Timer = new Timer();

	public override bool IsRequiredState(GameSessionModel.GameState state)
    {
		return state == GameSessionModel.GameState.Continue;
    }
    
    public override void OnActivated()
    {
        RivalTracker rivalTracker = GameSession.RivalTracking;

		ButtonSymbol.SetOnClick(OnContinueClicked);

		Resource resourceCost = GameSession.GetCurrentContinueCost();
        ResourceSymbol.Set(resourceCost.type, resourceCost.amount);

        Timer.Start(kContinueCountdown);

        LeagueRoomEntryModel rival = rivalTracker.CurrentRival;

        string tempter;
        // When the player is their own rival and behind, the message is about a personal best; a
        // score at least the rival's means extend the lead; otherwise it names the rival. Example:
        // player 800, rival 1000 with a different entry names the rival.
        if (rivalTracker.PlayerLeagueEntry == rivalTracker.CurrentRival && rivalTracker.PlayerScore < rivalTracker.RivalScore)
            tempter = Lang.Tran("continue-tempt-personalbest", "Rep needed to beat your personal best:");
		else 
			if (rivalTracker.PlayerScore >= rivalTracker.RivalScore)
			{
				tempter = Lang.Tran("continue-tempt-extendlead", "Top score holder, extend your lead!");
			}
			else
			{
				tempter = Lang.Tran("continue-tempt-rival2", "NextPlayer", string.Format("<size=70><color=#fa9c00>{0}</color></size>", rivalTracker.CurrentRival.Name), "Rep needed to defeat [NextPlayer]:");
			}

        // A rival whose Clide is BOSS switches to the boss layout, which shows only the points
        // still needed.
        if (rival.Clide == "BOSS")
        {
            RegularRoot.gameObject.SetActive(false);
            BossRoot.gameObject.SetActive(true);

            Boss.Set(rivalTracker.CurrentRival, rivalTracker.RivalScore - rivalTracker.PlayerScore, true, true);
            BossTempterLabel.text = tempter;
        }
        else
        {
            RegularRoot.gameObject.SetActive(true);
            BossRoot.gameObject.SetActive(false);

            // The player's popper shows only when the player is the rival, and the rival's popper
            // only when they differ.
            Player.Popper.gameObject.SetActive(rivalTracker.PlayerLeagueEntry == rivalTracker.CurrentRival);

            // Shows the gap when the player is behind, otherwise the player's own score: rival
            // 1000 and player 800 shows 200, while rival 1000 and player 1200 shows 1200.
            long playerScore = (rivalTracker.RivalScore - rivalTracker.PlayerScore) <= 0 ? rivalTracker.PlayerScore : (rivalTracker.RivalScore - rivalTracker.PlayerScore);
            Player.Set(rivalTracker.PlayerLeagueEntry, playerScore, true, true, true);

            Rival.Popper.gameObject.SetActive(rivalTracker.PlayerLeagueEntry != rivalTracker.CurrentRival);
            Rival.Set(rivalTracker.CurrentRival, rivalTracker.RivalScore - rivalTracker.PlayerScore, true, true);
            TempterLabel.text = tempter;
        }

        App.Instance.ResourcesView.SetActive(true);
    }

    protected override void Update()
    {
        base.Update();

        if (Timer.Finished)
        {
            GameSession.State = GameSessionModel.GameState.Finished;
        }
        else
        {
            // Whole seconds left, rounded up: at 30% complete, 0.7 × 5 = 3.5, shown as 4.
            Countdown.text = Mathf.CeilToInt((1 - Timer.GetCompletionPercentage()) * kContinueCountdown).ToString();
        }
    }
    
    public override void OnDeactivated()
    {
        base.OnDeactivated();

        // Hides the resources view that OnActivated turned on.
        App.Instance.ResourcesView.SetActive(false);
    }
    
    public void OnContinueClicked()
    {
		Resource resourceCost = GameSession.GetCurrentContinueCost();

		if (!App.Instance.Profile.Resources.CanAfford(resourceCost))
		{
			// If the cost is unaffordable and no purchase can be prompted, the click does nothing
			// and the countdown keeps running. After a purchase the race continues, and cancelling
			// resumes the timer.
			if (InsufficentFundsDialog.CanPromptPurchase(resourceCost))
			{
				Timer.Pause();
				InsufficentFundsDialog.DoPromptPurchase(resourceCost, () =>
				{
					GameSession.ContinueRace(OpTypes.Real);
				}, () => { Timer.Resume(); });
			}
		}
		else
        {
			GameSession.ContinueRace(OpTypes.Real);
        }
    }

    public void OnSkipContinueClicked()
    {
        // Skipping works only after 10% of the countdown, which is half a second of the five.
        if (Timer.GetCompletionPercentage() > 0.10f)
            GameSession.State = GameSessionModel.GameState.Finished;
    }
}
