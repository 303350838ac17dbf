// Stand-in for the attribution SDK: no tracking; the id is fixed for this install run.
public static class AppsFlyer
{
    public static string getAppsFlyerId()
    {
        return string.Empty;
    }
}
