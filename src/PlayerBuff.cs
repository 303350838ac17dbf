/*
 * Models one player buff that ends either by time (start plus duration) or after a number of
 * races, chosen from its template. Setup starts it from a template at server time, and Add stacks
 * another grant onto it. RegisterRaceStart uses up races, and IsValidAtTime says whether the buff
 * still applies. PopulateFromTO and PopulateToTO convert it to saved form: start time in Unix
 * milliseconds, duration in ticks and the template by id.
 */
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using pangolin.Utility;
using System;

public class PlayerBuff
{

    public PlayerBuff()
    {

    }

    public DateTime StartTime { get; private set; }
    public TimeSpan Duration { get; private set; }
    public int RacesRemaining { get; private set; }

    public PlayerBuffType BuffType { get; private set; }

    public DateTime EndTime
    {
        get
        {
            return StartTime.Add(Duration);
        }
    }

    /// <summary>
    /// A template with a nonzero PermanentCashBonusPercent gives a buff with no end, so
    /// IsValidAtTime then only checks that the time is at or after StartTime.
    /// </summary>
    public bool HasEndTime
    {
        get
        {
            return BuffTemplate.PermanentCashBonusPercent == 0;
        }
    }

    public PlayerBuffTemplate BuffTemplate { get; private set; }
    #region public methods



    /// <summary>
    /// Race-limited buffs ignore time. A timed buff started at 10:00 with one hour is valid at
    /// 10:59:59 but not at 11:00.
    /// </summary>
    public bool IsValidAtTime(DateTime time)
    {
        if(BuffType == PlayerBuffType.RaceLimited)
        {
            return RacesRemaining > 0;
        }

        return time >= StartTime && (!HasEndTime || time < EndTime );

    }


    #endregion

    #region internal methods

    /// <summary>
    /// If durationSecondsOverride is given, it replaces the template's DurationSeconds.
    /// </summary>
    internal void Setup(PlayerBuffTemplate buffTemplate, int? durationSecondsOverride = null)
    {
        BuffTemplate = buffTemplate;

        StartTime = ServerTime.Instance.GetCurrentTime();

        Duration = new TimeSpan(0, 0, durationSecondsOverride == null ? buffTemplate.DurationSeconds : durationSecondsOverride.Value);

        RacesRemaining = buffTemplate.RaceAmountLimit;
        BuffType = buffTemplate.IsRaceAmountLimitedBuff() ? PlayerBuffType.RaceLimited : PlayerBuffType.Timed;

    }

    /// <summary>
    /// Branches on the existing BuffType, not the new template's. A timed buff extends without
    /// moving StartTime, so 600 plus 300 seconds ends 900 seconds after the original start. A
    /// race-limited buff ignores the override.
    /// </summary>
    internal void Add(PlayerBuffTemplate buffTemplate, int? durationSecondsOverride = null)
    {
        switch(BuffType)
        {
            case PlayerBuffType.Timed:
                TimeSpan addedDuration = new TimeSpan(0, 0, durationSecondsOverride == null ? buffTemplate.DurationSeconds : durationSecondsOverride.Value);
                Duration = Duration.Add(addedDuration);
                break;

            case PlayerBuffType.RaceLimited:
                RacesRemaining += buffTemplate.RaceAmountLimit;
                break;
                
        }
    }

    internal void RegisterRaceStart()
    {
        // Stops at zero and never goes negative.
        if(RacesRemaining > 0)
        {
            RacesRemaining--;
        }
    }


    internal void PopulateFromTO(ActiveBuffTO buffTo)
    {
        StartTime = DateUtils.UnixMsToDateTime(buffTo.StartTsMs);
        BuffTemplate = GameConfigHandler.Instance.Data.GetPlayerBuffTemplateById(buffTo.PlayerBuffId);
        // A stored DurationTicks of 0 falls back to the template's DurationSeconds.
        Duration = buffTo.DurationTicks == 0 ? new TimeSpan(0, 0, BuffTemplate.DurationSeconds) : new TimeSpan(buffTo.DurationTicks);
        RacesRemaining = (int)buffTo.RemainingRacesCount;
        // The type is worked out from the template, or from the remaining races when no template is found.
        bool raceLimited = BuffTemplate != null ? BuffTemplate.IsRaceAmountLimitedBuff() : buffTo.RemainingRacesCount > 0;
        BuffType = raceLimited ? PlayerBuffType.RaceLimited : PlayerBuffType.Timed;
    }

    internal void PopulateToTO(ActiveBuffTO buffTo)
    {
        buffTo.StartTsMs = DateUtils.DateTimeToUnixMs(StartTime);
        buffTo.PlayerBuffId = BuffTemplate == null ? null : BuffTemplate.Id;
        buffTo.DurationTicks = Duration.Ticks;
        buffTo.RemainingRacesCount = RacesRemaining;
    }

    public bool IsEndOfRaceBuff()
    {
        return BuffTemplate.IsEndOfRaceBuff();
    }

    #endregion
    public enum PlayerBuffType
    {
        Timed,
        RaceLimited
    }
}
