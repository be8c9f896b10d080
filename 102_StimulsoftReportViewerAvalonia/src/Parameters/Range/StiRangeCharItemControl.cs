/*
 * Avalonia control for entering a character range for a report variable, using two text boxes plus
 * an optional drop-down of predefined ranges. The constructor loads the XAML, resolves the named
 * parts, fills the drop-down from the variable's dialog items and applies the variable's read-only
 * and selection settings. Picking a drop-down entry writes its ends into the text boxes, and Value
 * reads them back.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range;

public class StiRangeCharItemControl : UserControl, IStiRangeItemControl
{
	internal TextBlock labelFrom;

	internal TextBox textBoxFrom;

	internal TextBlock labelTo;

	internal TextBox textBoxTo;

	internal StiDropDownButton dropDownButton;

	/// <summary>
	/// Each end uses only the first character of its box, and an empty box gives a space; for
	/// example "xyz" and "" give the range 'x' to ' '.
	/// </summary>
	public object Value => new CharRange(string.IsNullOrEmpty(textBoxFrom.Text) ? ' ' : textBoxFrom.Text.ToCharArray()[0], string.IsNullOrEmpty(textBoxTo.Text) ? ' ' : textBoxTo.Text.ToCharArray()[0]);

	private void DoTheming()
	{
		labelFrom.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
		labelTo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
	}

	private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
	{
        StiDialogInfoRange stiDialogInfoRange = e.NewValue as StiDialogInfoRange;
        // Each end is copied only when it is non-null, so a missing end leaves that box's text
        // unchanged.
        if ((object)stiDialogInfoRange != null)
		{
			if (stiDialogInfoRange.From != null)
			{
				textBoxFrom.Text = stiDialogInfoRange.From.ToString();
			}
			if (stiDialogInfoRange.To != null)
			{
				textBoxTo.Text = stiDialogInfoRange.To.ToString();
			}
		}
	}

	private void InitializeComponent()
	{
		AvaloniaXamlLoader.Load(this);
        INameScope nameScope = this.FindNameScope();
        if (nameScope != null)
        {
            labelFrom = nameScope.Find<TextBlock>("labelFrom");
            textBoxFrom = nameScope.Find<TextBox>("textBoxFrom");
            labelTo = nameScope.Find<TextBlock>("labelTo");
            textBoxTo = nameScope.Find<TextBox>("textBoxTo");
            dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
        }
	}

	public StiRangeCharItemControl()
		: this(new StiVariable())
	{
    }

	public StiRangeCharItemControl(StiVariable variable)
	{
		// Must run first, because the theming and every later step use the fields that this call
		// resolves.
		InitializeComponent();
		DoTheming();
		labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
		labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");
		StiRequestFromUserDropDownButtonCreator.Init(dropDownButton).ItemChanged += DropDownButton_ItemChanged;
		List<StiDialogInfoItem> dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(CharRange), null, null);
		List<StiDialogInfoRange> list = new List<StiDialogInfoRange>();
		if (dialogInfoItems != null && dialogInfoItems.Count > 0)
		{
			// Each dialog item is cast to the char-range item type to read its From, To and Value.
			foreach (StiCharRangeDialogInfoItem item in dialogInfoItems)
			{
				StiDialogInfoRange stiDialogInfoRange = new StiDialogInfoRange(item.From, item.To, item.Value);
				list.Add(stiDialogInfoRange);
			}
		}
		((StiRequestFromUserDropDownButtonCreator)(object)((Control)dropDownButton).Tag).SetListRanges(list);
		((Visual)dropDownButton).IsVisible = ((Visual)dropDownButton).IsVisible = list.Count > 0;
		// Read-only boxes still accept values set in code or from the drop-down.
		if (!variable.DialogInfo.AllowUserValues)
		{
			textBoxFrom.IsReadOnly = true;
			textBoxTo.IsReadOnly = true;
		}
		switch (variable.Selection)
		{
		case StiSelectionMode.FromVariable:
		{
			if (variable.ValueObject is Stimulsoft.Report.Range range)
			{
				textBoxFrom.Text = range.FromObject.ToString();
				textBoxTo.Text = range.ToObject.ToString();
			}
			break;
		}
		case StiSelectionMode.First:
		{
			if (list != null && list.Count > 0)
			{
				((SelectingItemsControl)((StiRequestFromUserDropDownButtonCreator)(object)((Control)dropDownButton).Tag).ListBox).SelectedIndex = 0;
			}
			break;
		}
		}
	}

	/// <summary>
	/// With loadXaml false, this only looks up the named parts again; any part it cannot find
	/// leaves its field null.
	/// </summary>
	public void InitializeComponent(bool loadXaml = true)
	{
		if (loadXaml)
		{
			AvaloniaXamlLoader.Load(this);
		}
        labelFrom = this.FindNameScope()?.Find<TextBlock>("labelFrom");
        textBoxFrom = this.FindNameScope()?.Find<TextBox>("textBoxFrom");
        labelTo = this.FindNameScope()?.Find<TextBlock>("labelTo");
        textBoxTo = this.FindNameScope()?.Find<TextBox>("textBoxTo");
        dropDownButton = this.FindNameScope()?.Find<StiDropDownButton>("dropDownButton");
    }
}
