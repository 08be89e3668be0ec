namespace IXVEVO.CommonTypes.CSI
{
    /// <summary>
    /// Result of a print or install operation.
    /// </summary>
    public enum ReturnStatusType
    {
        OK,
        FAIL,
        Success,
        SuccessRebootRequired,
        FinishedFailError
    }
}
