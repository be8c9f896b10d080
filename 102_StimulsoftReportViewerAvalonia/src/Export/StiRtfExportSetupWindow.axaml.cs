/*
 * Shows the RTF export options as a modal window: construction loads the XAML, resolves the setup
 * control and both buttons by name, then localizes and themes them. OK closes with a true result,
 * Cancel or Escape with false, and any close makes the setup control save its settings. Callers
 * read the settings and open-after-export flag through this window and get the save-dialog filter
 * title and pattern from it.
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

public class StiRtfExportSetupWindow : Window
{
    #region Fields
    internal StiRtfExportSetupControl rtfExportSetupControl;
    internal Button buttonOk;
    internal Button buttonCancel;
    #endregion

    #region Properties
    public bool OpenAfterExport => this.rtfExportSetupControl.OpenAfterExport;
    #endregion

    #region Methods
    public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
    {
        if (loadXaml)
            AvaloniaXamlLoader.Load(this);

        this.rtfExportSetupControl = this.FindNameScope()?.Find<StiRtfExportSetupControl>("rtfExportSetupControl");
        this.buttonOk = this.FindNameScope()?.Find<Button>("buttonOk");
        this.buttonCancel = this.FindNameScope()?.Find<Button>("buttonCancel");
    }

    public StiRtfExportSetupWindow()
    {
        // C# picks the parameterless private overload here. It must run before Localize, which
        // writes to the buttons it finds by name.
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
            this.rtfExportSetupControl = nameScope.Find<StiRtfExportSetupControl>("rtfExportSetupControl");
            this.buttonOk = nameScope.Find<Button>("buttonOk");
            this.buttonCancel = nameScope.Find<Button>("buttonCancel");
        }
    }

    private void Localize()
    {
        // Strips the menu ellipsis from the export type name and turns '&' access-key markers into
        // Avalonia's '_' ones before joining the two parts.
        this.Title = $"{StiLocalization.Get("Export", "ExportTypeRtfFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
        this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
        this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
    }

    private void DoTheming()
    {
        this.Background = StiAvaloniaTheme.Current.WindowBrush;
    }

    public StiRtfExportSettings GetExportSettings()
    {
        return this.rtfExportSetupControl.GetExportSettings();
    }

    public string GetFilterTitle()
    {
        // Removes the pattern half of the 'title|pattern' filter string, leaving only the title;
        // GetFilterPatterns supplies the pattern.
        return StiLocalization.Get("FileFilters", "RtfFiles").Replace("|*.rtf", "");
    }

    public List<string> GetFilterPatterns()
    {
        return new List<string> { "*.rtf" };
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

    private void InputElement_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            e.Handled = true;
            this.Close(false);
        }
    }

    private void This_Closed(object sender, EventArgs e)
    {
        this.rtfExportSetupControl.SaveSettings();
    }
    #endregion
}
