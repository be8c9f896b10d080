/*
 * A vertical scroll bar, hidden from the designer toolbox, that adds line, page and jump scrolling
 * methods. Each method clamps its target at the edge it moves toward, where the bottom edge is
 * Maximum - LargeChange, and sets Value through SetValue.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiVScrollBar : VScrollBar
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsStart => Value == 0;

        /// <summary>
        /// With Maximum 100 and LargeChange 10, this is true only at Value 90.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEnd => Value == Maximum - LargeChange;
        #endregion

        #region Methods
        /// <summary>
        /// Turns negative targets into 0, so DoBottom lands at 0 when LargeChange exceeds Maximum.
        /// </summary>
        private void SetValue(int value)
        {
            if (value < 0)
                Value = 0;
            else
                Value = value;
        }

        public void DoUp()
        {
            if (Value - SmallChange < 0)
                SetValue(0);
            else
                SetValue(Value - SmallChange);
        }

        public void DoDown()
        {
            // Line steps may reach Maximum - LargeChange.
            if (Value + SmallChange > Maximum - LargeChange)
                SetValue(Maximum - LargeChange);
            else
                SetValue(Value + SmallChange);
        }

        public void DoPageUp()
        {
            if (Value - LargeChange < 0)
                SetValue(0);
            else
                SetValue(Value - LargeChange);
        }

        public void DoPageDown()
        {
            // With Maximum 100 and LargeChange 10, Value 75 moves to 85, while Value 80 hits 90 >=
            // 90 and stops at 90.
            if (Value + LargeChange >= Maximum - LargeChange)
                SetValue(Maximum - LargeChange);
            else
                SetValue(Value + LargeChange);
        }

        public void DoTop()
        {
            SetValue(0);
            Invalidate();
        }

        public void DoBottom()
        {
            SetValue(Maximum - LargeChange);
        }
        #endregion
    }
}
