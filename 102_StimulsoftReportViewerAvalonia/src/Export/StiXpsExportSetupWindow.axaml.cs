/*
 * Shows one dialog for both XPS and PowerPoint 2007 export, switched by ExportFormat, which
 * defaults to Xps. Setting ExportFormat passes the format to the embedded setup control and
 * rebuilds the window title. Callers should therefore set it before they show the window or read
 * the filter title and patterns. OK closes the window with true, while Cancel or Escape closes it
 * with false. Closing by any route saves the control's settings.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;
using Avalonia.Controls;
using Avalonia.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
	public partial class StiXpsExportSetupWindow : Window
	{
		#region Methods

		private void InitializeComponent()
		{
            AvaloniaXamlLoader.Load(this);
			this.xpsExportSetupControl = this.FindNameScope()?.Find<StiXpsExportSetupControl>("xpsExportSetupControl")!;
			this.buttonOk = this.FindNameScope()?.Find<Button>("buttonOk")!;
			this.buttonCancel = this.FindNameScope()?.Find<Button>("buttonCancel")!;
		}

		public bool OpenAfterExport
		{
			get
			{
				return this.xpsExportSetupControl.OpenAfterExport;
			}
		}

		private StiExportFormat exportFormat = StiExportFormat.Xps;
		public StiExportFormat ExportFormat
		{
			get
			{
				return this.exportFormat;
			}
			set
			{
				// The setup control gets the same format, so its options match the target file
				// type.
				this.exportFormat = value;
				this.xpsExportSetupControl.ExportFormat = value;
				// Any format other than Xps gets the PowerPoint title, so Ppt2007 yields something
				// like "PowerPoint 2007 file - Export". This replaces the title that Localize set
				// during construction.
				this.Title = exportFormat == StiExportFormat.Xps ?
					$"{StiLocalization.Get("Export", "ExportTypeXpsFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}" :
					$"{StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
			}
		}

		private void Localize()
		{
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
			// During construction exportFormat still holds its initial value, Xps, so the window
			// starts with the XPS title until ExportFormat is assigned.
			this.Title = exportFormat == StiExportFormat.Xps ?
				$"{StiLocalization.Get("Export", "ExportTypeXpsFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}" :
				$"{StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
		}

		private void DoTheming()
		{
			this.Background = StiAvaloniaTheme.Current.WindowBrush;
		}

		public StiPageRangeExportSettings GetExportSettings()
		{
			return this.xpsExportSetupControl.GetExportSettings();
		}

		public string GetFilterTitle()
		{
			switch (this.ExportFormat)
			{
				case StiExportFormat.Xps:
					// Strips the pattern from the localized filter string and keeps only the
					// description. GetFilterPatterns supplies the pattern separately.
					return StiLocalization.Get("FileFilters", "XpsFiles").Replace("|*.xps", "");

				case StiExportFormat.Ppt2007:
					return StiLocalization.Get("FileFilters", "Ppt2007Files").Replace("|*.pptx", "");
			}
			// Any format other than Xps or Ppt2007 gets an empty description.
			return "";
		}

		public List<string> GetFilterPatterns()
		{
			switch (this.ExportFormat)
			{
				case StiExportFormat.Xps:
					return new List<string> { "*.xps" };

				case StiExportFormat.Ppt2007:
					return new List<string> { "*.pptx" };
			}
			// Any format other than Xps or Ppt2007 gets an empty pattern list.
			return new List<string>();
		}

		private void InputElement_KeyDown(object? sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close(false);
			}
		}

		private void This_Closed(object? sender, EventArgs e)
		{
			// Saving on Closed keeps the chosen options whether the dialog was confirmed or
			// cancelled.
			this.xpsExportSetupControl.SaveSettings();
		}

		private void ButtonOk_Click(object? sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close(true);
		}

		private void ButtonCancel_Click(object? sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close(false);
		}

		#endregion

		#region Constructors

		public StiXpsExportSetupWindow()
		{
            InitializeComponent();

			this.Icon = StiWindowIconHelper.Get();
			this.Localize();
			this.DoTheming();

			this.Closed += this.This_Closed!;
		}

		#endregion
	}
}
