/*
 * Shows a dialog around the Word 2007 export setup control and passes the control's settings, its
 * open-after-export flag and a .docx file filter back to the caller. The constructor calls
 * InitializeComponent first, because Localize and DoTheming use the buttons it looks up. OK closes
 * the window with true, while Cancel or Escape closes it with false. The Closed handler saves the
 * control's settings however the window was closed.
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
	public partial class StiWord2007ExportSetupWindow : Window
	{
		#region Methods

		private void InitializeComponent()
		{
            AvaloniaXamlLoader.Load(this);
			this.word2007ExportSetupControl = this.FindNameScope()?.Find<StiWord2007ExportSetupControl>("word2007ExportSetupControl")!;
			this.buttonOk = this.FindNameScope()?.Find<Button>("buttonOk")!;
			this.buttonCancel = this.FindNameScope()?.Find<Button>("buttonCancel")!;
		}

		public bool OpenAfterExport
		{
			get
			{
				return this.word2007ExportSetupControl.OpenAfterExport;
			}
		}

		private void Localize()
		{
			// The ellipsis from the menu caption is removed, and ampersands become underscores,
			// which Avalonia uses to mark access keys.
			this.Title = $"{StiLocalization.Get("Export", "ExportTypeWord2007File").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
		}

		public StiWordExportSettings GetExportSettings()
		{
			return this.word2007ExportSetupControl.GetExportSettings();
		}

		private void DoTheming()
		{
			this.Background = StiAvaloniaTheme.Current.WindowBrush;
		}

		public string GetFilterTitle()
		{
			// Strips the pattern from the localized filter string and keeps only the description.
			// GetFilterPatterns supplies the pattern separately.
			return StiLocalization.Get("FileFilters", "Word2007Files").Replace("|*.docx", "");
		}

		public List<string> GetFilterPatterns()
		{
			return new List<string> { "*.docx" };
		}

		/// <summary>
		/// Saving on Closed keeps the chosen options whether the dialog was confirmed or cancelled.
		/// </summary>
		private void This_Closed(object? sender, EventArgs e)
		{
			this.word2007ExportSetupControl.SaveSettings();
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

		private void InputElement_KeyDown(object? sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close(false);
			}
		}

		#endregion

		#region Constructors

		public StiWord2007ExportSetupWindow()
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
