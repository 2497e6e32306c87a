namespace SapsCommonResources
{
    /// <summary>
    /// Level of a progress message: a conversion status line, or a step of a sub-process shown
    /// one indentation level further in.
    /// </summary>
    public enum ProgressUpdateType
    {
        ConversionStatus = 0,
        SubProcess = 1
    }
}
