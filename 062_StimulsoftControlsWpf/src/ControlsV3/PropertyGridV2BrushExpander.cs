/*
 * An expander variant for property grids that reports its own identifier from the V3 control set
 * and carries a brush as a dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2BrushExpander : PropertyGridV2Expander
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridV2BrushExpander;
        }

        /// <summary>
        /// Registered with no metadata, so the default is null and no change callback runs. Being a
        /// dependency property, it can be the target of bindings and styles.
        /// </summary>
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(System.Windows.Media.Brush), typeof(PropertyGridV2BrushExpander));
        public System.Windows.Media.Brush Brush
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetValue(BrushProperty);
            }
            set
            {
                this.SetValue(PropertyGridV2BrushExpander.BrushProperty, value);
            }
        }
    }
}
