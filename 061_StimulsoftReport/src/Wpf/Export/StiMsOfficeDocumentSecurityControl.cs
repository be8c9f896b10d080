namespace Stimulsoft.Report.Wpf.Export;

#region StiMsOfficeDocumentSecurityControl
[System.ComponentModel.DesignTimeVisibleAttribute(false)]
internal class StiMsOfficeDocumentSecurityControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
{
    #region Methods
    public StiMsOfficeDocumentSecurityControl()
    {
        InitializeComponent();
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
    public void InitializeComponent()
    {
        if (_contentLoaded == true)
        {
            return;
        }
        _contentLoaded = true;
        var resourceLocater = new System.Uri("/Stimulsoft.Report.Wpf;component/export/controls/stimsofficedocumentsecuritycontrol.xaml", System.UriKind.Relative);
        
            System.Windows.Application.LoadComponent(this, resourceLocater);
        
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
        switch (connectionId)
        {
            case 1:
                this.labelEncryptionPassword = ((Stimulsoft.Controls.Wpf.ControlsV3.TextBlockInfo)(target));
                return;
            case 2:
                this.textBoxEncryptionPassword = ((Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox)(target));
                return;
            case 3:
                this.labelRestrictEditing = ((Stimulsoft.Controls.Wpf.ControlsV3.TextBlockInfo)(target));
                return;
            case 4:
                this.comboBoxRestrictEditing = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)(target));
                return;
            case 5:
                this.labelProtectionPassword = ((Stimulsoft.Controls.Wpf.ControlsV3.TextBlockInfo)(target));
                return;
            case 6:
                this.textBoxProtectionPassword = ((Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox)(target));
                return;
        }
        this._contentLoaded = true;
    }
    #endregion

    #region Fields
    internal Stimulsoft.Controls.Wpf.ControlsV3.TextBlockInfo labelEncryptionPassword;
    internal Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBoxEncryptionPassword;
    internal Stimulsoft.Controls.Wpf.ControlsV3.TextBlockInfo labelRestrictEditing;
    internal Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox comboBoxRestrictEditing;
    internal Stimulsoft.Controls.Wpf.ControlsV3.TextBlockInfo labelProtectionPassword;
    internal Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBoxProtectionPassword;
    private bool _contentLoaded;
    #endregion
}
#endregion
