/*
 * Lists date format strings taken from the "Formats" localization keys and writes the chosen one
 * back to the date format service. The constructor fills the list box through Build while locked
 * is set, so the selection it sets there is not written back. Later selection changes go through
 * SaveSettings and then raise UpdateSample. Formats keeps the raw format strings in the same order
 * as the list box items, so a selected index maps straight to its format string.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;

namespace ObtaFen
{
	/// <summary>
	/// Interaction logic for StiDateEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
    public partial class StiDateEditor : UserControl, IStiFormatEditor
    {
        #region Methods
        public event EventHandler UpdateSample;

        public void InvokeUpdateSample()
        {
            SaveSettings();
            UpdateSample?.Invoke(this, EventArgs.Empty);
        }

        public void SaveSettings()
        {
            // A selection index below zero has no entry in Formats, so an empty selection leaves
            // StringFormat unchanged.
            if (!locked && listBoxFormats.SelectedIndex >= 0)
            {
                service.StringFormat = this.Formats[listBoxFormats.SelectedIndex];
            }
        }
        #endregion

		private StiDateFormatService service;
        internal StiReport report;
        private bool locked;
        /// <summary>
        /// Entry i is the raw format for list item i, without the leading '*' that marks a
        /// sample-rendered item.
        /// </summary>
        List<string> Formats = [];

		public StiDateEditor(StiDateFormatService service)
		{
			this.InitializeComponent();
			if (DesignerProperties.GetIsInDesignMode(this)) return;
            locked = true;

			this.service = service;
			// Build returns -1 when the service's current StringFormat matches no listed format,
			// which leaves the list with no selection.
			this.listBoxFormats.SelectedIndex = Build(service, "date", this.listBoxFormats.Items);
            locked = false;
		}

		protected int Build(StiFormatService service, string category, ItemCollection items)
		{
			int index = 0;
			var keys = StiLocalization.GetKeys("Formats");
			foreach (string key in keys)
			{
				// A key is taken if it contains the category text anywhere, not only if it equals
				// it.
				if (key.IndexOf(category, StringComparison.InvariantCulture) > -1)
				{
					string s = StiLocalization.Get("Formats", key);
					if (s != null)
					{
						// A leading '*' means the item shows the service's Sample rendered in that
						// format. For example, "*d" stores "d" in Formats and shows "*" plus the
						// sample formatted with "d".
						if ((s.Length > 0) && (s[0] == '*'))
						{
							this.Formats.Add(s[1..]);
							items.Add("*" + service.Format(s[1..], service.Sample));
						}
						else
						{
							this.Formats.Add(s);
							items.Add(s);
						}
					}
				}
			}

			foreach (string formatString in Formats)
			{
				if (formatString == service.StringFormat) return index;
				index++;
			}
			return -1;
        }

		private void ListBoxFormats_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			e.Handled = true;
            InvokeUpdateSample();
		}
	}
}
