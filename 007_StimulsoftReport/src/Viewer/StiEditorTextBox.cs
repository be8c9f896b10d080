/*
 * A 200×280 text box with a 2-pixel highlight border, moved through a translate transform; each
 * instance gets a unique name built from a GUID with its dashes removed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Viewer
{
    [DesignTimeVisible(false)]
    public partial class StiEditorTextBox : StiTextBox
    {
        private readonly TranslateTransform _tt;

        public StiEditorTextBox()
        {
            this._tt = new TranslateTransform();
            this.RenderTransform = this._tt;
            this.BorderBrush = new SolidColorBrush(StiOptions.Viewer.HighlightActiveBorderColor);
            this.BorderThickness = new Thickness(2);
            this.Width = 200;
            this.Height = 280;
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        }
    }
}
