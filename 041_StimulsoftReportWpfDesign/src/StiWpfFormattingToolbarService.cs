/*
 * Builds and runs a WPF report designer's formatting toolbar: font name and size, bold, italic and
 * underline toggles, horizontal and vertical content alignment, a text rotation menu, a text
 * colour picker and a conditions button. Init creates only the controls whose Show option is on
 * and wires each one to a handler that passes the change to StiActions together with the designer.
 * It then docks and localizes the toolbar and subscribes Refresh to the designer's RefreshDesigner
 * event. Refresh reads the current page's alignment, brush and font back into the controls while
 * the locked flag is set, so the font, size and colour handlers do not send those values back as
 * edits. Public Invoke methods and GetService let other code run the same actions without a click.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DropDownArrow = Stimulsoft.Report.Wpf.ControlsV2.DropDownArrow;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Every control field may be null, because Init creates a control only when its Show option is
    /// true and creates none at all when the designer has no toolbars. That is why each method
    /// checks its fields for null before using them.
    /// </summary>
    public class StiWpfFormattingToolbarService : StiWpfToolbarService
    {
        #region Fields
        /// <summary>
        /// Font family picker. Refresh sets it from the current font's family name, and a user
        /// selection becomes a call to InvokeFontName.
        /// </summary>
        private FontBox cbFont;
        /// <summary>
        /// Editable font size box. Both a list pick and typed text followed by Enter are parsed as
        /// a float and applied through InvokeFontSize.
        /// </summary>
        private StiComboBox cbFontSize;
        /// <summary>
        /// Colour picker for the text brush. It is enabled only when the current page reports a
        /// StiBrush.
        /// </summary>
        private StiColorButtonWithIcon tbTextBrush;
        private StiToggleButton4 tbBold;
        private StiToggleButton4 tbItalic;
        private StiToggleButton4 tbUnderline;
        private StiToggleButton4 tbContentAlignLeft;
        private StiToggleButton4 tbContentAlignCenter;
        private StiToggleButton4 tbContentAlignRight;
        private StiToggleButton4 tbContentAlignWidth;
        private StiToggleButton4 tbContentAlignTop;
        private StiToggleButton4 tbContentAlignMiddle;
        private StiToggleButton4 tbContentAlignBottom;
        /// <summary>
        /// Opens conditions editing for the selection. Refresh disables it when the report itself
        /// is selected, when no report is loaded, or when the selected component may not be
        /// changed.
        /// </summary>
        private StiButton3 tbConditions;
        /// <summary>
        /// Menu host added to the toolbar. Its only item is cmRotate, whose submenu holds the five
        /// angle entries.
        /// </summary>
        private StiMenu tbRotateText;
        /// <summary>
        /// Drop-down item that shows the rotate image and arrow. Opening its submenu recomputes
        /// which angle entry is checked and whether the 45 degree entry is visible.
        /// </summary>
        private StiMenuItem cmRotate;
        private StiMenuItem cmRotateAngle0;
        /// <summary>
        /// The 45 degree entry is collapsed whenever the selection contains a component with an
        /// enumerated angle, and it is shown again when a text-options component is seen.
        /// </summary>
        private StiMenuItem cmRotateAngle45;
        private StiMenuItem cmRotateAngle90;
        private StiMenuItem cmRotateAngle180;
        private StiMenuItem cmRotateAngle270;
        /// <summary>
        /// True only while Refresh is pushing model values into the controls. The value-change
        /// handlers check it so that programmatic updates are not applied back to the report.
        /// </summary>
        private bool locked;
        #endregion

        #region Properties
        /// <summary>
        /// Toolbar title taken from localization, so it follows the current UI culture.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("Toolbars", "ToolbarFormatting");

        public override int Position => 4;

        public override int DefaultDockLine => 1;

        /// <summary>
        /// Like every Show property below, this reads and writes the shared option
        /// StiOptions.Designer.Toolbars.FormattingToolbar, so all instances share one value. It is
        /// read only in Init, which means a change takes effect only for toolbars built after it.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFont
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowFont;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowFont = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFontSize
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowFontSize;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowFontSize = value;
            }
        }

        /// <summary>
        /// Controls whether the text colour picker is built. When it is false, RefreshTextBrush
        /// finds a null tbTextBrush and does nothing.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowTextBrush
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowTextBrush;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowTextBrush = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBold
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowBold;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowBold = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowItalic
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowItalic;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowItalic = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowUnderline
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowUnderline;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowUnderline = value;
            }
        }

        /// <summary>
        /// Each alignment option controls a single button. Hiding one leaves the others and their
        /// separators in place.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignLeft
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignLeft;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignLeft = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignCenter
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignCenter;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignCenter = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignRight
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignRight;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignRight = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignWidth
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignWidth;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignWidth = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignTop
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignTop;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignTop = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignMiddle
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignMiddle;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignMiddle = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignBottom
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignBottom;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowAlignBottom = value;
            }
        }

        /// <summary>
        /// Controls the whole rotate menu, including cmRotate and all five angle entries. When it
        /// is false, those fields stay null and Localize skips their headers.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowRotateText
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowRotateText;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowRotateText = value;
            }
        }

        /// <summary>
        /// Controls whether the conditions button is built. When it is false, Refresh skips the
        /// enable check for it.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowConditions
        {
            get
            {
                return StiOptions.Designer.Toolbars.FormattingToolbar.ShowConditions;
            }
            set
            {
                StiOptions.Designer.Toolbars.FormattingToolbar.ShowConditions = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handler for the designer's RefreshDesigner event. It syncs every control with the
        /// current selection and report. The order is alignment, then brush, then font, followed by
        /// the enable state of rotation and conditions.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            // When the designer has no toolbars, Init returned before creating ToolBar, so nothing
            // here can be touched.
            if (!this.Designer.IsToolBarsPresent)
                return;

            // A hidden toolbar is not refreshed. Its controls keep their last state until a
            // RefreshDesigner event arrives while it is visible.
            if (this.ToolBar.Visibility == Visibility.Visible)
            {
                // Setting SelectedFont, Text and SelectedColor below raises change events. The
                // handlers see locked and skip calling StiActions.
                this.locked = true;

                RefreshContentAlignment();
                RefreshTextBrush();
                RefreshFont();

                // Rotation is enabled as soon as any selected component with text options or an
                // enumerated angle may be changed. For example, selecting one restricted text and
                // one unrestricted text enables it, because the loop stops at the unrestricted
                // one.
                bool isEnabledRotate = false;
                foreach (StiComponent comp in this.Designer.SelectedComponentsOnPage)
                {
                    if (comp is IStiTextOptions || comp is IStiEnumAngle)
                    {
                        if (StiRestrictionsHelper.IsAllowChange(comp))
                        {
                            isEnabledRotate = true;
                            break;
                        }
                    }
                }
                // Compared first so that IsEnabled is written only when it actually changes.
                if (this.tbRotateText != null && this.tbRotateText.IsEnabled != isEnabledRotate)
                    this.tbRotateText.IsEnabled = isEnabledRotate;

                #region Conditions
                if (this.tbConditions != null)
                {
                    // A selected object that is not a component counts as changeable. For
                    // components, the answer comes from StiRestrictionsHelper.
                    var isChangeAllow = this.Designer.SelectedObject is StiComponent
                        ? StiRestrictionsHelper.IsAllowChange((StiComponent)this.Designer.SelectedObject)
                        : true;

                    // Selecting the report object itself, or having no report, disables conditions
                    // regardless of restrictions.
                    this.tbConditions.IsEnabled = !(this.Designer.SelectedObject is StiReport) && this.Report != null && isChangeAllow;
                }
                #endregion

                this.locked = false;
            }
        }

        /// <summary>
        /// Enables and checks the alignment buttons from the current page's values. A null value
        /// means there is nothing to show, so the related buttons are disabled instead of left
        /// checked.
        /// </summary>
        private void RefreshContentAlignment()
        {
            #region VertAlign
            // With no report, valign is null, so the top, middle and bottom buttons are disabled.
            var valign = this.Report != null ? this.Report.GetCurrentPage().GetVertAlignment() : null;
            // Buttons are disabled only if currently enabled, which avoids redundant property
            // writes. The same pattern is used for every enable toggle below.
            if (valign == null)
            {
                if (this.tbContentAlignTop != null && this.tbContentAlignTop.IsEnabled)
                    this.tbContentAlignTop.IsEnabled = false;
                if (this.tbContentAlignMiddle != null && this.tbContentAlignMiddle.IsEnabled)
                    this.tbContentAlignMiddle.IsEnabled = false;
                if (this.tbContentAlignBottom != null && this.tbContentAlignBottom.IsEnabled)
                    this.tbContentAlignBottom.IsEnabled = false;
            }
            else
            {
                if (this.tbContentAlignTop != null && !this.tbContentAlignTop.IsEnabled)
                    this.tbContentAlignTop.IsEnabled = true;
                if (this.tbContentAlignMiddle != null && !this.tbContentAlignMiddle.IsEnabled)
                    this.tbContentAlignMiddle.IsEnabled = true;
                if (this.tbContentAlignBottom != null && !this.tbContentAlignBottom.IsEnabled)
                    this.tbContentAlignBottom.IsEnabled = true;

                // The cast happens only after the null check. Exactly one of the three buttons is
                // checked, matching Top, Center or Bottom.
                var align = (StiVertAlignment)valign;
                if (this.tbContentAlignTop != null)
                    this.tbContentAlignTop.IsChecked = align == StiVertAlignment.Top;
                if (this.tbContentAlignMiddle != null)
                    this.tbContentAlignMiddle.IsChecked = align == StiVertAlignment.Center;
                if (this.tbContentAlignBottom != null)
                    this.tbContentAlignBottom.IsChecked = align == StiVertAlignment.Bottom;
            }
            #endregion

            #region TextHorAlign
            // Text horizontal alignment takes precedence. Only when it is null is the plain
            // horizontal alignment read, and in that case the Width button stays disabled because
            // only Left, Center and Right are mapped.
            var thalign = this.Report != null ? this.Report.GetCurrentPage().GetTextHorAlignment() : null;
            if (thalign == null)
            {
                if (this.tbContentAlignWidth != null && this.tbContentAlignWidth.IsEnabled)
                    this.tbContentAlignWidth.IsEnabled = false;

                #region HorAlign
                // Fallback for components that have a horizontal alignment but no text horizontal
                // alignment. Left, Center and Right are enabled and checked from StiHorAlignment.
                var halign = this.Report != null ? this.Report.GetCurrentPage().GetHorAlignment() : null;
                if (halign == null)
                {
                    if (this.tbContentAlignLeft != null && this.tbContentAlignLeft.IsEnabled)
                        this.tbContentAlignLeft.IsEnabled = false;
                    if (this.tbContentAlignCenter != null && this.tbContentAlignCenter.IsEnabled)
                        this.tbContentAlignCenter.IsEnabled = false;
                    if (this.tbContentAlignRight != null && this.tbContentAlignRight.IsEnabled)
                        this.tbContentAlignRight.IsEnabled = false;
                }
                else
                {
                    if (this.tbContentAlignLeft != null && !this.tbContentAlignLeft.IsEnabled)
                        this.tbContentAlignLeft.IsEnabled = true;
                    if (this.tbContentAlignCenter != null && !this.tbContentAlignCenter.IsEnabled)
                        this.tbContentAlignCenter.IsEnabled = true;
                    if (this.tbContentAlignRight != null && !this.tbContentAlignRight.IsEnabled)
                        this.tbContentAlignRight.IsEnabled = true;

                    var align = (StiHorAlignment)halign;
                    if (this.tbContentAlignLeft != null)
                        this.tbContentAlignLeft.IsChecked = align == StiHorAlignment.Left;
                    if (this.tbContentAlignCenter != null)
                        this.tbContentAlignCenter.IsChecked = align == StiHorAlignment.Center;
                    if (this.tbContentAlignRight != null)
                        this.tbContentAlignRight.IsChecked = align == StiHorAlignment.Right;
                }
                #endregion
            }
            else
            {
                // Text alignment is available, so all four buttons are enabled, including Width.
                if (this.tbContentAlignLeft != null && !this.tbContentAlignLeft.IsEnabled)
                    this.tbContentAlignLeft.IsEnabled = true;
                if (this.tbContentAlignCenter != null && !this.tbContentAlignCenter.IsEnabled)
                    this.tbContentAlignCenter.IsEnabled = true;
                if (this.tbContentAlignRight != null && !this.tbContentAlignRight.IsEnabled)
                    this.tbContentAlignRight.IsEnabled = true;
                if (this.tbContentAlignWidth != null && !this.tbContentAlignWidth.IsEnabled)
                    this.tbContentAlignWidth.IsEnabled = true;

                // Example: a value of StiTextHorAlignment.Width checks only tbContentAlignWidth
                // and clears Left, Center and Right.
                var align = (StiTextHorAlignment)thalign;
                if (this.tbContentAlignLeft != null)
                    this.tbContentAlignLeft.IsChecked = align == StiTextHorAlignment.Left;
                if (this.tbContentAlignCenter != null)
                    this.tbContentAlignCenter.IsChecked = align == StiTextHorAlignment.Center;
                if (this.tbContentAlignRight != null)
                    this.tbContentAlignRight.IsChecked = align == StiTextHorAlignment.Right;
                if (this.tbContentAlignWidth != null)
                    this.tbContentAlignWidth.IsChecked = align == StiTextHorAlignment.Width;
            }
            #endregion
        }

        /// <summary>
        /// Shows the current text colour. Anything the page returns that is not a StiBrush,
        /// including null, disables the picker.
        /// </summary>
        private void RefreshTextBrush()
        {
            var brush = this.Report != null ? this.Report.GetCurrentPage().GetTextBrush() as StiBrush : null;
            if (brush != null)
            {
                if (this.tbTextBrush != null)
                    this.tbTextBrush.SelectedColor = StiColorHelper.ColorToWpfColor(StiBrush.ToColor(brush));

                if (this.tbTextBrush != null && !this.tbTextBrush.IsEnabled)
                    this.tbTextBrush.IsEnabled = true;
            }
            else
            {
                if (this.tbTextBrush != null && this.tbTextBrush.IsEnabled)
                    this.tbTextBrush.IsEnabled = false;
            }
        }

        /// <summary>
        /// Syncs the font controls from the current page's font. A null font, or no report,
        /// disables all five font controls together.
        /// </summary>
        private void RefreshFont()
        {
            // The value is cast with as, so a result that is not a System.Drawing.Font is treated
            // the same as null.
            System.Drawing.Font font = this.Report != null ? this.Report.GetCurrentPage().GetFont() as System.Drawing.Font : null;
            if (font != null)
            {
                #region Enables
                if (this.cbFont != null && !this.cbFont.IsEnabled)
                    this.cbFont.IsEnabled = true;
                if (this.cbFontSize != null && !this.cbFontSize.IsEnabled)
                    this.cbFontSize.IsEnabled = true;
                if (this.tbBold != null && !this.tbBold.IsEnabled)
                    this.tbBold.IsEnabled = true;
                if (this.tbItalic != null && !this.tbItalic.IsEnabled)
                    this.tbItalic.IsEnabled = true;
                if (this.tbUnderline != null && !this.tbUnderline.IsEnabled)
                    this.tbUnderline.IsEnabled = true;
                #endregion

                // The family name is pushed into the picker. Any SelectionChanged this raises is
                // ignored because locked is true.
                if (this.cbFont != null)
                    cbFont.SelectedFont = font.FontFamily.Name;
                // The text is rewritten only when it differs. The size uses the current culture's
                // ToString, and this matches the culture-dependent float.Parse in the size
                // handlers. For example, 10.5 round-trips as the same text in both directions.
                if (this.cbFontSize != null && cbFontSize.Text != font.Size.ToString())
                    cbFontSize.Text = font.Size.ToString();
                // The style flags are tested separately, so a Bold plus Italic font checks both
                // toggles.
                bool isBold = font.Style.HasFlag(System.Drawing.FontStyle.Bold);
                bool isItalic = font.Style.HasFlag(System.Drawing.FontStyle.Italic);
                bool isUnderline = font.Style.HasFlag(System.Drawing.FontStyle.Underline);

                if (this.tbBold != null)
                    this.tbBold.IsChecked = isBold;
                if (this.tbItalic != null)
                    this.tbItalic.IsChecked = isItalic;
                if (this.tbUnderline != null)
                    this.tbUnderline.IsChecked = isUnderline;
            }
            else
            {
                #region Disables
                if (this.cbFont != null && this.cbFont.IsEnabled)
                    this.cbFont.IsEnabled = false;
                if (this.cbFontSize != null && this.cbFontSize.IsEnabled)
                    this.cbFontSize.IsEnabled = false;
                if (this.tbBold != null && this.tbBold.IsEnabled)
                    this.tbBold.IsEnabled = false;
                if (this.tbItalic != null && this.tbItalic.IsEnabled)
                    this.tbItalic.IsEnabled = false;
                if (this.tbUnderline != null && this.tbUnderline.IsEnabled)
                    this.tbUnderline.IsEnabled = false;
                #endregion
            }
        }

        private void tbConditions_Click(object sender, EventArgs e)
        {
            StiActions.Style.InvokeConditions(this.Designer);
        }

        /// <summary>
        /// Sends the toggle's current IsChecked state, with null read as false, and lets StiActions
        /// apply bold to the selection.
        /// </summary>
        private void tbBold_Click(object sender, EventArgs e)
        {
            StiActions.Font.InvokeBold(this.Designer, this.tbBold.IsChecked.GetValueOrDefault());
        }

        private void tbItalic_Click(object sender, EventArgs e)
        {
            StiActions.Font.InvokeItalic(this.Designer, this.tbItalic.IsChecked.GetValueOrDefault());
        }

        private void tbUnderline_Click(object sender, EventArgs e)
        {
            StiActions.Font.InvokeUnderline(this.Designer, this.tbUnderline.IsChecked.GetValueOrDefault());
        }

        /// <summary>
        /// The alignment buttons carry no state. Each one just invokes its action, and the next
        /// Refresh sets which button is checked.
        /// </summary>
        private void tbAlignLeft_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignLeft(this.Designer);
        }

        private void tbAlignCenter_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignCenter(this.Designer);
        }

        private void tbAlignRight_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignRight(this.Designer);
        }

        private void tbAlignWidth_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignWidth(this.Designer);
        }

        private void tbAlignTop_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignTop(this.Designer);
        }

        private void tbAlignMiddle_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignMiddle(this.Designer);
        }

        private void tbAlignBottom_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignBottom(this.Designer);
        }

        /// <summary>
        /// Applies a size picked from the list. Only the first added item is used.
        /// </summary>
        private void cbFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                try
                {
                    // An empty AddedItems, as when the selection is cleared, does nothing.
                    if (e.AddedItems.Count > 0)
                    {
                        // The items are the preset strings from Init, so "12" becomes 12f. A parse
                        // failure or an action exception is caught and swallowed, which leaves the
                        // size unchanged.
                        var fn = float.Parse(e.AddedItems[0].ToString());
                        StiActions.Font.InvokeFontSize(this.Designer, fn);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Commits typed text when Enter is pressed. Other keys pass through untouched, so normal
        /// editing still works.
        /// </summary>
        private void cbFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !this.locked)
            {
                try
                {
                    // Empty text is skipped. Text that is not numeric, such as "abc", throws in
                    // float.Parse, is caught, and applies nothing.
                    if (cbFontSize.Text != "")
                    {
                        var fn = float.Parse(cbFontSize.Text);
                        StiActions.Font.InvokeFontSize(this.Designer, fn);
                    }
                }
                catch
                {
                }

                // Enter is marked handled even when parsing failed, so the key is not processed
                // further by the toolbar or designer.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the chosen family name unless Refresh is running or nothing is selected.
        /// Exceptions from the action are swallowed.
        /// </summary>
        private void cbFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked && cbFont.SelectedFont != null)
            {
                try
                {
                    StiActions.Font.InvokeFontName(this.Designer, cbFont.SelectedFont);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs each time the rotate submenu opens. It first sets whether the 45 degree entry is
        /// visible, then checks the entry matching the angle shared by the whole selection, or none
        /// when the angles differ.
        /// </summary>
        private void tbRotateText_MenuOpening(object sender, RoutedEventArgs e)
        {
            //Controls Managing
            foreach (StiComponent comp in this.Designer.SelectedComponentsOnPage)
            {
                // A component with text options shows the 45 degree entry. If the selection
                // contains neither kind of component, the visibility from the last opening is
                // kept.
                if (comp is IStiTextOptions) this.cmRotateAngle45.Visibility = Visibility.Visible;
                // Finding an enumerated-angle component collapses the entry and stops the scan, so
                // it wins over any text component that comes later.
                if (comp is IStiEnumAngle)
                {
                    this.cmRotateAngle45.Visibility = Visibility.Collapsed;
                    break;
                }
            }

            //Properties Processing
            object angle = null;
            // Once diff is true, angle stays null for the rest of the loop and no entry gets
            // checked. For example, texts at 90 and 0 give diff = true and all entries unchecked.
            bool diff = false;
            foreach (StiComponent comp in this.Designer.SelectedComponentsOnPage)
            {
                if (comp is IStiTextOptions && !diff)
                {
                    float value = (comp as IStiTextOptions).TextOptions.Angle;
                    // The first angle seen becomes the reference that every later component is
                    // compared against.
                    if (angle == null) angle = value;
                    else
                    {
                        // A matching angle continues straight to the next component. That skips
                        // the enumerated-angle block below for this component.
                        if (value == (float)angle) continue;
                        diff = true;
                        angle = null;
                    }
                }
                if (comp is IStiEnumAngle)
                {
                    this.cmRotateAngle45.Visibility = Visibility.Collapsed;
                    if (!diff)
                    {
                        // The enum is cast to int and then to float, so its integer value goes
                        // through the same comparisons as text angles.
                        float value = (int)(comp as IStiEnumAngle).Angle;
                        if (angle == null) angle = value;
                        else if (value != (float)angle)
                        {
                            diff = true;
                            angle = null;
                        }
                    }
                }
            }
            // angle holds a boxed float. Each entry is checked only for an exact match, so an
            // angle such as 30 leaves every entry unchecked.
            this.cmRotateAngle0.IsChecked = angle != null && (float)angle == 0;
            this.cmRotateAngle45.IsChecked = angle != null && (float)angle == 45;
            this.cmRotateAngle90.IsChecked = angle != null && (float)angle == 90;
            this.cmRotateAngle180.IsChecked = angle != null && (float)angle == 180;
            this.cmRotateAngle270.IsChecked = angle != null && (float)angle == 270;
        }

        /// <summary>
        /// Each angle entry applies its fixed rotation through StiActions. The checked state is
        /// recomputed on the next opening.
        /// </summary>
        private void ciRotate0_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate0(this.Designer);
        }

        private void ciRotate45_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate45(this.Designer);
        }

        private void ciRotate90_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate90(this.Designer);
        }

        private void ciRotate180_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate180(this.Designer);
        }

        private void ciRotate270_Click(object sender, EventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate270(this.Designer);
        }

        /// <summary>
        /// Applies a colour the user picked, converted from WPF to System.Drawing. It is skipped
        /// while Refresh sets the colour.
        /// </summary>
        private void tbTextBrush_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            if (!this.locked)
            {
                StiActions.Font.InvokeTextBrush(this.Designer, StiColorHelper.WpfColorToColor(this.tbTextBrush.SelectedColor));
            }
        }

        /// <summary>
        /// The Invoke methods run the click handlers with a null sender, for callers such as
        /// keyboard shortcuts. They use the controls' current state; they do not toggle it.
        /// </summary>
        public void InvokeConditions()
        {
            this.tbConditions_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Passes tbBold's current IsChecked unchanged.
        /// </summary>
        public void InvokeBold()
        {
            this.tbBold_Click(null, EventArgs.Empty);
        }

        public void InvokeItalic()
        {
            this.tbItalic_Click(null, EventArgs.Empty);
        }

        public void InvokeUnderline()
        {
            this.tbUnderline_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignLeft()
        {
            this.tbAlignLeft_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignCenter()
        {
            this.tbAlignCenter_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignRight()
        {
            this.tbAlignRight_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignWidth()
        {
            this.tbAlignWidth_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignTop()
        {
            this.tbAlignTop_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignMiddle()
        {
            this.tbAlignMiddle_Click(null, EventArgs.Empty);
        }

        public void InvokeAlignBottom()
        {
            this.tbAlignBottom_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Looks the service up in the global toolbar options instead of in a specific designer.
        /// </summary>
        public static StiWpfFormattingToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Without a designer, only an exact type match in StiWpfDesignerOptions.Toolbars is
        /// returned. With a designer, OfType also matches subclasses among that designer's toolbar
        /// services. Either way, null is returned when there is no match.
        /// </summary>
        public static StiWpfFormattingToolbarService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(p => p.GetType() == typeof(StiWpfFormattingToolbarService)) as StiWpfFormattingToolbarService;
            else
                return designer.Services.GetServices(typeof(StiWpfToolbarService)).OfType<StiWpfFormattingToolbarService>().FirstOrDefault();
        }
        #endregion

        #region Methods.Overrided
        /// <summary>
        /// Skips all work when the culture has not changed since the last call. It then refreshes
        /// the base text, the angle entry headers and the tooltips.
        /// </summary>
        public override void Localize()
        {
            if (this.loadedCultureName == StiLocalization.CultureName) return;
            // The culture name is recorded before any text is updated, so a repeated call for the
            // same culture returns at once.
            this.loadedCultureName = StiLocalization.CultureName;

            base.Localize();

            // The angle entries exist only when ShowRotateText was on, hence the null checks.
            if (this.cmRotateAngle0 != null)
                this.cmRotateAngle0.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle0");
            if (this.cmRotateAngle45 != null)
                this.cmRotateAngle45.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle45");
            if (this.cmRotateAngle90 != null)
                this.cmRotateAngle90.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle90");
            if (this.cmRotateAngle180 != null)
                this.cmRotateAngle180.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle180");
            if (this.cmRotateAngle270 != null)
                this.cmRotateAngle270.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle270");

            LocalizeSuperToolTip();
        }

        /// <summary>
        /// Attaches localized tooltips with help links. The font and style controls share the font
        /// help link, the alignment and rotate controls share the alignment help link, and
        /// conditions has its own. Shortcut text such as " (Ctrl + B)" is passed separately from
        /// the localized title.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            string helpUrl = StiHelpProvider.Designer.RibbonTabHomeFont;

            if (this.cbFont != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.cbFont, this.ToolBar, StiLocalization.Get("Toolbars", "FontName"), null, "FontName", null, helpUrl);
            if (this.cbFontSize != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.cbFontSize, this.ToolBar, StiLocalization.Get("Toolbars", "FontSize"), null, "FontSize", null, helpUrl);
            if (this.tbBold != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbBold, this.ToolBar, StiLocalization.Get("Toolbars", "FontStyleBold"), null, "FontStyleBold", " (Ctrl + B)", helpUrl);
            if (this.tbItalic != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbItalic, this.ToolBar, StiLocalization.Get("Toolbars", "FontStyleItalic"), null, "FontStyleItalic", " (Ctrl + I)", helpUrl);
            if (this.tbUnderline != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbUnderline, this.ToolBar, StiLocalization.Get("Toolbars", "FontStyleUnderline"), null, "FontStyleUnderline", " (Ctrl + U)", helpUrl);
            if (this.tbTextBrush != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbTextBrush, this.ToolBar, StiLocalization.Get("PropertyMain", "TextColor"), null, "TextColor", null, helpUrl);

            // From here on, tooltips point at alignment help, including the rotate menu's tooltip.
            helpUrl = StiHelpProvider.Designer.RibbonTabHomeAlignment;
            
            if (this.tbContentAlignLeft != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignLeft, this.ToolBar, StiLocalization.Get("Toolbars", "AlignLeft"), null, "AlignLeft", " (Ctrl + L)", helpUrl);
            if (this.tbContentAlignCenter != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignCenter, this.ToolBar, StiLocalization.Get("Toolbars", "AlignCenter"), null, "AlignCenter", " (Ctrl + E)", helpUrl);
            if (this.tbContentAlignRight != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignRight, this.ToolBar, StiLocalization.Get("Toolbars", "AlignRight"), null, "AlignRight", " (Ctrl + R)", helpUrl);
            if (this.tbContentAlignWidth != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignWidth, this.ToolBar, StiLocalization.Get("Toolbars", "AlignWidth"), null, "AlignWidth", " (Ctrl + J)", helpUrl);
            if (this.tbContentAlignTop != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignTop, this.ToolBar, StiLocalization.Get("Toolbars", "AlignTop"), null, "AlignTop", null, helpUrl);
            if (this.tbContentAlignMiddle != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignMiddle, this.ToolBar, StiLocalization.Get("Toolbars", "AlignMiddle"), null, "AlignMiddle", null, helpUrl);
            if (this.tbContentAlignBottom != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbContentAlignBottom, this.ToolBar, StiLocalization.Get("Toolbars", "AlignBottom"), null, "AlignBottom", null, helpUrl);
            if (this.tbRotateText != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbRotateText, this.ToolBar, StiLocalization.Get("PropertyMain", "Angle"), null, "Angle", null, helpUrl);

            // Conditions uses the conditional formatting help link instead of a toolbar group
            // link.
            if (this.tbConditions != null)
                this.Designer.ToolTipService.SetDesignerToolTip(this.tbConditions, this.ToolBar, StiLocalization.Get("Toolbars", "Conditions"), null, "biConditions", null, StiHelpProvider.Report.ConditionalFormatting);
        }

        /// <summary>
        /// Builds the toolbar in a fixed visual order: font and size, style toggles, horizontal
        /// alignment, vertical alignment, rotation, then colour and conditions, with separators
        /// between the groups.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);
            #region Init ToolBar
            // base.Init has already stored the designer. With no toolbars, no controls are created
            // and Refresh is never subscribed.
            if (!Designer.IsToolBarsPresent)
                return;

            CreateToolbar();

            if (this.ShowFont)
            {
                // The font picker is not focusable, so using it does not take keyboard focus from
                // the designer surface.
                this.cbFont = new FontBox
                {
                    Focusable = false,
                    Name = "cbFont",
                    Width = 130,
                };
                this.cbFont.SelectionChanged += this.cbFont_SelectionChanged;
                this.ToolBar.Items.Add(cbFont);
            }

            if (ShowFontSize)
            {
                this.cbFontSize = new StiComboBox
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    IsEditable = true,
                    Name = "cbFontSize",
                    Width = 70
                };
                // The preset sizes are stored as strings and parsed to float in
                // cbFontSize_SelectionChanged. Any other size can still be typed, because the box
                // is editable.
                this.cbFontSize.Items.Add("5");
                this.cbFontSize.Items.Add("6");
                this.cbFontSize.Items.Add("7");
                this.cbFontSize.Items.Add("8");
                this.cbFontSize.Items.Add("9");
                this.cbFontSize.Items.Add("10");
                this.cbFontSize.Items.Add("11");
                this.cbFontSize.Items.Add("12");
                this.cbFontSize.Items.Add("14");
                this.cbFontSize.Items.Add("16");
                this.cbFontSize.Items.Add("18");
                this.cbFontSize.Items.Add("20");
                this.cbFontSize.Items.Add("22");
                this.cbFontSize.Items.Add("24");
                this.cbFontSize.Items.Add("26");
                this.cbFontSize.Items.Add("28");
                this.cbFontSize.Items.Add("36");
                this.cbFontSize.Items.Add("48");
                this.cbFontSize.Items.Add("72");
                // Both list selection and the Enter key commit a size.
                cbFontSize.SelectionChanged += cbFontSize_SelectionChanged;
                cbFontSize.KeyDown += cbFontSize_KeyDown;
                this.ToolBar.Items.Add(cbFontSize);
            }

            AddToolButtonSeparator();

            if (ShowBold)
            {
                // Add creates the button into the field through ref, so the field is set by the
                // time Name is assigned on the next line.
                this.Add(ref this.tbBold, StiControlsWpfImages.Editor.FontStyleBold(), null, this.tbBold_Click);
                this.tbBold.Name = "tbBold";
            }

            if (ShowItalic)
            {
                this.Add(ref this.tbItalic, StiControlsWpfImages.Editor.FontStyleItalic(), null, this.tbItalic_Click);
                this.tbItalic.Name = "tbItalic";
            }
            if (ShowUnderline)
            {
                this.Add(ref this.tbUnderline, StiControlsWpfImages.Editor.FontStyleUnderline(), null, this.tbUnderline_Click);
                this.tbUnderline.Name = "tbUnderline";
            }
            
            // Separators are added unconditionally, so a group whose buttons are all hidden still
            // leaves its separator.
            AddToolButtonSeparator();

            if (ShowAlignLeft)
            {
                this.Add(ref this.tbContentAlignLeft, StiControlsWpfImages.Layout.ContentAlignLeft(), null, this.tbAlignLeft_Click);
                this.tbContentAlignLeft.Name = "tbContentAlignLeft";
            }
            if (ShowAlignCenter)
            {
                this.Add(ref this.tbContentAlignCenter, StiControlsWpfImages.Layout.ContentAlignCenter(), null, this.tbAlignCenter_Click);
                this.tbContentAlignCenter.Name = "tbContentAlignCenter";
            }
            if (ShowAlignRight)
            {
                this.Add(ref this.tbContentAlignRight, StiControlsWpfImages.Layout.ContentAlignRight(), null, this.tbAlignRight_Click);
                this.tbContentAlignRight.Name = "tbContentAlignRight";
            }
            if (ShowAlignWidth)
            {
                this.Add(ref this.tbContentAlignWidth, StiControlsWpfImages.Layout.ContentAlignMiddle(), null, this.tbAlignWidth_Click);
                this.tbContentAlignWidth.Name = "tbContentAlignWidth";
            }

            AddToolButtonSeparator();

            if (ShowAlignTop)
            {
                this.Add(ref this.tbContentAlignTop, StiControlsWpfImages.Layout.ContentAlignTop(), null, this.tbAlignTop_Click);
                this.tbContentAlignTop.Name = "tbContentAlignTop";
            }
            if (ShowAlignMiddle)
            {
                this.Add(ref this.tbContentAlignMiddle, StiControlsWpfImages.Layout.ContentAlignMiddle(), null, this.tbAlignMiddle_Click);
                this.tbContentAlignMiddle.Name = "tbContentAlignMiddle";
            }
            if (ShowAlignBottom)
            {
                this.Add(ref this.tbContentAlignBottom, StiControlsWpfImages.Layout.ContentAlignBottom(), null, this.tbAlignBottom_Click);
                this.tbContentAlignBottom.Name = "tbContentAlignBottom";
            }

            AddToolButtonSeparator();

            if (ShowRotateText)
            {
                // The rotate control is a menu with one item whose header is the image plus a
                // drop-down arrow. Its submenu holds the angle entries.
                this.tbRotateText = new StiMenu();
                this.ToolBar.Items.Add(this.tbRotateText);

                var panel = new StackPanel { Orientation = Orientation.Horizontal };
                panel.Children.Add(StiDesignerWpfImages.Editor.RotateText().ToImage());
                var arrow = new DropDownArrow { Margin = new Thickness(4, 0, 4, 0) };
                panel.Children.Add(arrow);

                this.cmRotate = new StiMenuItem();
                // SubmenuOpened recomputes the checks and visibility each time the menu opens,
                // instead of in Refresh.
                this.cmRotate.SubmenuOpened += tbRotateText_MenuOpening;
                this.cmRotate.Header = panel;
                this.tbRotateText.Items.Add(this.cmRotate);

                // The angle entries are created without headers. Localize fills them in at the end
                // of Init.
                this.cmRotateAngle0 = new StiMenuItem();
                this.cmRotateAngle0.Click += this.ciRotate0_Click;
                this.cmRotate.Items.Add(this.cmRotateAngle0);

                this.cmRotateAngle45 = new StiMenuItem();
                this.cmRotateAngle45.Click += this.ciRotate45_Click;
                this.cmRotate.Items.Add(this.cmRotateAngle45);

                this.cmRotateAngle90 = new StiMenuItem();
                this.cmRotateAngle90.Click += this.ciRotate90_Click;
                this.cmRotate.Items.Add(this.cmRotateAngle90);

                this.cmRotateAngle180 = new StiMenuItem();
                this.cmRotateAngle180.Click += this.ciRotate180_Click;
                this.cmRotate.Items.Add(this.cmRotateAngle180);

                this.cmRotateAngle270 = new StiMenuItem();
                this.cmRotateAngle270.Click += this.ciRotate270_Click;
                this.cmRotate.Items.Add(this.cmRotateAngle270);
            }

            AddToolButtonSeparator();

            if (ShowTextBrush)
            {
                // AddColorItem creates the picker into tbTextBrush and wires SelectedColorChanged
                // to the handler.
                this.AddColorItem(ref this.tbTextBrush, StiDesignerWpfImages.Editor.Brush(), null, this.tbTextBrush_SelectedColorChanged);
                this.tbTextBrush.Name = "tbTextBrush";
            }

            if (ShowConditions)
            {
                this.Add(ref this.tbConditions, StiDesignerWpfImages.Actions.Conditions(), null, this.tbConditions_Click);
                this.tbConditions.Name = "tbConditions";
            }

            //Finally
            AddToolbarToDockSite();
            // Localize runs after every control exists, so headers and tooltips reach all of them.
            Localize();
            // Refresh is subscribed last, so it never runs against a partly built toolbar.
            designer.RefreshDesigner += Refresh;
            #endregion
        }

        /// <summary>
        /// Clears the control references after the base class disposes. Refresh, RefreshFont and
        /// the other refresh methods already check for null, so a cleared field is skipped there.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            this.cbFont = null;
            this.cbFontSize = null;
            this.tbTextBrush = null;
            this.tbBold = null;
            this.tbItalic = null;
            this.tbUnderline = null;
            this.tbContentAlignLeft = null;
            this.tbContentAlignCenter = null;
            this.cbFontSize = null;
            this.tbContentAlignRight = null;
            this.tbContentAlignWidth = null;
            this.tbContentAlignTop = null;
            this.tbContentAlignMiddle = null;
            this.tbContentAlignBottom = null;
            this.tbRotateText = null;
            this.tbConditions = null;
        }
        #endregion
    }
}
