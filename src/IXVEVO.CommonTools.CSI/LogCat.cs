namespace IXVEVO.CommonTools.CSI
{
    /// <summary>
    /// Category of a log message.
    /// </summary>
    public enum LogCat
    {
        PNP,
        PrintUI,
        PduCommon
    }
}
