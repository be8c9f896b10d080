/*
 * Lets the user choose a date format for a StiDateFormatService from the localized format entries
 * whose keys contain "date". There is no mask box: SaveSettings writes the raw mask at the
 * selected list position into StringFormat, and each selection change saves and then raises
 * UpdateSample. The constructor builds the list and selects the service's current mask while
 * locked, so that setup selection is not written back.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiDateEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiDateEditor : UserControl, IStiFormatEditor
	{
		private StiDateFormatService service;

		internal StiReport report = null;

		private bool locked = false;

		/// <summary>
		/// Formats[i] is the raw mask behind list item i; a starred entry shows a formatted preview
		/// in the list instead.
		/// </summary>
		List<string> Formats = new List<string>();

		#region IStiFormatEditor.Properties
		public event EventHandler UpdateSample;
		#endregion

		public StiDateEditor(StiDateFormatService service)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.service = service;

			locked = true;
			{
				this.service = service;
				this.lbFormats.SelectedIndex = Build(service, "date", this.lbFormats.Items);
			}
			locked = false;
		}

		#region IStiFormatEditor.Methods
		public void InvokeUpdateSample()
		{
			SaveSettings();
			UpdateSample?.Invoke(this, EventArgs.Empty);
		}

		public void SaveSettings()
		{
			if (!locked)
			{
				// Relies on an item being selected, because SelectedIndex is used directly as the
				// index into Formats.
				this.service.StringFormat = this.Formats[this.lbFormats.SelectedIndex];
			}
		}
		#endregion

		#region Methods
		protected int Build(StiFormatService service, string category, ItemCollection items)
		{
			var index = 0;
			foreach (var key in StiLocalization.GetKeys("Formats"))
			{
				if (key.IndexOf(category, StringComparison.InvariantCulture) > -1)
				{
					var localized = StiLocalization.Get("Formats", key);

					if (localized == null)
						continue;
					if (localized.Length > 0 && localized[0] == '*')
					{
						this.Formats.Add(localized.Substring(1));
						items.Add("*" + service.Format(localized.Substring(1), service.Sample));
					}
					else
					{
						this.Formats.Add(localized);
						items.Add(localized);
					}
				}
			}

			// The first equal mask wins; with no match, -1 is returned and no item is selected.
			foreach(var format in this.Formats)
			{
				if (format == service.StringFormat)
					return index;

				index++;
			}

			return -1;
		}
		#endregion

		#region Handlers
		private void lbFormatsSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			InvokeUpdateSample();
		}
		#endregion
	}
}
