/*
 * A standard Expander that loads its theme on construction and reports its V3 identifier.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiExpander2 : Expander, IStiWpfV3Control
    {
        public StiExpander2()
            : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiExpander2;
        }

        /// <summary>
        /// A plain CLR property rather than a dependency property, so it cannot be bound or styled.
        /// </summary>
        public object? TagVariable { get; set; }
    }
}
