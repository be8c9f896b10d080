/*
 * Builds a property-grid editor for a chart series interaction. The constructor calls Initialize,
 * which gets the interaction object and stacks all of its editors into one panel: check boxes, a
 * drill-down page picker, a drill-down report text box, and data-column and expression editors for
 * hyperlink, tag and tooltip. The drill-down editors write straight into the shared interaction
 * object. Their handlers then call SetNewValue(null) to raise a change notification.
 */
#region Using
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObtaFen.Chart;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiTextBox = Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiSeriesInteractionProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The interaction that every control edits. Initialize fills it, and both event handlers
        /// read and modify it.
        /// </summary>
        private StiSeriesInteraction defaultInteraction;

        /// <summary>
        /// Kept as a field so OnDrillDownPageClick can refresh the shown page name after the dialog
        /// closes.
        /// </summary>
        private StiTextBox tbDrillDownPage;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            // Both handlers call this with null, so the notification carries no old or new value.
            // It only signals that the interaction was changed in place.
            InvokeValueChanged(null, value);
        }

        private void Initialize()
        {
            this.defaultInteraction = Objs[0] as StiSeriesInteraction;
            // When Objs[0] is not itself an interaction, the value is read by reflection from its
            // property named PropertyName. Initialize needs one of the two to succeed, because the
            // AllowSeries read below dereferences the result.
            if (this.defaultInteraction == null)
            {
                this.defaultInteraction = Objs[0].GetType().GetProperty(this.PropertyName)?.GetValue(Objs[0]) as StiSeriesInteraction;
            }

            var mainPanel = new StackPanel();

            AddCheckBox(ref mainPanel, this.defaultInteraction, "AllowSeries", this.defaultInteraction.AllowSeries);
            AddCheckBox(ref mainPanel, this.defaultInteraction, "AllowSeriesElements", this.defaultInteraction.AllowSeriesElements);
            AddCheckBox(ref mainPanel, this.defaultInteraction, "DrillDownEnabled", this.defaultInteraction.DrillDownEnabled);

            //DrillDownPage
            var drillDownPageGrid = AddGridEx("DrillDownPage", this.defaultInteraction, 32);
            // The button is handed to the page text box through AdditionalData. Its click opens
            // the page picker dialog.
            var drillDownPageButton = new StiButton3 { Width = 20, Height = 20, Content = "..." };
            drillDownPageButton.Click += OnDrillDownPageClick;
            // Read-only so the page can only be set through the dialog. It shows the page name, or
            // the localized NotAssigned text in brackets when no page is set.
            this.tbDrillDownPage = new StiTextBox
            {
                AdditionalData = drillDownPageButton,
                Margin = new Thickness(0, 3, 0, 3),
                IsReadOnly = true,
                Text = this.defaultInteraction.DrillDownPage != null ? this.defaultInteraction.DrillDownPage.Name : $"[{StiLocalization.Get("Report", "NotAssigned")}]"
            };
            this.tbDrillDownPage.SetValue(Grid.ColumnProperty, 1);
            drillDownPageGrid.Children.Add(this.tbDrillDownPage);
            mainPanel.Children.Add(drillDownPageGrid);

            //DrillDownReport
            var drillDownReportGrid = AddGridEx("DrillDownReport", this.defaultInteraction, 32);
            var drillDownReportTextBox = new StiTextBox { Text = this.defaultInteraction.DrillDownReport };
            drillDownReportTextBox.SetValue(Grid.ColumnProperty, 1);
            // Only the Return key commits the typed report. Text left without pressing Return is
            // never written back.
            drillDownReportTextBox.KeyDown += OnDrillDownReportKeyDown;
            drillDownReportGrid.Children.Add(drillDownReportTextBox);
            mainPanel.Children.Add(drillDownReportGrid);

            //Hyperlink
            mainPanel.Children.Add(new StiDataColumnProperty(this.Shell, this.Objs, "HyperlinkDataColumn", true));
            AddTextBoxExpression(ref mainPanel, this.defaultInteraction.Hyperlink, "Hyperlink", this.defaultInteraction.Hyperlink.Value);
            AddTextBoxExpression(ref mainPanel, this.defaultInteraction.ListOfHyperlinks, "ListOfHyperlinks", this.defaultInteraction.ListOfHyperlinks.Value);

            //Tag
            mainPanel.Children.Add(new StiDataColumnProperty(this.Shell, this.Objs, "TagDataColumn", true));
            AddTextBoxExpression(ref mainPanel, this.defaultInteraction.Tag, "Tag", this.defaultInteraction.Tag.Value);
            AddTextBoxExpression(ref mainPanel, this.defaultInteraction.ListOfTags, "ListOfTags", this.defaultInteraction.ListOfTags.Value);

            //ToolTip
            mainPanel.Children.Add(new StiDataColumnProperty(this.Shell, this.Objs, "ToolTipDataColumn", true));
            AddTextBoxExpression(ref mainPanel, this.defaultInteraction.ToolTip, "ToolTip", this.defaultInteraction.ToolTip.Value);
            AddTextBoxExpression(ref mainPanel, this.defaultInteraction.ListOfToolTips, "ListOfToolTips", this.defaultInteraction.ListOfToolTips.Value);

            Content = mainPanel;
        }

        private void OnDrillDownReportKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking the key handled keeps Return from being processed further once the value
                // is committed.
                e.Handled = true;
                var drillDownReportTextBox = (StiTextBox)sender;
                this.defaultInteraction.DrillDownReport = drillDownReportTextBox.Text;
                SetNewValue(null);
            }
        }

        private void OnDrillDownPageClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The dialog receives the interaction object itself and sets DrillDownPage on it. This
            // handler only re-reads the result.
            var form = new StiDrilldownPageWindow(this.Shell.designerControl, this.defaultInteraction);
            form.Owner = this.Shell.designerControl.Parameters.GetRootWindow();
            form.ShowDialog();

            // DialogResult is a nullable bool. A cancelled or closed dialog yields false or null,
            // so nothing is refreshed or signalled.
            if (form.DialogResult == true)
            {
                this.tbDrillDownPage.Text = this.defaultInteraction.DrillDownPage != null ? this.defaultInteraction.DrillDownPage.Name : $"[{StiLocalization.Get("Report", "NotAssigned")}]";
                SetNewValue(null);
            }

            // Runs whether or not the dialog was accepted.
            DesignerResetFocus();
        }
        #endregion

        #region Constructor
        public StiSeriesInteractionProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Interaction")
        {
            // Runs at the end of construction, so each control is built once from the values
            // present at that moment and is not rebuilt later.
            Initialize();
        }
        #endregion
    }
}
