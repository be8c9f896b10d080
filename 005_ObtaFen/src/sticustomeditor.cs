using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#if STIDRAWING
using Stimulsoft.Drawing;
#else
using System.Drawing;
#endif
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;


namespace ObtaFen
{
	/// <summary>
	/// Interaction logic for StiCustomEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiCustomEditor : UserControl, IStiFormatEditor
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
			if (!locked)
			{
				service.StringFormat = this.textBoxFormatMask.Text;
			}
		}
        #endregion

		private StiCustomFormatService service;
        internal StiReport report;
        private bool locked;
		List<string> Formats = [];

		public StiCustomEditor(StiCustomFormatService service)
		{
			this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.service = service;
            
			Localize();
            locked = true;
			this.listBoxFormats.SelectedIndex = Build(service, "custom", this.listBoxFormats.Items);
			this.textBoxFormatMask.Text = service.StringFormat;
            locked = false;
		}

		#region Methods.Localize
		private void Localize()
		{
			this.labelFormatMask.Text = StiLocalization.Get("FormFormatEditor", "FormatMask").Replace(":", "");
		}

		#endregion

		protected int Build(StiFormatService service, string category, ItemCollection items)
		{
			int index = 0;
			var keys = StiLocalization.GetKeys("Formats");
			foreach (string key in keys)
			{
				if (key.IndexOf(category) > -1)
				{
					string s = StiLocalization.Get("Formats", key);
					if (s != null)
					{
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

			foreach (string formatString in this.Formats)
			{
				if (formatString == service.StringFormat) return index;
				index++;
			}

			return -1;
		}


		private void ListBoxFormats_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			e.Handled = true;
			int selectedIndex = this.listBoxFormats.SelectedIndex;
			this.textBoxFormatMask.Text = selectedIndex >= 0 && selectedIndex < this.Formats.Count
				? this.Formats[selectedIndex]
				: this.listBoxFormats.SelectedItem as string;
            InvokeUpdateSample();
		}
	}
}
