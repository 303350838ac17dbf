/*
 * Drives one pooled leaderboard row: the Set overloads and the top-player and boss variants fill
 * texts, colors and images. The general Set stores RankNumber and PrevRankNumber so that
 * ActivateRankChange can reveal the rank change later. StartMoving and StopMoving return
 * coroutines that finish once their UIAnimSequence stops playing, so a caller can yield on them to
 * order the animation steps.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardElement : MonoBehaviour, com.torvinex.utils.IPoolableGameObject{
	public com.torvinex.utils.PooledGameObject PooledObject { get; private set; }
	public string Clide;

	[SerializeField] Text Name;
	[SerializeField] Text Rank;
	[SerializeField] Text Level;
	[SerializeField] Text Score;
	[SerializeField] Text Taunt;
	[SerializeField] Image ProfileImage;
	[SerializeField] Image PlayerBG;
	[SerializeField] GameObject ActiveStateGO;
	[SerializeField] GameObject DefeatedStateGO;
	[SerializeField] Image RankChangeArrow;
	[SerializeField] Text RankChangeLabel;
	[SerializeField] Image GangSignIcon;

	[SerializeField] UIAnimSequence startMoving;
	[SerializeField] UIAnimSequence endMoving;
	[SerializeField] UIAnimSequence showRank;

	public int RankNumber = -1;
	public int PrevRankNumber = -1;
	private bool isPlayer = false;

	public bool IsPlayer(){
		return isPlayer;
	}

	void Awake(){
		this.PooledObject = gameObject.AddMissingComponent<com.torvinex.utils.PooledGameObject>();
	}

	public void SetForTopPlayer(long score, string name, string portrait){
		Lang.SetTran(Name, "leaderboard-topplayer", "name", name);

		gameObject.name = "LeaderboardElement Top Player " + this.Name.text;
		this.Score.text = ScoreTracker.GetCommaShortenedScore(score);
		ResourceCache.LoadSpriteIntoImage(portrait, this.ProfileImage);
	}

	public void SetForBoss(long score, string name, string portrait, string taunt, string gangSign, bool defeated){
		this.Name.text = name;
		gameObject.name = "LeaderboardElement Boss " + this.Name.text;
		this.Score.text = ScoreTracker.GetCommaShortenedScore(score);
		this.Taunt.text = taunt;
		ResourceCache.LoadSpriteIntoImage(portrait, this.ProfileImage);
		PlayerBG.enabled = true;
		ActiveStateGO.SetActive(!defeated);
		DefeatedStateGO.SetActive(defeated);
		ResourceCache.LoadSpriteIntoImage(gangSign, this.GangSignIcon);
	}

	public void Set(int rank, com.torvinex.pangolin.model.LeagueRoomEntryTO newEntry){
		this.Clide = newEntry.Clide;
		// The row counts as the player's when its Clide matches the profile's server or local
		// Clide. Passing rank as prevRank, with no animation, means no rank change is ever shown.
		Set(rank, newEntry.Score, com.torvinex.pangolin.util.LeaderboardUtil.GetName(newEntry), newEntry.PlayerInfo.ProfileImage, newEntry.PlayerInfo.Level, newEntry.Clide == App.Instance.Profile.GetServerOrLocalClide(), rank, false);
	}
	
	public void Set(int rank, long score, string name, string portrait, int level, bool isPlayer, int prevRank, bool animatingRank){
		this.isPlayer = isPlayer;
		
		// While animating, the old rank is shown first and ActivateRankChange swaps in the new
		// one. A prevRank of 0 or less shows the new rank at once; for example, prevRank 12 and
		// rank 9 shows 12.
		SetRank(animatingRank && prevRank > 0 ? prevRank : rank);
		
		Name.text = name;
		Name.color = isPlayer ? Color.black : Color.white;
		gameObject.name = "LeaderboardElement " + rank + (isPlayer ? " Player " : " ") + this.Name.text;

		Lang.SetTran(Level, "level-number", "Level", StringUtils.AddCommasToInt(level), "Level [Level]");
		Level.color = isPlayer ? Color.black : Color.gray;

		SetScore(score);
		Score.color = isPlayer ? Color.black : Color.white;

		ResourceCache.LoadSpriteIntoImage(portrait, this.ProfileImage);
		PlayerBG.enabled = isPlayer;
		RankChangeArrow.gameObject.SetActive(false);
		RankChangeLabel.gameObject.SetActive(false);		

		RankNumber = rank;
		PrevRankNumber = prevRank;

		if(ShouldShowRankChange() && RankChangeArrow != null && RankChangeLabel != null) {
			// For a drop in rank number, such as 12 to 9, the arrow stays unrotated and green. For
			// 9 to 12 it turns 180 degrees and goes red.
			var down = prevRank > rank;

			RankChangeArrow.transform.localRotation = down? Quaternion.Euler(0, 0, 0): Quaternion.Euler(0, 0, 180);
			RankChangeArrow.color = down? new Color32(0, 255, 86, 255): new Color32(255, 84, 64, 255);

			RankChangeLabel.text = prevRank.ToString();
		}
	}

	public void SetRank(int setRank) {
		Rank.text = StringUtils.AddCommasToNumber(setRank);
	}
	
	public void SetNameAndProfileImage(string name, string profileImage) {
		Name.text = name;
		gameObject.name = "LeaderboardElement " + this.Name.text;
		ResourceCache.LoadSpriteIntoImage(profileImage, this.ProfileImage);
	}

	public bool ActivateRankChange() {
		var showRankChange = ShouldShowRankChange();
		RankChangeArrow.gameObject.SetActive(showRankChange);
		RankChangeLabel.gameObject.SetActive(showRankChange);
		// Replaces the previous rank shown by an animating Set with the stored new rank.
		Rank.text = StringUtils.AddCommasToNumber(RankNumber);

		if(showRank && showRankChange) {
			showRank.OnTriggerSequence();
		}

		return showRankChange;
	}

	private bool ShouldShowRankChange() {
		// The player's row shows any change, up or down, while other rows show only a smaller rank
		// number than before. For example, another row going from 5 to 7 shows nothing, but the
		// player's row does.
		return (PrevRankNumber > 0 && (isPlayer? RankNumber != PrevRankNumber: RankNumber < PrevRankNumber));
	}

	public Coroutine StartMoving() {
		return StartCoroutine(StartMovingTask());
	}

	IEnumerator StartMovingTask() {
		if(startMoving) {
			startMoving.OnTriggerSequence();
			while(startMoving.IsPlaying()) {
				yield return null;
			}
		}
	}

	public void SetScore(long score) {
		Score.text = ScoreTracker.GetCommaShortenedScore(score);
	}

	public void TweenScore(long prevScore, long newScore, float duration) {
		// The setter rewrites the text only when the tweened value changes, and the captured
		// prevScore follows the last value written.
		DOTween.To(() => prevScore, s => 
		{
			if(s != prevScore) {
				Score.text = ScoreTracker.GetCommaShortenedScore(s);
				prevScore = s;
			}
		}, newScore, duration).SetEase(Ease.InOutQuad);
	}

	public Coroutine StopMoving() {
		return StartCoroutine(StopMovingTask());
	}

	IEnumerator StopMovingTask() {
		if(endMoving) {
			endMoving.OnTriggerSequence();
			while(endMoving.IsPlaying()) {
				yield return null;
			}
		}
	}

	#region Pool
	/// <summary>
	/// Nothing is reset between pool uses, so a reused row keeps its old texts until Set runs
	/// again.
	/// </summary>
	public void OnPoolAwake(){ }
	public void OnPoolSleep(){ }
	GameObject com.torvinex.utils.IPoolableGameObject.gameObject{ get{ return this.gameObject; } }
	#endregion
}
