/*
 * Builds the property-grid editor for a chart axis area. Initialize reads the first object in Objs
 * as IStiAxisArea, fills a new StackPanel and makes it the Content. AllowApplyStyleChanged is
 * handed to the AllowApplyStyle checkbox and only reruns Initialize, so the whole panel is rebuilt
 * from the object's current values.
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
    public sealed class StiClusteredColumnAreaProperty : StiProperty
    {
		#region Methods
        private void Initialize()
        {
            var obj = (IStiAxisArea)Objs[0];

            var panel = new StackPanel();

            AddCheckBox(ref panel, obj, "AllowApplyStyle", obj.AllowApplyStyle, AllowApplyStyleChanged);

            // The Brush and BorderColor editors are added only while AllowApplyStyle is false, so
            // each rebuild after a toggle adds or drops them.
            if (!obj.AllowApplyStyle)
            {
                AddBrushControl(ref panel, obj, "Brush", obj.Brush, null);
                AddColorButton(ref panel, obj, "BorderColor", obj.BorderColor.ToWpfColor(), null);
            }
            AddCheckBox(ref panel, obj, "ColorEach", obj.ColorEach, null);
            AddCheckBox(ref panel, obj, "ReverseHor", obj.ReverseHor, null);
            AddCheckBox(ref panel, obj, "ReverseVert", obj.ReverseVert, null);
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

        public StiClusteredColumnAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Area", false, true, false)
        {
            this.Initialize();
        }
    }
}
