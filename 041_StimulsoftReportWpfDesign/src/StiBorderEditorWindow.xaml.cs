/*
 * Dialog that edits a report border. The constructor gives a simple editor and an advanced editor
 * separate clones of the incoming border, and opens on the advanced tab when that border is an
 * advanced one. OK marks the designer's report as modified, takes the border from whichever tab is
 * selected and sets a true dialog result. Cancel or Escape closes without setting Border. Window
 * state is restored on open and saved on close, with a 300 by 300 default.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.WpfDesign;

public sealed partial class StiBorderEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
{
    #region Properties
    /// <summary>
    /// Stays null unless OK is pressed, so callers should read it only after a true dialog result.
    /// </summary>
    public StiBorder Border { get; private set; }
    #endregion

    #region Methods
    public void Localize()
    {
        Title = StiLocalization.Get("PropertyMain", "Border");

        tabItemSimple.Header = StiLocalization.Get("PropertyMain", "Simple");
        tabItemAdvanced.Header = StiLocalization.Get("PropertyMain", "Advanced");
        buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
        buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
    }
    #endregion

    #region Handlers
    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
        if (this.designerControl.Report != null)
            this.designerControl.Report.IsModified = true;

        // The selected tab decides which editor's result is kept; edits made on the other tab are
        // dropped.
        Border = tabItemSimple.IsSelected ? simpleBorder.CurrentBorder : advancedBorder.ResultBorder;
        DialogResult = true;
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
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

    private void This_Closed(object sender, EventArgs e)
    {
        StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(300, 300));
    }
    #endregion

    public StiBorderEditorWindow(StiWpfDesignerControl designerControl, StiBorder border)
    {
        InitializeComponent();
        // In the XAML designer the constructor stops after building the visual tree, so state
        // loading and use of the border argument are skipped.
        if (DesignerProperties.GetIsInDesignMode(this))
            return;

        this.HelpUrl = StiHelpProvider.Report.SimpleBorders;
        Name = StiWindowHelper.GetName(this);
        StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(300, 300), false);

        this.designerControl = designerControl;
        // Each editor gets its own clone, so edits touch neither the caller's border nor the other
        // editor's copy.
        this.simpleBorder.CurrentBorder = (StiBorder)border.Clone();
        this.advancedBorder.CurrentBorder = (StiBorder)border.Clone();

        if (border is StiAdvancedBorder)
            this.tabItemAdvanced.IsSelected = true;

        Localize();
    }

    #region Fields
    private StiWpfDesignerControl designerControl;
    #endregion
}
