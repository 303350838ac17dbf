/*
 * Gives typed access to saved player settings in Unity's PlayerPrefs, pairing each key name with a
 * default value and a property that reads or writes it. Each getter reads PlayerPrefs on every
 * call and falls back to the default when the key is absent. Each setter writes the value and also
 * updates a matching Cached property, which can be read without touching PlayerPrefs.
 * RefreshCaches fills all those Cached properties from storage at once.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public static class PlayerPrefKeys
{
    /// <summary>
    /// These values are saved by their number (Off 0, Enabled 1, CacheToDisk 2), so reordering or
    /// inserting members changes what settings already saved will mean.
    /// </summary>
    public enum PrecachingTypes
    {
        Off,
        Enabled,
        CacheToDisk
    }
    
    /// <summary>
    /// A key name only, with no typed property or cached copy.
    /// </summary>
    public const string AmIABlackWidow = "AmIABlackWidow";

    public const string ControlSensitivity = "ControlSensitivity";
    /// <summary>
    /// Returned only when the key is absent; the cached copy starts at 0f, not 0.5f, until the
    /// setter or RefreshCaches runs.
    /// </summary>
    public const float ControlSensitivityDefault = 0.5f;
    public static float ControlSensitivityValue
    {
        get { return PlayerPrefs.GetFloat(ControlSensitivity, ControlSensitivityDefault); }
        set { ControlSensitivityValueCached = value; PlayerPrefs.SetFloat(ControlSensitivity, value); }
    }
    /// <summary>
    /// Changes only through the setter above or RefreshCaches, so a direct PlayerPrefs write to the
    /// same key leaves it stale.
    /// </summary>
    public static float ControlSensitivityValueCached { get; private set; }

    public const string MusicEnabled = "MusicEnabled";
    public const int MusicEnabledDefault = 1;
    public static bool MusicEnabledValue
    {
        // Booleans are stored as ints and only exactly 1 reads as true, so a stored 2 reads as
        // false.
        get { return PlayerPrefs.GetInt(MusicEnabled, MusicEnabledDefault) == 1; }
        set { MusicEnabledValueCached = value; PlayerPrefs.SetInt(MusicEnabled, value ? 1 : 0); }
    }
    public static bool MusicEnabledValueCached { get; private set; }

    public const string SoundEnabled = "SoundEnabled";
    public const int SoundEnabledDefault = 1;
    public static bool SoundEnabledValue
    {
        get { return PlayerPrefs.GetInt(SoundEnabled, SoundEnabledDefault) == 1; }
        set { SoundEnabledValueCached = value; PlayerPrefs.SetInt(SoundEnabled, value ? 1 : 0); }
    }
    public static bool SoundEnabledValueCached { get; private set; }

    public const string Translation = "TranslationEnabled";
    public const int TranslationDefault = 1;
    public static bool TranslationValue
    {
        get { return PlayerPrefs.GetInt(Translation, TranslationDefault) == 1; }
        set { TranslationValueCached = value; PlayerPrefs.SetInt(Translation, value ? 1 : 0);}
    }
    public static bool TranslationValueCached { get; private set; }

    public const string Tutorial = "TutorialEnabled";
    public const int TutorialDefault = 1;
    public static bool TutorialValue
    {
        get { return PlayerPrefs.GetInt(Tutorial, TutorialDefault) == 1; }
        set { TutorialValueCached = value; PlayerPrefs.SetInt(Tutorial, value ? 1 : 0);}
    }
    public static bool TutorialValueCached { get; private set; }

    public const string IsHacker = "IsHacker";
    public const int IsHackerDefault = 0;
    public static bool IsHackerValue
    {
        get { return PlayerPrefs.GetInt(IsHacker, IsHackerDefault) == 1; }
        set { IsHackerValueCached = value; PlayerPrefs.SetInt(IsHacker, value ? 1 : 0); }
    }
    public static bool IsHackerValueCached { get; private set; }

    public const string BlockedIAP = "BlockedIAP";
    public const int BlockedIAPDefault = 0;
    public static bool BlockedIAPValue
    {
        get { return PlayerPrefs.GetInt(BlockedIAP, BlockedIAPDefault) == 1; }
        set { BlockedIAPValueCached = value; PlayerPrefs.SetInt(BlockedIAP, value ? 1 : 0); }
    }
    public static bool BlockedIAPValueCached { get; private set; }

    public const string Precaching = "PrecachingEnabled";
    /// <summary>
    /// The default is stored as 1, its enum number.
    /// </summary>
    public const int PrecachingDefault = (int)PrecachingTypes.Enabled;
    public static PrecachingTypes PrecachingValue
    {
        get 
        {
            // The cast does not check the range, so a stored 5 gives a PrecachingTypes value with
            // no named member.
            return (PrecachingTypes)PlayerPrefs.GetInt(Precaching, PrecachingDefault);
        }
        set { PrecachingValueCached = value; PlayerPrefs.SetInt(Precaching, (int)value); }
    }
    public static PrecachingTypes PrecachingValueCached { get; private set; }
    
    /// <summary>
    /// Call this before reading any Cached property, such as at startup, since until then each one
    /// holds its type's default (false, 0f, Off).
    /// </summary>
    public static void RefreshCaches()
    {
        ControlSensitivityValueCached = ControlSensitivityValue;
        MusicEnabledValueCached = MusicEnabledValue;
        SoundEnabledValueCached = SoundEnabledValue;
        TranslationValueCached = TranslationValue;
        TutorialValueCached = TutorialValue;
        PrecachingValueCached = PrecachingValue;
        IsHackerValueCached = IsHackerValue;
        BlockedIAPValueCached = BlockedIAPValue;
    }
}
