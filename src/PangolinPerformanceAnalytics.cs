/*
 * Fills a performance analytics parameter dictionary with the game's client values and then its
 * application values.
 */
using System.Collections.Generic;

public class PangolinPerformanceAnalytics : PerformanceAnalytics
{
    public override void AddCommonParameters(Dictionary<string, object> parameters)
    {
        PangolinAnalytics.AddClientParameters(parameters);
        PangolinAnalytics.AddApplicationParameters(parameters);
    }
}
