/*
 * Fills one serializable leaderboard slot from a LeagueRoomEntryModel and a separate score,
 * updating each part only when its flag is set; a null model changes nothing. Popper pops only
 * when the name or picture was updated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LeaderboardPlayer{
	public Image ProfilePicture;
	public Text Name;
	public Text Score;
	public Pop Popper;

	//if any are false, the will not be updated.
	//except for the Popper.
	public void Set(LeagueRoomEntryModel playerTO, long score, bool updateName = true, bool updatePicture = true, bool updateScore = true) {
		if(playerTO == null) {
			return;
		}

		if (updatePicture){
			ResourceCache.LoadSpriteIntoImage(playerTO.PortraitSprite, ProfilePicture);
		}

		if (updateName) {
			Name.text = com.torvinex.pangolin.util.LeaderboardUtil.GetName(playerTO);
		}
		
		if(updateScore){
			Score.text = ScoreTracker.GetCommaShortenedScore(score);
		}

		if(updateName || updatePicture) {
			if(Popper != null) {
				Popper.PopBegin();
			}
		}
		
	}
}
