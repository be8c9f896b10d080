/*
 * Loads the window's markup when asked, then looks up the message text block and both buttons by
 * name and stores them in fields.
 */
using global::System;
using global::Avalonia.Controls;
using global::Avalonia.Data;
using global::Avalonia.Input;
using global::Avalonia.Interactivity;
using global::Avalonia.Markup.Xaml;
using global::Avalonia.Media;
namespace Stimulsoft.Report.Viewer.Avalonia
{
    public partial class StiDashboardNotSupportedWindow
    {
        public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            labelMessage = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelMessage");
            buttonHyperlinkLabel = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonHyperlinkLabel");
            buttonOk = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonOk");
        }
    }
}
