namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A style of the HTML exports: its class name and the declarations of CSS that it holds.
    /// </summary>
    public class StiCellStyle
    {
        #region Properties
        public string Name { get; set; }

        public string Css { get; set; }
        #endregion

        public StiCellStyle(string name, string css)
        {
            this.Name = name;
            this.Css = css;
        }
    }
}
