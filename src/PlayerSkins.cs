using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

/// <summary>
/// Skins the player has unlocked, and those unlocked but not yet seen. Ids are kept as saved, so
/// skins missing from the config survive a save.
/// </summary>
public class PlayerSkins : IProfileComponent
{
	public enum UnlockSkinResult
	{
		Success,
		Error_InvalidSkin,
		Error_AlreadyUnlocked,
	}

	readonly PlayerProfile profile;
	readonly List<string> unlockedSkinIds = new List<string>();
	readonly List<string> unseenSkinIds = new List<string>();

	public PlayerSkins(PlayerProfile profile)
	{
		this.profile = profile;
	}

	/// <summary>
	/// The unlocked skins that the config knows.
	/// </summary>
	public IEnumerable<SkinConfig> UnlockedSkins
	{
		get
		{
			foreach (string id in unlockedSkinIds)
			{
				SkinConfig skin = GameConfigHandler.Instance.Data.GetSkinConfigById(id);
				if (skin != null)
				{
					yield return skin;
				}
			}
		}
	}

	public void Dispose()
	{
	}

	public void PopulateFromTO(UserProfileTO userProfile)
	{
		unlockedSkinIds.Clear();
		unlockedSkinIds.AddRange(userProfile.UnlockedSkins);
		unseenSkinIds.Clear();
		unseenSkinIds.AddRange(userProfile.UnseenSkins);
	}

	public void PopulateToTO(UserProfileTO userProfile)
	{
		userProfile.UnlockedSkins = unlockedSkinIds.ToArray();
		userProfile.UnseenSkins = unseenSkinIds.ToArray();
	}

	/// <summary>
	/// Fake only reports whether the unlock would succeed. markUnseen also lists the skin as not
	/// yet seen.
	/// </summary>
	public UnlockSkinResult UnlockSkin(SkinConfig skin, bool markUnseen, OpTypes op = OpTypes.Real)
	{
		if (skin == null)
		{
			return UnlockSkinResult.Error_InvalidSkin;
		}

		if (unlockedSkinIds.Contains(skin.id))
		{
			return UnlockSkinResult.Error_AlreadyUnlocked;
		}

		if (op == OpTypes.Real)
		{
			unlockedSkinIds.Add(skin.id);
			if (markUnseen && !unseenSkinIds.Contains(skin.id))
			{
				unseenSkinIds.Add(skin.id);
			}
			profile.MarkDirty();
		}

		return UnlockSkinResult.Success;
	}
}
