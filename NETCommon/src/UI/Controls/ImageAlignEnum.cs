namespace NETCommon.UI.Controls
{
    /// <summary>
    /// Side of a GradientControl on which its image is drawn.
    /// </summary>
    public enum ImageAlignEnum
    {
        Left,
        Right
    }
}
