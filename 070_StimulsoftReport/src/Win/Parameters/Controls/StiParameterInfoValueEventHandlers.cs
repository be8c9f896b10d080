namespace Stimulsoft.Report.Win.Parameters.Controls
{
    /// <summary>
    /// Represents the method that handles the choice of an item of a drop-down button of the parameters panel.
    /// </summary>
    public delegate void StiParameterInfoValueEventHandlers(object sender, StiParameterInfoValueEventArgs e);
}
