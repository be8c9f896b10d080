/*
 * Wraps the plain-text export setup control in a dialog window whose constructor loads XAML, finds
 * the control and the OK and Cancel buttons by name, and then applies localized captions and the
 * current theme brush. Closing returns true from OK and false from Cancel or Escape, and the
 * Closed handler persists the control's settings on every close. Export settings, the
 * open-after-export flag and the file filter title and pattern are read through the window.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export;

public class StiTxtExportSetupWindow : Window
{
    #region Fields
    internal StiTxtExportSetupControl txtExportSetupControl;
    internal Button buttonOk;
    internal Button buttonCancel;
    #endregion

    #region Properties
    public bool OpenAfterExport => this.txtExportSetupControl.OpenAfterExport;
    #endregion

    #region Methods
    /// <summary>
    /// With loadXaml false only the three named lookups run; if no name scope is found the fields
    /// become null.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
    {
        if (loadXaml)
            AvaloniaXamlLoader.Load(this);

        this.txtExportSetupControl = this.FindNameScope()?.Find<StiTxtExportSetupControl>("txtExportSetupControl");
        this.buttonOk = this.FindNameScope()?.Find<Button>("buttonOk");
        this.buttonCancel = this.FindNameScope()?.Find<Button>("buttonCancel");
    }

    public StiTxtExportSetupWindow()
    {
        this.InitializeComponent();
        this.Icon = StiWindowIconHelper.Get();
        this.Localize();
        this.DoTheming();

        this.Closed += this.This_Closed;
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
        var nameScope = this.FindNameScope();
        if (nameScope != null)
        {
            this.txtExportSetupControl = nameScope.Find<StiTxtExportSetupControl>("txtExportSetupControl");
            this.buttonOk = nameScope.Find<Button>("buttonOk");
            this.buttonCancel = nameScope.Find<Button>("buttonCancel");
        }
    }

    private void Localize()
    {
        // The '...' is removed from the type name and '&' markers become '_', the access-key
        // marker Avalonia uses.
        this.Title = $"{StiLocalization.Get("Export", "ExportTypeTxtFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
        this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_").Replace("&", "_");
        this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_").Replace("&", "_");
    }

    private void DoTheming()
    {
        this.Background = StiAvaloniaTheme.Current.WindowBrush;
    }

    public StiTxtExportSettings GetExportSettings()
    {
        return this.txtExportSetupControl.GetExportSettings();
    }

    public string GetFilterTitle()
    {
        return StiLocalization.Get("FileFilters", "TxtFiles").Replace("|*.txt", "");
    }

    public List<string> GetFilterPatterns()
    {
        return new List<string> { "*.txt" };
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        this.Close(true);
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        this.Close(false);
    }

    private void This_Closed(object sender, EventArgs e)
    {
        this.txtExportSetupControl.SaveSettings();
    }

    /// <summary>
    /// Escape is handled like Cancel: the event is marked handled and the window closes with a
    /// false result.
    /// </summary>
    private void InputElement_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            e.Handled = true;
            this.Close(false);
        }
    }
    #endregion
}
