/*
 * Base control for the format editors. It keeps the Formats list of patterns and fills list boxes
 * from the localized "Formats" entries whose key contains a given category. It also offers
 * subclasses an UpdateSample event to raise after they change a service's pattern. Build appends
 * to Formats and to the list's items side by side, formats the service's Sample with each pattern
 * under the report's parsed culture, and returns the position of the service's current
 * StringFormat. Process labels the quarter patterns with localized words.
 */
namespace Stimulsoft.Report.Components.TextFormats.Design
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiFormatEditor : System.Windows.Forms.UserControl
    {
        #region Properties
        /// <summary>
        /// Patterns in list order: entry i is the pattern behind list item i.
        /// </summary>
        protected Stimulsoft.Controls.StiStringCollection Formats { get; } = new Stimulsoft.Controls.StiStringCollection();

        /// <summary>
        /// This is null when the editor is built with the parameterless constructor, and Build then
        /// passes null as the culture through the ?. chain.
        /// </summary>
        internal Stimulsoft.Report.Design.StiDesignerControl Designer { get; private set; }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public StiFormatEditor()
        {
            this.InitializeComponent();
        }

        public StiFormatEditor(Stimulsoft.Report.Design.StiDesignerControl designer)
        {
            this.InitializeComponent();
            this.Designer = designer;
        }

        #region Methods
        protected virtual int Build(Stimulsoft.Report.Components.TextFormats.StiFormatService service, string category, System.Windows.Forms.ListBox.ObjectCollection items)
        {
            System.Globalization.CultureInfo cultureInfo = null;

            try
            {
                // The report's parsed culture is applied while the samples are formatted. In
                // finally, whatever culture Set returned is assigned back to the current thread,
                // even when building throws.
                cultureInfo = Stimulsoft.Base.StiCultureInfo.Set(this.Designer?.Report?.GetParsedCulture(), true);

                int index = 0;
                string[] keys = Stimulsoft.Base.Localization.StiLocalization.GetKeys("Formats");
                foreach (string key in keys)
                {
                    if (key.IndexOf(category, System.StringComparison.InvariantCulture) > -1)
                    {
                        string str = Stimulsoft.Base.Localization.StiLocalization.Get("Formats", key);
                        if (str != null)
                        {
                            // The leading star stays in the shown text but is removed from the
                            // stored pattern.
                            if (str.Length > 0 && str[0] == '*')
                            {
                                this.Formats.Add(str.Substring(1));
                                string line = "*" + service.Format(str.Substring(1), service.Sample);

                                // Process receives the raw value with the star included and strips
                                // the star itself.
                                line = this.Process(str, line);
                                items.Add(line);
                            }
                            else
                            {
                                this.Formats.Add(str);
                                string line = service.Format(str, service.Sample);

                                line = this.Process(str, line);
                                items.Add(line);
                            }
                        }
                    }
                }

                foreach (string formatString in this.Formats)
                {
                    if (formatString == service.StringFormat)
                        return index;

                    index++;
                }

                // A result of -1 means the current StringFormat is not among the listed patterns.
                return -1;
            }
            finally
            {
                if (cultureInfo != null)
                    System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            }
        }

        
        /// <summary>
        /// Only the exact patterns Q, QI, YQ and YQI get a suffix. For example, key "*YQ" with
        /// shown text "*S" becomes "*S - (Y-Q)", where Y and Q are the localized Year and Quarter
        /// words. Every other key returns the text unchanged.
        /// </summary>
        private string Process(string key, string str)
        {
            if (key.StartsWith("*"))
                key = key.Substring(1);

            string year = Stimulsoft.Base.Localization.Loc.Get("DatePickerRanges", "Year");
            string quarter = Stimulsoft.Base.Localization.Loc.Get("DatePickerRanges", "Quarter");
            string index = Stimulsoft.Base.Localization.Loc.Get("DatePickerRanges", "Index");

            if (key == "Q")
                return str + " - (" + quarter + ")";
            else if (key == "QI")
                return $"{str} - ({quarter} {index})";
            else if (key == "YQ")
                return $"{str} - ({year}-{quarter})";
            else if (key == "YQI")
                return $"{str} - ({year}-{quarter} {index})";

            return str;
        }
        #endregion

        #region Methods.Virtual
        /// <summary>
        /// Does nothing in this class, and subclasses may override it.
        /// </summary>
        public virtual void ApplyChanges()
        {
        }
        #endregion

        #region Events
        public event System.EventHandler UpdateSample;
        /// <summary>
        /// Raises UpdateSample with this editor as the sender, and does nothing when no handler is
        /// attached.
        /// </summary>
        protected void InvokeUpdateSample()
        {
            this.UpdateSample?.Invoke(this, System.EventArgs.Empty);
        }
        #endregion

        #region Methods.Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "StiFormatEditor";

            this.ResumeLayout(false);
        }
        #endregion
    }
}
