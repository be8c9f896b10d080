/*
 * A drop-down list combo box whose items are every value of StiBrushes.HatchStyles, each drawn and
 * measured by StiHatchStyleHelper. Choosing an item copies the matching array entry into
 * HatchStyle by index, so the item order must match that array. Inherited list properties are
 * hidden from the property grid and from designer serialization, because the constructor fixes
 * them. Setting HatchStyle in code repaints the control but does not change the selected item.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;


namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    internal class StiHatchStyleBox : StiComboBox
    {
        #region Fields
        /// <summary>
        /// Backing value for HatchStyle. It changes through the setter or through a selection
        /// change.
        /// </summary>
        private HatchStyle hatchStyle;
        #endregion

        #region Properties
        /// <summary>
        /// Items are filled by the constructor, so the designer neither shows nor writes them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ComboBox.ObjectCollection Items => base.Items;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageList ImageList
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false)]
        [Category("Behavior")]
        public HatchStyle HatchStyle
        {
            get
            {
                return this.hatchStyle;
            }
            set
            {
                this.hatchStyle = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Methods
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Skips index -1, which is drawn for the edit area when nothing is selected, and any
            // index past the list.
            if ((e.Index > -1) && (e.Index < Items.Count))
                StiHatchStyleHelper.DrawHatchStyle(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if ((e.Index > -1) && (e.Index < Items.Count))
                e.ItemWidth = StiHatchStyleHelper.GetWidthOfHatchStyle(Graphics.FromHwnd(this.Handle), this.Font, e.Index);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (this.SelectedIndex != -1)
            {
                // The index lookup is valid only while Items holds the HatchStyles array in its
                // original order, as InitHatchStyles adds them.
                this.HatchStyle = StiBrushes.HatchStyles[this.SelectedIndex];
                this.Invalidate();
            }
        }

        private void InitHatchStyles()
        {
            foreach (HatchStyle hatchStyle in StiBrushes.HatchStyles)
            {
                this.Items.Add(hatchStyle);
            }
        }
        #endregion

        public StiHatchStyleBox()
        {
            // The field is set before the list is filled so that SelectedItem can select it. The
            // resulting selection-changed event reassigns the same value.
            this.HatchStyle = HatchStyle.Horizontal;
            this.InitHatchStyles();
            this.SelectedItem = this.HatchStyle;
            // Fixed row height of 18 pixels for the drawn hatch previews.
            this.ItemHeight = 18;
            // DropDownList allows no typed text, so only listed hatch styles can be chosen.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
