/*
 * Edits the "Options3D" pie settings of the first selected object inside a collapsible section,
 * and builds it in two lazy stages. The constructor only subscribes to Loaded. The first Loaded
 * event creates an empty expander. The first time that expander opens, OnExpandedChanged reads the
 * options object by reflection and adds rows for distance, height, lighting and opacity. The
 * expander's IsBuild flag is the state that keeps this second stage to one run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartOptions3DProperty : StiProperty
    {
        /// <summary>
        /// The StiPie3dOptions instance read from the selected object. It is filled only when the
        /// expander first opens, and every editor row binds to it.
        /// </summary>
        private StiPie3dOptions defaultValue = null;

        private void Initialize()
        {
            // Stretch lets the expander span the full width of the grid cell.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(this.PropertyName),
            };
            // No child editors are created here; they are built in OnExpandedChanged the first
            // time the section opens.
            expander.ExpandedChanged += this.OnExpandedChanged;
            this.Content = expander;
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Ignores collapse events and any expansion after the first, so the rows are built
            // once per expander.
            if (!expander.IsExpanded || expander.IsBuild)
                return;
            expander.IsBuild = true;

            // Reads the property named by PropertyName ("Options3D", from the base constructor)
            // through reflection. A null Objs[0], a missing property or a value of another type
            // yields null.
            var propInfo = Objs[0]?.GetType().GetProperty(this.PropertyName);
            this.defaultValue = propInfo?.GetValue(Objs[0]) as StiPie3dOptions;

            var panel = new StackPanel();

            // Each helper adds one row bound to the named member of defaultValue and seeded with
            // its current value. Because of this, defaultValue must hold a StiPie3dOptions by this
            // point.
            AddTextBoxFloat(ref panel, this.defaultValue, "Distance", this.defaultValue.Distance);
            AddTextBoxFloat(ref panel, this.defaultValue, "Height", this.defaultValue.Height);
            AddComboBoxEnum(ref panel, this.defaultValue, "Lighting", typeof(StiPie3dLightingStyle), this.defaultValue.Lighting);
            AddTextBoxFloat(ref panel, this.defaultValue, "Opacity", this.defaultValue.Opacity);

            expander.Content = panel;
        }

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before building keeps Initialize to a single run even if Loaded is
            // raised again.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion

        public StiChartOptions3DProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Options3D")
        {
            // Building is deferred to the Loaded event rather than done in the constructor.
            this.Loaded += this.This_Loaded;
        }
    }
}
