/*
 * Combo box listing every hatch style in StiBrushes.HatchStyles, with each entry drawn and
 * measured by StiHatchStyleEditor. Picking an entry stores the matching style in HatchStyle and
 * repaints. The lookup uses the selected index into the same array, so list order must match array
 * order. Items, DropDownStyle, ImageList and ItemHeight are hidden from the property browser and
 * from designer serialization because the constructor sets them itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	internal class StiHatchStyleBox : StiComboBox
	{
        #region HatchStyle
        private HatchStyle hatchStyle;
        #endregion

        #region Properties
        /// <summary>
        /// Hidden serialization keeps the items added in the constructor from being written into a
        /// hosting form's designer code.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new ComboBox.ObjectCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new ComboBoxStyle DropDownStyle
        {
            get
            {
                return base.DropDownStyle;
            }
            set
            {
                base.DropDownStyle = value;
            }
        }


        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ]
        public override System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return base.ImageList;
            }
            set
            {
                base.ImageList = value;
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new int ItemHeight
        {
            get
            {
                return base.ItemHeight;
            }
            set
            {
                base.ItemHeight = value;
            }
        }

        [
        Browsable(false),
        Category("Behavior"),
        ]
        public HatchStyle HatchStyle
        {
            get
            {
                return hatchStyle;
            }
            set
            {
                // Setting only stores the value and repaints; it does not move the list selection.
                this.hatchStyle = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Methodes
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Skips the -1 index WinForms passes when there is no item to draw, and any index past
            // the end.
            if (e.Index > -1 && e.Index < this.Items.Count)
                StiHatchStyleEditor.DrawHatchItem(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (e.Index > -1 && e.Index < this.Items.Count)
                e.ItemWidth = StiHatchStyleEditor.GetItemWidth(Graphics.FromHwnd(this.Handle), this.Font, e.Index);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged (e);
            if (this.SelectedIndex != -1)
            {
                // The selected index is used directly into StiBrushes.HatchStyles, which holds
                // because InitHatchStyles adds the items in that array's order; index 0 yields the
                // first style.
                this.HatchStyle = StiBrushes.HatchStyles[this.SelectedIndex];
                this.Invalidate();
            }
        }

        private void InitHatchStyles ()
        {
            foreach (HatchStyle hs in StiBrushes.HatchStyles)
            {
                this.Items.Add(hs);
            }
        }
        #endregion

        public StiHatchStyleBox()
		{
            // HatchStyle is set first; after the items exist, SelectedItem finds the Horizontal
            // entry among the added values and selects it.
            this.HatchStyle = HatchStyle.Horizontal;
            this.InitHatchStyles();
            this.SelectedItem = this.HatchStyle;
            this.ItemHeight = 18;
            // DropDownList blocks free text, so the selection is always one of the listed styles.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
		}
	}
}
