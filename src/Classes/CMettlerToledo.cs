namespace QualaTec.Classes
{
    /// <summary>
    /// The scale's last reading, written by fUtama.spMT_DataReceived and read by CWssp.
    /// </summary>
    public static class CMettlerToledo
    {
        public static double Balance;
        public static string Unit;
        public static bool IsDynamic;
    }
}
