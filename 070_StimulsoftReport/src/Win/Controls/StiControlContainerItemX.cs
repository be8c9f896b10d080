using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Controls
{
    /// <summary>
    /// Toolbar item hosting a control; its theme and accent colour are passed down to every themed
    /// control inside it.
    /// </summary>
    [ToolboxItem(false)]
    public class StiControlContainerItemX : ControlContainerItem, IStiVisualThemeControl, IStiControlTheme
    {
        #region IStiControlTheme
        private StiControlTheme? controlTheme;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // Passes the value on only when it changes, to avoid walking the whole control
                // tree again.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    ApplyThemeAndAccentColor();
                }
            }
        }
        #endregion

        #region Properties
        public override Control Control
        {
            get
            {
                return base.Control;
            }
            set
            {
                if (base.Control != value)
                {
                    // A newly hosted control gets the current theme and accent colour at once.
                    base.Control = value;
                    ApplyThemeAndAccentColor();
                }
            }
        }
        #endregion

        #region IStiVisualThemeControl
        public void RefreshThemeColors()
        {
        }
        #endregion

        #region IStiControlTheme
        private Color? controlAccentColor;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return this.controlAccentColor;
            }
            set
            {
                if (this.controlAccentColor != value)
                {
                    this.controlAccentColor = value;
                    ApplyThemeAndAccentColor();
                }
            }
        }
        #endregion

        #region Methods.Overrides
        /// <summary>
        /// Background follows this item's ControlTheme; null is passed through when no theme is
        /// set.
        /// </summary>
        protected override Color GetItemBackground()
        {
            return StiUX.GetItemBackground(this.ControlTheme);
        }
        #endregion

        #region Methods
        private void ApplyThemeAndAccentColor()
        {
            if (this.Control != null)
            {
                // Reaches nested controls at any depth, not just direct children. Null values are
                // copied as they are.
                FindControlsAll(this.Control).Concat(new[] { this.Control })
                    .Where(c => c is IStiControlTheme)
                    .Cast<IStiControlTheme>()
                    .ToList().ForEach(c =>
                    {
                        c.ControlTheme = this.ControlTheme;
                        c.ControlAccentColor = this.ControlAccentColor;
                    });
            }
        }

        private IEnumerable<Control> FindControlsAll(Control control)
        {
            var controls = control.Controls.Cast<Control>();

            // Children of each control come before the control itself; all controls are returned,
            // not one type.
            return controls.SelectMany(ctrl => FindControlsAll(ctrl))
                .Concat(controls);
        }
        #endregion
    }
}
