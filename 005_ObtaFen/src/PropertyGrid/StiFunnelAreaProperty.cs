/*
 * Builds the property-grid editor for a funnel chart area. Initialize casts the first object in
 * Objs to StiFunnelArea, fills a new StackPanel and sets it as Content. AllowApplyStyleChanged is
 * passed to the AllowApplyStyle checkbox and reruns Initialize to rebuild the panel.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiFunnelAreaProperty : StiProperty
    {
		#region Methods
        private void Initialize()
        {
            var obj = (StiFunnelArea)Objs[0];

            var panel = new StackPanel();

            AddCheckBox(ref panel, obj, "AllowApplyStyle", obj.AllowApplyStyle, AllowApplyStyleChanged);

            // When AllowApplyStyle is true the panel holds just the two checkboxes. When it is
            // false, the Brush and BorderColor editors sit between them.
            if (!obj.AllowApplyStyle)
            {
                AddBrushControl(ref panel, obj, "Brush", obj.Brush, null);
                AddColorButton(ref panel, obj, "BorderColor", obj.BorderColor.ToWpfColor(), null);
            }
            AddCheckBox(ref panel, obj, "ShowShadow", obj.ShowShadow, null);

            Content = panel;
        }

        private void AllowApplyStyleChanged()
        {
            Initialize();
        }
		#endregion

		#region Properties
		#endregion

        public StiFunnelAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Area", false, true, false)
        {
            this.Initialize();
        }
    }
}
