namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The reading direction of text, as DirectWrite (DWRITE_READING_DIRECTION) defines it.
    /// </summary>
    internal enum DWriteReadingDirection
    {
        Left_To_Right = 0,
        Right_To_Left = 1,
        Top_To_Bottom = 2,
        Bottom_To_Top = 3
    }
}
