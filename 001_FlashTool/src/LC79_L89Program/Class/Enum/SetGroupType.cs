namespace LC79_L89Program
{
    /// <summary>
    /// Three settings group choices: base, channel and the TS list.
    /// </summary>
    public enum SetGroupType
    {
        SetList_Base,
        SetList_Channel,
        SetList_TS
    }
}
