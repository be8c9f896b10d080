namespace ObtaFen.Ribbon
{
    /// <summary>
    /// How the margins previews of the ribbon's margins menu are scaled: Pages draws each at the scale of the widest page.
    /// </summary>
    public enum StiBoundsAlignment
    {
        Pages
    }
}
