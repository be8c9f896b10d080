/*
 * Adds Value, range and ValueChanged access to the numeric spin editor by forwarding them to the
 * inner NumericUpDown. By default the control is held at a fixed height.
 */
using Stimulsoft.Base;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(StiNumericUpDownUX), "Toolbox.StiNumericUpDown.bmp")]
    public class StiNumericUpDownUX : StiNumericUpDownBaseUX, ISupportInitialize
    {
        #region Events Override
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // While FixedHeight is true, every bounds change ends with height StiScaleUI.I(21),
            // whatever height was requested.
            if (FixedHeight) height = StiScaleUI.I(21);
            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion

        #region Properties
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Value
        {
            get 
            {
                return NumericBox.Value;
            }
            set 
            {
                // NumericUpDown rejects a value outside Minimum..Maximum with
                // ArgumentOutOfRangeException.
                NumericBox.Value = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Maximum
        {
            get 
            {
                return NumericBox.Maximum;
            }
            set 
            {
                NumericBox.Maximum = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Minimum
        {
            get 
            {
                return NumericBox.Minimum;
            }
            set 
            {
                NumericBox.Minimum = value;
            }
        }

        /// <summary>
        /// Hides the inherited event and subscribes handlers directly to the inner box, so handlers
        /// see the inner box as sender.
        /// </summary>
        public new event System.EventHandler ValueChanged
        {
            add 
            {
                NumericBox.ValueChanged += value;
            }
            remove 
            {
                NumericBox.ValueChanged -= value;
            }
        }
        #endregion

        #region ISupportInitalize Implementation
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {

        }
        #endregion

        #region Constructor
        public StiNumericUpDownUX()
        {
            // The arrays are decimal bit patterns: low, middle and high words, then flags. All
            // magnitude bits set with the flags' sign bit gives decimal.MinValue, and with clear
            // flags gives decimal.MaxValue, so every decimal is in range. Minimum is lowered
            // before Maximum is raised.
            this.Minimum = new decimal(new int[] { -1, -1, -1, -2147483648 });
            this.Maximum = new decimal(new int[] { -1, -1, -1, 0 });
        }
        #endregion
    }
}
