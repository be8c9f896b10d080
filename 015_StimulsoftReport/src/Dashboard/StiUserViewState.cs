namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A view state that the user saved for an element; the element switches to it by its Key.
    /// </summary>
    public class StiUserViewState
    {
        #region Properties
        public string Key { get; set; }

        public string Name { get; set; }
        #endregion
    }
}
