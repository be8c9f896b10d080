/*
 * A WPF editor that offers a list of time formats and stores the chosen one in a time format
 * service. Build fills the list box from localized format patterns and returns the index of the
 * service's current pattern, which becomes the initial selection. Picking an item saves the
 * matching raw pattern into StringFormat and raises UpdateSample.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using System.Windows.Controls;

namespace ObtaFen
{
    #region StiTimeEditor
    [DesignTimeVisible(false)]
    public partial class StiTimeEditor : System.Windows.Controls.UserControl, IStiFormatEditor
    {
        #region IStiFormatEditor
        private Stimulsoft.Report.Components.TextFormats.StiTimeFormatService service;
        internal Stimulsoft.Report.StiReport report;
        private bool locked;
        /// <summary>
        /// Raw patterns are kept in the same order as the list box items, so a selected index maps
        /// directly to its pattern.
        /// </summary>
        private List<string> Formats = new List<string>();

        public StiTimeEditor(Stimulsoft.Report.Components.TextFormats.StiTimeFormatService service)
        {
            this.InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.service = service;
            this.locked = true;

            this.service = service;
            // Build returns -1 when the current format is not in the list, which leaves nothing
            // selected.
            this.listBoxFormats.SelectedIndex = this.Build(service, "time", this.listBoxFormats.Items);

            this.locked = false;
        }

        public event EventHandler UpdateSample;
        public void InvokeUpdateSample()
        {
            this.SaveSettings();
            this.UpdateSample?.Invoke(this, EventArgs.Empty);
        }


        public void SaveSettings()
        {
            // With no selection (index -1), StringFormat is left unchanged.
            if (!this.locked && this.listBoxFormats.SelectedIndex >= 0)
            {
                this.service.StringFormat = this.Formats[this.listBoxFormats.SelectedIndex];
            }
        }
        #endregion

        /// <summary>
        /// Only keys containing the category text are used, compared case-sensitively. A pattern
        /// starting with '*' is stored without the star and shown as "*" followed by the service's
        /// sample formatted with it; any other pattern is shown as written. The index of the first
        /// stored pattern equal to the service's StringFormat is returned.
        /// </summary>
        protected int Build(Stimulsoft.Report.Components.TextFormats.StiFormatService service, string category, System.Windows.Controls.ItemCollection items) 
        {
            int index = 0;

            var keys = Stimulsoft.Base.Localization.StiLocalization.GetKeys("Formats");
            foreach (string key in keys)
            {
                if (key.IndexOf(category, StringComparison.InvariantCulture) > -1)
                {
                    var pattern = Stimulsoft.Base.Localization.StiLocalization.Get("Formats", key);
                    if (pattern != null)
                    {
                        if (pattern.Length > 0 && pattern[0] == '*')
                        {
                            this.Formats.Add(pattern.Substring(1));
                            items.Add("*" + service.Format(pattern.Substring(1), service.Sample));
                        }
                        else
                        {
                            this.Formats.Add(pattern);
                            items.Add(pattern);
                        }
                    }
                }
            }

            foreach (string format in this.Formats)
            {
                if (format == service.StringFormat)
                    return index;

                index++;
            }

            return -1;
        }

        private void ListBoxFormats_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Marking the event handled stops this SelectionChanged from bubbling to enclosing
            // controls.
            e.Handled = true;
            this.InvokeUpdateSample();
        }
    }
    #endregion
}
