/*
 * A dialog that asks for a data set name: it fills its title, label and buttons with localized
 * text, focuses the name box once shown, and on OK marks the designer's report as modified before
 * returning a true dialog result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
namespace ObtaFen.Dictionary;

public sealed partial class StiDataSetNameWindow : StiWindow
{
	private StiDesignerControl designerControl;

	public StiDataSetNameWindow(StiDesignerControl designerControl)
	{
		InitializeComponent();
		// In a design-time host the constructor stops here, so no icon, designer reference or
		// localized text is set.
		if (DesignerProperties.GetIsInDesignMode(this))
		{
			return;
		}
		base.Icon = StiDesignerIconHelper.Get();
		this.designerControl = designerControl;
		Localize();
	}

	public void Localize()
	{
		base.Title = StiLocalization.Get("FormTitles", "DataSetName");
		// Drops the colon from the localized label, e.g. "Name:" becomes "Name".
		labelDataSetName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
		// Strips access-key markers, e.g. "&Ok" becomes "Ok".
		buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
		buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
	}

	private void This_Loaded(object sender, RoutedEventArgs e)
	{
		// Unsubscribing means focus is set only on the first load.
		base.Loaded -= This_Loaded;
		textBoxDataSetName.Focus();
	}

	private void This_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.Escape)
		{
			// Marking the key handled keeps Escape from reaching other handlers.
			e.Handled = true;
			Close();
		}
	}

	private void ButtonCancel_Click(object sender, RoutedEventArgs e)
	{
		Close();
	}

	private void ButtonOK_Click(object sender, RoutedEventArgs e)
	{
		// Report may be null, so the modified flag is set only when a report exists.
		if (designerControl.Report != null)
		{
			designerControl.Report.IsModified = true;
		}
		// For a window opened with ShowDialog, this closes it and returns true to the caller.
		DialogResult = true;
	}
}
