/*
 * Numeric spinner that forwards ValueChanged subscriptions to the inner input, can pin its height
 * to a default box height, and sets wide Minimum and Maximum bounds in its constructor; its
 * ISupportInitialize methods do nothing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiNumericUpDown : StiNumericUpDownBase, ISupportInitialize
    {
        #region Events
        [Category("Stimulsoft")]
        public event EventHandler ValueChanged
        {
            add => this.Input.ValueChanged += value;
            remove => this.Input.ValueChanged -= value;
        }
        #endregion

        #region DPI
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (this.FixedHeight)
            {
                // GetDefaultBoxHeight is virtual, so a derived spinner can pin a different height.
                height = this.GetDefaultBoxHeight();
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected virtual int GetDefaultBoxHeight()
        {
            return StiUX.DefaultBoxHeight;
        }
        #endregion

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        #region Properties
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool FixedHeight { get; set; } = true;
        #endregion

        #region Ctor
        public StiNumericUpDown()
        {
            // Both bounds are built from raw decimal bit arrays (low, middle, high, flags); the
            // two arrays share their value bits and differ only in the flags element.
            this.Minimum = new decimal(new[]
            {
                -1,
                -1,
                -1,
                -2147483648,
            });
            this.Maximum = new decimal(new[]
            {
                -1,
                -1,
                -1,
                0,
            });
        }
        #endregion
    }
}
