namespace ObtaFen.Chart
{
    /// <summary>
    /// The chart labels list's selection: the index of the chosen labels type.
    /// </summary>
    public delegate void StiCloudSeriesLabelsEventHandler(object sender, int index);
}
