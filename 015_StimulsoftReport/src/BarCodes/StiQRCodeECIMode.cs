namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// The character set (ECI designator) in which QR codes encode their text in byte mode.
    /// </summary>
    public enum StiQRCodeECIMode
    {
        Win1251 = 22
    }
}
