namespace ObtaFen.Chart
{
    /// <summary>
    /// The chart styles list's selection: the index of the chosen style.
    /// </summary>
    public delegate void StiCloudSeriesStylesEventHandler(object sender, int index);
}
