/*
 * Lets the user pick a custom format mask from a list or type one, and writes that mask into a
 * StiCustomFormatService. The constructor fills the list from the localized format entries and
 * shows the service's current mask while locked is true, so SaveSettings ignores any save fired
 * during setup. Choosing an item copies its mask into the box, and InvokeUpdateSample then writes
 * the box text to the service and raises UpdateSample.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiCustomEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiCustomEditor : UserControl, IStiFormatEditor
	{
		private StiCustomFormatService service;

		internal StiReport report = null;

		private bool locked = false;

		/// <summary>
		/// Raw masks in list order: Formats[i] belongs to list item i, whose shown text may be a
		/// formatted preview instead.
		/// </summary>
		List<string> Formats = new List<string>();

		#region IStiFormatEditor.Properties
		public event EventHandler UpdateSample;
		#endregion

		public StiCustomEditor(StiCustomFormatService service)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.service = service;


			Localize();

			locked = true;
			{
				lbFormats.SelectedIndex = Build(service, "custom", lbFormats.Items);
				// Set after the selection so the box shows the service's mask even when Build
				// returned -1 and no item is selected.
				ebFormatMask.Text = service.StringFormat;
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
				this.service.StringFormat = this.ebFormatMask.Text;
			}
		}

		private void Localize()
		{
			this.lbFormatMask.Text = StiLocalization.Get("FormFormatEditor", "FormatMask");
		}
		#endregion

		#region Methods
		/// <summary>
		/// Adds each Formats localization entry whose key contains category. A value starting with
		/// '*' is stored without the star and listed as '*' plus that mask applied to
		/// service.Sample. Returns the position of the first stored mask equal to
		/// service.StringFormat, or -1.
		/// </summary>
		protected int Build(StiFormatService service, string category, ItemCollection items)
		{
			var index = 0;
			foreach (var key in StiLocalization.GetKeys("Formats"))
			{
				if (key.IndexOf(category) > -1)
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
		private void LbFormatsSelection(object sender, SelectionChangedEventArgs e)
		{
			// Copies the item's mask into the box; a starred entry shows its formatted preview in
			// the list only.
			this.ebFormatMask.Text = this.lbFormats.SelectedIndex >= 0 ? this.Formats[this.lbFormats.SelectedIndex] : null;
			InvokeUpdateSample();
		}
		#endregion
	}
}
