/*
 * Owns the current PlayerProfile and moves it between memory, disk and the server. Loading tries
 * the main save, the two backups and the temp file in turn. If none loads, it falls back to a
 * fresh profile, then runs PostLoadProfileChecks and fires LoadEvent on CurrentProfileBus. Saving
 * fires SaveEvent, may queue the profile for the server, and writes it through a verified temp
 * file that rotates two backups. The Profile setter hooks CurrentProfileBus under each new
 * profile, so listeners subscribe once across profile swaps.
 */
using System;
using System.Linq;
using System.IO;

using com.torvinex.eventbus;
using com.torvinex.pangolin;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.network;
using com.torvinex.pangolin.util;

using raksha;

using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerProfileUtil
{
    public const string UserProfilePath = "/UserProfile.sav";
    public const string UserProfileTempPath = "/UserProfile.sav.temp";
    public const string UserProfileBackupPath = "/UserProfileAlt.sav";
    public const string UserProfileBackup2Path = "/UserProfileAlt2.sav";
    public bool NeedsSaving;
    public bool NeedsSending;
    /// <summary>
    /// Registered as a child listener on the current profile's bus and removed from the old one
    /// whenever Profile changes, so subscribers here need not re-subscribe after a load or
    /// recovery.
    /// </summary>
    public readonly com.torvinex.eventbus.EventBus CurrentProfileBus = new com.torvinex.eventbus.EventBus();
    PlayerProfile _profile;

    public PlayerProfile Profile
    {
        get { return _profile; }
        private set
        {
            // Replacing or clearing the profile disposes the old one and detaches
            // CurrentProfileBus from it; assigning null is how failed loads and recovery discard a
            // profile.
            if (_profile != null)
            {
                _profile.Dispose();
                _profile.EventBus.RemoveChildBusListener(CurrentProfileBus);
            }

            _profile = value;

            if (_profile != null)
            {
                _profile.EventBus.AddChildBusListener(CurrentProfileBus);
            }
        }
    }

    public void SaveAndSend(com.torvinex.pangolin.network.IProfileAttachedCommand cmd = null)
    {
        // SaveEvent goes out before any PopulateToTO call, so listeners act on the profile before
        // it is converted for sending and saving.
        CurrentProfileBus.Fire(new SaveEvent { profile = Profile });

        if (Profile.IsReadyToSendToServer())
        {
            UserProfileTO profileTO = Profile.PopulateToTO();
            Profile.SendId++;
            if (cmd == null)
            {
                // Without a command from the caller, an UpdateProfileAuditCommand carries the
                // profile.
                cmd = new UpdateProfileAuditCommand();
            }
            cmd.SetProfile(profileTO);
            if (NeedsSending)
            {
                App.Instance.Network.MarkProfileForInstantSend();
            }
            App.Instance.Network.EnqueueRequest(cmd, true);
            NeedsSending = false;
        }

        // Version is only raised to the config's SaveVersion; a saved Version above it is left as
        // is.
        if (Profile.Version < GameConfigHandler.Instance.Data.GlobalConfig.SaveVersion)
        {
            Profile.Version = GameConfigHandler.Instance.Data.GlobalConfig.SaveVersion;
        }

        UserProfileTO toSave = Profile.PopulateToTO();

        SaveProfile(toSave);
        NeedsSaving = false;
    }

    public static void SaveProfile(UserProfileTO toSave)
    {
        byte[] saveBytes = ProtoOutput.ToBytes(toSave);
        SuperSafeSave(saveBytes);
    }

    private static void SuperSafeSave(byte[] saveBytes)
    {
        // Null or empty bytes are never written, so an existing save is not replaced by nothing.
        if (saveBytes == null || saveBytes.Length == 0)
        {
            return;
        }

        // Any exception is swallowed and the save is skipped; SaveAndSend still clears NeedsSaving
        // afterwards.
        try
        {
            string backupFilePath = Application.persistentDataPath + PlayerProfileUtil.UserProfileBackupPath;
            string backup2FilePath = Application.persistentDataPath + PlayerProfileUtil.UserProfileBackup2Path;
            string profilePath = Application.persistentDataPath + PlayerProfileUtil.UserProfilePath;
            string profileTempPath = Application.persistentDataPath + PlayerProfileUtil.UserProfileTempPath;
            // The bytes are written to the temp file and read back; only a byte-for-byte match
            // lets them replace the real save, otherwise the temp file stays and the existing
            // saves are untouched.
            File.WriteAllBytes(profileTempPath, saveBytes);
            byte[] saveBackBytes = File.ReadAllBytes(profileTempPath);
            if (saveBytes.SequenceEqual(saveBackBytes))
            {
                //save file
                if (File.Exists(backupFilePath))
                {
                    // Rotation: the first backup is copied over the second, then File.Replace
                    // swaps the temp file in as the profile and moves the previous profile to the
                    // first backup. After saves A, B, C: profile holds C, Alt holds B, Alt2 holds
                    // A.
                    File.Copy(backupFilePath, backup2FilePath, true);
                }
                if (File.Exists(profilePath))
                {
                    File.Replace(profileTempPath, profilePath, backupFilePath, true);
                }
                else
                {
                    // On the first save there is no profile to back up, so the temp file is just
                    // renamed.
                    File.Move(profileTempPath, profilePath);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds a fresh profile from config and marks it dirty, but runs neither
    /// PostLoadProfileChecks nor LoadEvent; callers do both.
    /// </summary>
    public void CreateNewPlayer()
    {
        UserProfileTO freshProfileTO = NewPlayerUtil.CreateFreshProfileTo(GameConfigHandler.Instance);
        Profile = new PlayerProfile();
        Profile.PopulateFromTO(freshProfileTO);
        Profile.MarkDirty();
    }

    public void LoadFromDisk()
    {
        // Fallback order: main save, first backup, second backup, then a temp file left by an
        // unfinished save. A failed attempt leaves Profile null, so the null check below decides
        // whether a fresh player is made.
        bool loadedProfile = TryLoadProfile(Application.persistentDataPath + UserProfilePath);
        if (!loadedProfile)
        {
            loadedProfile = TryLoadProfile(Application.persistentDataPath + UserProfileBackupPath);
        }
        if (!loadedProfile)
        {
            loadedProfile = TryLoadProfile(Application.persistentDataPath + UserProfileBackup2Path);
        }
        if (!loadedProfile)
        {
            loadedProfile = TryLoadProfile(Application.persistentDataPath + UserProfileTempPath);
        }
        if (Profile == null)
        {
            CreateNewPlayer();
        }
        Profile.PostLoadProfileChecks();
        CurrentProfileBus.Fire(new LoadEvent { profile = Profile });
    }

    /// <summary>
    /// True only when the file exists, parses, and PopulateFromTO accepts it; a read or parse
    /// exception or a rejected TO clears Profile through the setter, disposing the half-built
    /// profile. A missing file leaves Profile unchanged.
    /// </summary>
    bool TryLoadProfile(string saveFileName)
    {
        bool result = false;
        bool fileExists = File.Exists(saveFileName);
        if (fileExists)
        {
            try
            {
                byte[] fileBytes = File.ReadAllBytes(saveFileName);
                UserProfileTO loadedTO = ProtoInput.FromBytes<UserProfileTO>(fileBytes, null);
                Profile = new PlayerProfile();
                if (!Profile.PopulateFromTO(loadedTO))
                {
                    Profile = null;
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                Profile = null;
            }
        }
        return result;
    }

    public void LoadFromNetwork(UserProfileTO profileTO)
    {
        Profile = new PlayerProfile();
        // A TO the profile rejects is discarded and replaced by a fresh player, so Profile is not
        // null when LoadEvent fires.
        if (!Profile.PopulateFromTO(profileTO))
        {
            Profile = null;
        }
        if (Profile == null)
        {
            CreateNewPlayer();
        }
        Profile.PostLoadProfileChecks();
        CurrentProfileBus.Fire(new LoadEvent { profile = Profile });
    }

    public void ReplaceProfileForRecovery()
    {
        // Drops and disposes the current profile; CreateNewPlayerIfNeeded then builds a fresh one.
        Profile = null;
    }

    public void CreateNewPlayerIfNeeded()
    {
        if (Profile == null)
        {
            CreateNewPlayer();
            Profile.PostLoadProfileChecks();
            CurrentProfileBus.Fire(new LoadEvent { profile = Profile });
        }
    }

    void CreateAutoPlayProfile()
    {
        UserProfileTO freshProfileTO = NewPlayerUtil.CreateFreshProfileTo(GameConfigHandler.Instance);

        Profile = new PlayerProfile();
        Profile.PopulateFromTO(freshProfileTO);
        Profile.MarkDirty();
        // Unity's int Random.Range excludes its max, so the suffix is a seven-digit number from
        // 1000000 to 9999998.
        Profile.Name = "AutoPlay_" + Random.Range(1000000, 9999999);
        Profile.PostLoadProfileChecks();
        CurrentProfileBus.Fire(new LoadEvent { profile = Profile });
    }
}
