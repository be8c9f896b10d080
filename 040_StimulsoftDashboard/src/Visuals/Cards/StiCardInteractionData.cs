namespace Stimulsoft.Dashboard.Visuals.Cards
{
    /// <summary>
    /// The data of a cell of the cards that its interaction carries to the web viewer: the cell's text.
    /// </summary>
    public class StiCardInteractionData
    {
        #region Properties
        public string ValueText { get; set; }
        #endregion
    }
}
