/*
 * Templated control whose only addition is a Content dependency property of type object,
 * defaulting to null; unlike PropertyGridExpander it has no header, expansion state or events.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridExpanderEx : Control
    {
        #region Properties
        public object Content
        {
            get
            {
                return (object)GetValue(ContentProperty);
            }
            set
            {
                SetValue(ContentProperty, value);
            }
        }
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(PropertyGridExpanderEx), null);
        #endregion
    }
}
