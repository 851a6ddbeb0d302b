namespace TordaNex.Components.Grid
{
    /// <summary>
    /// Which part of a cell BoldGrid shows as the tooltip when the mouse enters it.
    /// </summary>
    public enum TooltipValue
    {
        Value,
        Tooltip,
        Tag
    }
}
