/*
 * Edits font-icon properties in a property grid: it paints the current icon as a preview scaled to
 * fit the cell and, on edit, opens a drop-down with a search box and an icon picker. EditValue
 * stores the editor service and incoming value in fields, builds the panel and blocks in
 * DropDownControl until the picker's ValueChanged handler closes the drop-down. The picker's
 * SelectedIcon is then returned. Each change to the search text rebuilds the picker with a
 * lowercase filter, replacing the control that EditValue reads afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design
{
    public class StiFontIconEditor : UITypeEditor
    {
        #region Fields
        private IWindowsFormsEditorService edSvc = null;
        private Panel panelIconItems;
        private StiSearchBox textBoxIconSearch;
        private StiFontIconSelectionControl fontIconSelectionControl;
        object iconValue = null;
        #endregion

        #region Methods
        public override void PaintValue(PaintValueEventArgs e)
        {
            // The icon text comes from the edited instance when it is a known series or image, so
            // the value itself may go unused.
            if (e.Value == null) return;

            var icon = GetIcon(e.Context.Instance, e.Value);
            if (string.IsNullOrEmpty(icon)) return;

            var fontFamily = StiFontIconsHelper.GetFontFamilyIcons();

            // Grows the font one point at a time while both rounded dimensions stay at least one
            // pixel inside the bounds. The loop stops at the first size that no longer fits, so
            // fontSize - 1 is the last size that fitted.
            float fontSize = 1;
            var sizeIcon = GetIconSize(e.Graphics, icon, fontSize, fontFamily);
            while(Math.Round(sizeIcon.Width) < e.Bounds.Width - 1 && Math.Round(sizeIcon.Height) < e.Bounds.Height - 1)
            {
                fontSize++;
                sizeIcon = GetIconSize(e.Graphics, icon, fontSize, fontFamily);
            }

            var fontIcon = new Font(fontFamily, fontSize - 1);
            sizeIcon = e.Graphics.MeasureString(icon, fontIcon);

            using (var brush = new SolidBrush(StiUX.Foreground))
            {
                // Centers the glyph by offsetting half the spare width and height, with one extra
                // pixel downward.
                e.Graphics.DrawString(
                    icon,
                    fontIcon,
                    brush,
                    new Rectangle(
                        e.Bounds.X + (int)Math.Round((e.Bounds.Width - sizeIcon.Width) / 2),
                        e.Bounds.Y + 1 + (int)Math.Round((e.Bounds.Height - sizeIcon.Height) / 2),
                        e.Bounds.Width,
                        e.Bounds.Height));
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // The preview is requested only while the property currently holds a non-null value.
            return context.PropertyDescriptor.GetValue(context.Instance) != null;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a context instance the base edit style is used, so no drop-down is offered.
            return context != null && context.Instance != null ? UITypeEditorEditStyle.DropDown : base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null return here, rather than the original value, is what the grid receives when
            // editing is impossible.
            if (context == null || context.Instance == null || provider == null) return null;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            this.iconValue = value;

            var panel = GetIconPanel();
            edSvc.DropDownControl(panel);

            // Reads the picker created by the most recent BuildIconPanel call, since each search
            // replaces it.
            return fontIconSelectionControl.SelectedIcon;
        }

        private void TextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            BuildIconPanel((sender as Control).Text.ToLowerInvariant());
        }

        private void FontIconSelectionControl_ValueChanged(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }

        /// <summary>
        /// The instance type is checked before the value; nullable icons fall back to their default
        /// value.
        /// </summary>
        private string GetIcon(object instance, object value)
        {
            if (instance is StiPictorialSeries pictorialSeries) return StiFontIconsHelper.GetContent(pictorialSeries.Icon);

            if (instance is IStiFontIconsSeries fontIconsSeries) return StiFontIconsHelper.GetContent(fontIconsSeries.Icon.GetValueOrDefault());

            if (instance is StiImage image) return StiFontIconsHelper.GetContent(image.Icon.GetValueOrDefault());

            if (value is StiFontIcons)
            {
                var icon = (StiFontIcons)value;
                return StiFontIconsHelper.GetContent(icon);
            }

            return string.Empty;
        }
        #endregion

        #region Ui
        private Panel GetIconPanel()
        {
            // The helper hands back the item panel and search box through these fields, which
            // BuildIconPanel and the focus timer rely on.
            var panel = StiIconControlHelper.CreateIconPanel(out this.panelIconItems, out this.textBoxIconSearch, TextBoxSearch_TextChanged);
            BuildIconPanel();

            // A one-shot timer moves focus to the search box one second after the drop-down opens,
            // then stops itself.
            var timer = new Timer { Interval = 1000 };
            timer.Tick += (s1, e1) =>
            {
                timer.Stop();
                textBoxIconSearch.Focus();
            };
            timer.Start();

            return panel;
        }

        private void BuildIconPanel(string filterName = null)
        {
            // Clears the previous picker so only one instance sits in the panel after a rebuild.
            this.panelIconItems.Controls.Clear();

            // The picker is preselected with the value passed to EditValue and filtered by the
            // current search text, or unfiltered when none is given.
            fontIconSelectionControl = new StiFontIconSelectionControl((StiFontIcons?)iconValue, StiUX.Foreground, false, true)
            {
                Location = new Point(StiScaleUI.I2, StiScaleUI.I2),
                Width = this.panelIconItems.Width,
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                TextFilter = filterName
            };
            // Choosing an icon closes the drop-down, which lets EditValue return.
            fontIconSelectionControl.ValueChanged += new EventHandler(this.FontIconSelectionControl_ValueChanged);

            this.panelIconItems.Controls.Add(fontIconSelectionControl);
        }

        private SizeF GetIconSize(Graphics g, string icon, float fontSize, FontFamily fontFamilyIcons)
        {
            var font = new Font(fontFamilyIcons, fontSize);
            return g.MeasureString(icon, font);
        }
        #endregion
    }
}
