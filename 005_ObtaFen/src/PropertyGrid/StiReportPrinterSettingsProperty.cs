/*
 * Shows a report's PrinterSettings as a collapsible group in the property grid, with editors for
 * Collate, Copies, Duplex, PrinterName and ShowDialog. Initialize only creates the empty expander.
 * The editors are built the first time it is opened, and IsBuild stops later expand and collapse
 * cycles from building them again. Values come from the first selected object only.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing.Printing;

namespace ObtaFen.PropertyGrid
{
    #region StiReportPrinterSettingsProperty
    [DesignTimeVisible(false)]
    public sealed class StiReportPrinterSettingsProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Holds the settings instance read on the first expand. Every editor row is given this
        /// same object.
        /// </summary>
        private StiPrinterSettings defaultValue = null;
        #endregion

        #region Methods
        private void Initialize()
        {
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            var expander = new PropertyGridV2Expander()
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(PropertyName)
            };
            expander.ExpandedChanged += OnExpandedChanged;
            this.Content = expander;
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;

            // Collapsing, or reopening after the first build, does nothing.
            if (!expander.IsExpanded || expander.IsBuild) return;

            expander.IsBuild = true;
            var pInfo = Objs[0].GetType().GetProperty(PropertyName);

            // Reflection reads only Objs[0], so when several objects are selected, the others'
            // settings are not shown.
            defaultValue = (StiPrinterSettings)pInfo.GetValue(Objs[0], null);
            var panel = new StackPanel();

            AddCheckBox(ref panel, defaultValue, "Collate", defaultValue.Collate);
            AddTextBoxInt(ref panel, defaultValue, "Copies", defaultValue.Copies);
            // The Duplex choices come from the System.Drawing.Printing Duplex enum.
            AddComboBoxEnum(ref panel, defaultValue, "Duplex", typeof(Duplex), defaultValue.Duplex);
            AddTextBoxString(ref panel, defaultValue, "PrinterName", defaultValue.PrinterName);
            AddCheckBox(ref panel, defaultValue, "ShowDialog", defaultValue.ShowDialog);

            expander.Content = panel;
        }
        #endregion

        public StiReportPrinterSettingsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "PrinterSettings")
        {
            Initialize();
        }
    }
    #endregion    
}
