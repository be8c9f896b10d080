/*
 * Edits a chart interlacing setting, read from the first selected object, through a stack of
 * controls. The stack holds an AllowApplyStyle check box, an InterlacedBrush brush control shown
 * only while AllowApplyStyle is off, and a Visible check box.
 */
namespace ObtaFen.PropertyGrid
{
    using Stimulsoft.Base;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.PropertyGrid;

    [DesignTimeVisible(false)]
    public sealed class StiInterlacingProperty : StiProperty
    {
        private void Initialize()
        {
            var obj = (StiInterlacing)this.Objs[0];
            var panel = new StackPanel();
            this.AddCheckBox(ref panel, obj, "AllowApplyStyle", obj.AllowApplyStyle, this.AllowApplyStyleChanged);

            if (!obj.AllowApplyStyle)
            {
                this.AddBrushControl(ref panel, obj, "InterlacedBrush", obj.InterlacedBrush);
            }

            this.AddCheckBox(ref panel, obj, "Visible", obj.Visible);

            this.Content = panel;
        }

        /// <summary>
        /// Rebuilds the whole panel so that the brush control appears or disappears to match the
        /// new AllowApplyStyle value.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }

        /// <summary>
        /// Passes an empty property name, because the sub-controls name their own properties. The
        /// panel is built on Loaded.
        /// </summary>
        public StiInterlacingProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            this.Loaded += this.This_Loaded;
        }
    }
}
