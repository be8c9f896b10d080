/*
 * Shows a placeholder panel with an image, a "click here" link to create a new data source and,
 * when drag-and-drop is allowed, a prompt to drag one in instead. The constructor sets everything
 * up once, in this order: load the XAML, hide the drag prompt if needed, load the image, fill
 * localized text, then color the labels for the current theme.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public partial class StiNoDataControl : UserControl
    {
        public StiNoDataControl()
        {
            InitializeComponent();

            // When the designer disallows drag and drop, both the "or" separator panel and the
            // drag prompt are hidden, leaving only the link and its caption.
            if (!StiOptions.Designer.AllowUseDragDrop)
            {
                this.panelOr.Visibility = Visibility.Collapsed;
                this.label2.Visibility = Visibility.Collapsed;
            }

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Guid.NewData(), this.imageNoData, StiScaleImageMode.FitProportional, false);
            Localize();
            ApplyForeground();
        }

        public void Localize()
        {
            this.emptyDataHyperlink.Content = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.label1.Text = StiLocalization.Get("FormDictionaryDesigner", "CreateNewDataSource");
            // The caption of the "or" filter mode is reused as the separator word, lowercased with
            // invariant rules so the result does not depend on the current culture.
            this.labelOr.Text = StiLocalization.Get("PropertyEnum", "StiFilterModeOr").ToLowerInvariant();
            this.label2.Text = StiLocalization.Get("FormDictionaryDesigner", "DragNewDataSource");
        }

        private void ApplyForeground()
        {
            // The gray is picked from the theme at construction: a dark app theme gets the lighter
            // 167,167,167 and any other theme the darker 118,118,118.
            var color = StiUXTheme.ActualAppTheme == Stimulsoft.Base.Theme.StiAppThemeAppearance.Dark
                ? new SolidColorBrush(Color.FromRgb(167, 167, 167))
                : new SolidColorBrush(Color.FromRgb(118, 118, 118));

            // One brush instance is shared by all three text labels, while the hyperlink keeps its
            // own color.
            label1.Foreground = color;
            labelOr.Foreground = color;
            label2.Foreground = color;
        }
    }
}
