// Internal constants of game play mechanics

using System;

public static class Constants {
    public const string TRACK_LAYER = "TRACK";
    public const string FAR_DISTANCE_LAYER = "Far";
    public const int BEZIER_INTERVALS = 50;
    public const int MAX_THROTTLE_INPUT = 100;
    public const int MAX_STEER_INPUT = 200;
    /// <summary>
    /// Reciprocals of the two input limits: 1/200 = 0.005 and 1/100 = 0.01, so they must change
    /// together with them.
    /// </summary>
    public const float ONE_OVER_MAX_STEER = 0.005f;
    public const float ONE_OVER_MAX_THROTTLE = 0.01f;
    public static String SPIN_ANIM_TRIGGER = "spin_around_code";

    /// <summary>
    /// Metres per second to miles per hour: 10 m/s is about 22.4 mph.
    /// </summary>
    public static float VEL_TO_MPH = 2.23694f;
    public static float DEFAULT_UPDATE = (1f/60f);

    public static float KART_SYNC_INTERVAL = 0.20f;
}
