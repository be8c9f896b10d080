/*
 * Edits the four visual states of a dashboard button element (default, hovered, pressed and
 * checked) in a dialog whose controls write straight into the selected state object as the user
 * works. Most changes then invalidate the element in the designer. Choosing an entry in the list
 * box runs LoadOptionsFromState, which fills every control from that state while the locked flag
 * holds back the handlers that test it. RefreshLockedStates then enables or disables each field
 * group according to its lock toggle. A JSON snapshot of the element, taken in the constructor, is
 * reloaded when the form closes with any result other than OK, which undoes the live edits. The
 * constructor runs DoScaling, Localize and Build in that order, so images and combo items exist
 * before the first state is loaded.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.StyleDesigner;
using Stimulsoft.Report.Helpers;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors
{
    public class StiButtonVisualStatesEditorForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// Re-entrancy guard. LoadOptionsFromState holds it true while it copies a state into the
        /// controls, and the border handlers hold it while they set sibling toggles. Only handlers
        /// that test it return early, so the text, corner radius, text alignment and icon alignment
        /// handlers still run during loading.
        /// </summary>
        private bool locked;
        /// <summary>
        /// The element being edited. Its state objects are modified in place, so every change shows
        /// on the element before the dialog is confirmed.
        /// </summary>
        private StiButtonElement button;
        /// <summary>
        /// Snapshot of the whole element, saved in report JSON mode at construction. OnFormClosed
        /// reloads it when the dialog is not confirmed with OK.
        /// </summary>
        private Base.Json.Linq.JObject resObject;
        #endregion
        #region Properties
        /// <summary>
        /// Maps the selected list entry back to a state object by comparing its text with the
        /// localized names Build inserted; if two names were equal, the earlier check would win. A
        /// null selection or any unmatched text falls through to the default state. Every read
        /// queries the list box again, so each write through SelectedState targets whichever entry
        /// is selected at that moment.
        /// </summary>
        private StiButtonVisualState SelectedState
        {
            get
            {
                var item = listBoxItems.SelectedItem as string;
                if (item == LocHovered) return button.VisualStateHovered;
                if (item == LocPressed) return button.VisualStatePressed;
                if (item == LocChecked) return button.VisualStateChecked;
                return button.VisualStateDefault;
            }
        }

        /// <summary>
        /// Reports that the form cannot be resized; the layout also gives it a fixed dialog border.
        /// </summary>
        public override bool AllowResize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Null when no element is attached, which in turn leaves Designer null in the constructor.
        /// </summary>
        private StiReport Report
        {
            get
            {
                return button?.Report;
            }
        }

        /// <summary>
        /// Assigned once in the constructor through an as-cast, so it is null when the report has
        /// no designer or the designer's control is of another type. RefreshElementView and
        /// OnFormClosed use it.
        /// </summary>
        private StiDesignerControl Designer { get; set; }

        /// <summary>
        /// True only when the selected state has custom icon bytes. CustomIconChecked plays no
        /// part, so CheckStatus hides the preview panel whenever CustomIcon is null.
        /// </summary>
        internal bool UseCustomIcon => SelectedState.CustomIcon != null;

        /// <summary>
        /// The four state names serve both as list box items and as the keys SelectedState compares
        /// against. Each read asks the localizer again, so a comparison matches only while the list
        /// items carry the same text as the current localization.
        /// </summary>
        private string LocDefault => Base.Localization.Loc.Get("Report", "VisualDefault");

        private string LocHovered => Base.Localization.Loc.Get("Report", "VisualHovered");

        private string LocPressed => Base.Localization.Loc.Get("Report", "VisualPressed");

        private string LocChecked => Base.Localization.Loc.Get("Report", "VisualChecked");

        /// <summary>
        /// The icon alignment names are both combo items and the keys that LoadOptionsFromState and
        /// ComboBoxIconAlignment_SelectedIndexChanged compare with. Center is read from the
        /// horizontal alignment enum key; the other five use icon alignment keys.
        /// </summary>
        private string LocIconAlignmentCenter => Base.Localization.Loc.GetEnum("StiHorAlignmentCenter");

        private string LocIconAlignmentNone => Base.Localization.Loc.GetEnum("StiIconAlignmentNone");

        private string LocIconAlignmentLeft => Base.Localization.Loc.GetEnum("StiIconAlignmentLeft");

        private string LocIconAlignmentTop => Base.Localization.Loc.GetEnum("StiIconAlignmentTop");

        private string LocIconAlignmentRight => Base.Localization.Loc.GetEnum("StiIconAlignmentRight");

        private string LocIconAlignmentBottom => Base.Localization.Loc.GetEnum("StiIconAlignmentBottom");
        #endregion
        #region Methods
        /// <summary>
        /// Recomputes enablement from the lock toggles. A field group is editable when its toggle
        /// is checked or when the default state (list index 0) is selected, because the default
        /// state shows no toggles. Each toggle's image follows its checked flag. For example, with
        /// Hovered selected and the font toggle unchecked, the font label and box are disabled;
        /// selecting Default enables them whatever the toggle says.
        /// </summary>
        private void RefreshLockedStates()
        {
            var isDefaultState = listBoxItems.SelectedIndex == 0;

            // imageListLock holds exactly two images once DoScaling has run, so only indices 0 and
            // 1 are used: 1 when checked, 0 otherwise.
            checkBoxLockedText.ImageIndex = checkBoxLockedText.Checked ? 1 : 0;
            checkBoxLockedFont.ImageIndex = checkBoxLockedFont.Checked ? 1 : 0;
            checkBoxLockedForeColor.ImageIndex = checkBoxLockedForeColor.Checked ? 1 : 0;
            checkBoxLockedTextAlignment.ImageIndex = checkBoxLockedTextAlignment.Checked ? 1 : 0;
            checkBoxLockedBackColor.ImageIndex = checkBoxLockedBackColor.Checked ? 1 : 0;
            checkBoxLockedCornerRadius.ImageIndex = checkBoxLockedCornerRadius.Checked ? 1 : 0;
            checkBoxLockedBorder.ImageIndex = checkBoxLockedBorder.Checked ? 1 : 0;
            checkBoxLockedIcon.ImageIndex = checkBoxLockedIcon.Checked ? 1 : 0;
            checkBoxLockedIconAlignment.ImageIndex = checkBoxLockedIconAlignment.Checked ? 1 : 0;
            checkBoxLockedIconColor.ImageIndex = checkBoxLockedIconColor.Checked ? 1 : 0;

            // For text, the box is shown or hidden, while its label is enabled or disabled like
            // the other groups.
            labelText.Enabled = textBoxText.Visible = checkBoxLockedText.Checked || isDefaultState;
            labelFont.Enabled = textBoxFont.Enabled = checkBoxLockedFont.Checked || isDefaultState;
            labelTextAlignment.Enabled = panelHorAlignment.Enabled = panelVerAlignment.Enabled = checkBoxLockedTextAlignment.Checked || isDefaultState;
            labelCornerRadius.Enabled = textBoxCornerRadius.Enabled = checkBoxLockedCornerRadius.Checked || isDefaultState;

            labelForeColor.Enabled = checkBoxForeColorFromStyle.Enabled = checkBoxLockedForeColor.Checked || isDefaultState;
            // The picker needs two conditions: its From Style box must be enabled by the rule
            // above, and it must be unchecked, because a checked From Style means the color is
            // stored as null. Example: Pressed selected, fore color toggle checked and From Style
            // checked gives a disabled picker.
            colorBoxForeColor.Enabled = checkBoxForeColorFromStyle.Enabled && !checkBoxForeColorFromStyle.Checked;

            labelBackColor.Enabled = checkBoxBackColorFromStyle.Enabled = checkBoxLockedBackColor.Checked || isDefaultState;
            colorBoxBackColor.Enabled = checkBoxBackColorFromStyle.Enabled && !checkBoxBackColorFromStyle.Checked;

            // One toggle governs the whole border group: the side buttons in both panels, the
            // color picker, and the size and style pickers.
            labelBorder.Enabled = panelBorder1.Enabled = panelBorder2.Enabled = colorBoxBorderColor.Enabled = buttonSize.Enabled = buttonStyle.Enabled = checkBoxLockedBorder.Checked || isDefaultState;

            labelIconAlignment.Enabled = comboBoxIconAlignment.Enabled = checkBoxLockedIconAlignment.Checked || isDefaultState;

            labelIconColor.Enabled = checkBoxIconColorFromStyle.Enabled = checkBoxLockedIconColor.Checked || isDefaultState;
            colorBoxIconColor.Enabled = checkBoxIconColorFromStyle.Enabled && !checkBoxIconColorFromStyle.Checked;

            // The icon group covers both font icon pickers, the checked-icon label and the custom
            // icon panel.
            labelIcon.Enabled = labelIconChecked.Enabled = buttonIconChecked.Enabled = panelCustomIcon.Enabled = buttonIcon.Enabled = checkBoxLockedIcon.Checked || isDefaultState;

            // The From Style check boxes get their text color set explicitly: gray when disabled,
            // the system text color when enabled.
            checkBoxForeColorFromStyle.ForeColor = checkBoxForeColorFromStyle.Enabled ? SystemColors.ControlText : Color.DimGray;
            checkBoxBackColorFromStyle.ForeColor = checkBoxBackColorFromStyle.Enabled ? SystemColors.ControlText : Color.DimGray;
            checkBoxIconColorFromStyle.ForeColor = checkBoxIconColorFromStyle.Enabled ? SystemColors.ControlText : Color.DimGray;

            // CheckStatus runs last, so the visibility of the preview panel and of the two icon
            // lock toggles is settled after enablement.
            CheckStatus();
        }

        /// <summary>
        /// Converts a border width to the index of its picture in imageListSizes, whose entries 0
        /// to 4 are keyed Size1 to Size5. Only the exact values 1 to 5 match: 3 gives 2, while 2.5
        /// or 0 give -1, and callers then leave the current image unchanged.
        /// </summary>
        private static int GetSizeIndex(double size)
        {
            if (size == 1) return 0;
            else if (size == 2) return 1;
            else if (size == 3) return 2;
            else if (size == 4) return 3;
            else if (size == 5) return 4;
            return -1;
        }

        /// <summary>
        /// Converts a pen style to its picture index in imageListPenStyles in the order Solid,
        /// Dash, DashDot, DashDotDot, Dot, Double, None (0 to 6). This order matches both the
        /// list's key names and the images DoScaling assigns to the style menu items. Any other
        /// style yields -1.
        /// </summary>
        private static int GetStyleIndex(StiPenStyle style)
        {
            if (style == StiPenStyle.Solid)
                return 0;
            else if (style == StiPenStyle.Dash)
                return 1;
            else if (style == StiPenStyle.DashDot)
                return 2;
            else if (style == StiPenStyle.DashDotDot)
                return 3;
            else if (style == StiPenStyle.Dot)
                return 4;
            else if (style == StiPenStyle.Double)
                return 5;
            else if (style == StiPenStyle.None)
                return 6;

            return -1;
        }

        /// <summary>
        /// Repaints the custom icon preview and then updates visibility; used after the custom icon
        /// bytes change.
        /// </summary>
        private void RefreshImageAndStatus()
        {
            panelCustomIcon.Invalidate();
            CheckStatus();
        }

        /// <summary>
        /// Shows the custom icon panel only when the selected state has a custom icon. Shows the
        /// icon alignment and icon color lock toggles only when a non-default state is selected.
        /// Several paths call it, so these stay in step after loads, icon changes and alignment
        /// changes.
        /// </summary>
        private void CheckStatus()
        {
            panelCustomIcon.Visible = UseCustomIcon;

            checkBoxLockedIconAlignment.Visible = checkBoxLockedIconColor.Visible = listBoxItems.SelectedIndex != 0;
        }

        /// <summary>
        /// Fills the state list in the fixed order Default, Hovered, Pressed, Checked. Index 0 is
        /// treated as the default state throughout the class.
        /// </summary>
        private void Build()
        {
            listBoxItems.Items.Add(LocDefault);
            listBoxItems.Items.Add(LocHovered);
            listBoxItems.Items.Add(LocPressed);
            listBoxItems.Items.Add(LocChecked);

            // Setting the index raises SelectedIndexChanged, which loads the default state into
            // the controls. For that reason it comes after Localize has filled the icon alignment
            // combo.
            listBoxItems.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces the images set at layout time with ones from the designer image library and the
        /// form's image lists.
        /// </summary>
        private void DoScaling()
        {
            listBoxItems.ItemHeight = StiScale.I(24);

            textBoxFont.Image = StiReportDesignImages.Editor.Font(StiImageSize.Normal);
            textBoxText.Image = StiReportDesignImages.Actions.EditSmall(StiImageSize.Normal);

            radioButtonHorLeft.Image = StiReportDesignImages.Editor.AlignLeft(StiImageSize.Normal);
            radioButtonHorCenter.Image = StiReportDesignImages.Editor.AlignCenter(StiImageSize.Normal);
            radioButtonHorRight.Image = StiReportDesignImages.Editor.AlignRight(StiImageSize.Normal);
            radioButtonHorWidth.Image = StiReportDesignImages.Editor.AlignJustify(StiImageSize.Normal);

            radioButtonVerTop.Image = StiReportDesignImages.Editor.AlignTop(StiImageSize.Normal);
            radioButtonVerCenter.Image = StiReportDesignImages.Editor.AlignMiddle(StiImageSize.Normal);
            radioButtonVerBottom.Image = StiReportDesignImages.Editor.AlignBottom(StiImageSize.Normal);

            radioButtonBorderAll.Image = StiReportDesignImages.Editor.BorderAll(StiImageSize.Normal);
            radioButtonBorderNone.Image = StiReportDesignImages.Editor.BorderNone(StiImageSize.Normal);

            checkBoxBorderLeft.Image = StiReportDesignImages.Editor.BorderLeft(StiImageSize.Normal);
            checkBoxBorderTop.Image = StiReportDesignImages.Editor.BorderTop(StiImageSize.Normal);
            checkBoxBorderRight.Image = StiReportDesignImages.Editor.BorderRight(StiImageSize.Normal);
            checkBoxBorderBottom.Image = StiReportDesignImages.Editor.BorderBottom(StiImageSize.Normal);

            buttonOpenCustomIcon.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Normal);
            buttonRemoveCustomIcon.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Normal);

            // The size and style menu items take their pictures by fixed position, so their order
            // must match GetSizeIndex and GetStyleIndex.
            buttonSize1.Image = imageListSizes.Images[0].GetImage();
            buttonSize2.Image = imageListSizes.Images[1].GetImage();
            buttonSize3.Image = imageListSizes.Images[2].GetImage();
            buttonSize4.Image = imageListSizes.Images[3].GetImage();
            buttonSize5.Image = imageListSizes.Images[4].GetImage();

            buttonSolidStyle.Image = imageListPenStyles.Images[0].GetImage();
            buttonDashStyle.Image = imageListPenStyles.Images[1].GetImage();
            buttonDashDotStyle.Image = imageListPenStyles.Images[2].GetImage();
            buttonDashDotDotStyle.Image = imageListPenStyles.Images[3].GetImage();
            buttonDotStyle.Image = imageListPenStyles.Images[4].GetImage();
            buttonDoubleStyle.Image = imageListPenStyles.Images[5].GetImage();
            buttonNoneStyle.Image = imageListPenStyles.Images[6].GetImage();

            // The lock list is rebuilt at runtime: index 0 receives the image from LockGray and
            // index 1 the one from UnlockGray. RefreshLockedStates picks index 1 for checked
            // toggles.
            var unlockImage = StiReportDesignImages.Layout.LockGray(StiImageSize.Normal, false);
            var lockImage = StiReportDesignImages.Layout.UnlockGray(StiImageSize.Normal, false);

            // ImageSize is taken from the first image so that the added images keep their size.
            imageListLock.ImageSize = unlockImage.Size;
            imageListLock.Images.Clear();
            imageListLock.Images.Add(unlockImage);
            imageListLock.Images.Add(lockImage);
        }

        /// <summary>
        /// Copies the selected state into every control. locked is set first so guarded handlers
        /// ignore these programmatic changes, and it is cleared only after RefreshLockedStates has
        /// run.
        /// </summary>
        private void LoadOptionsFromState()
        {
            locked = true;

            var isDefaultState = listBoxItems.SelectedIndex == 0;

            // Lock toggles are hidden for the default state, which RefreshLockedStates treats as
            // always editable.
            checkBoxLockedText.Visible = !isDefaultState;
            checkBoxLockedFont.Visible = !isDefaultState;
            checkBoxLockedForeColor.Visible = !isDefaultState;
            checkBoxLockedTextAlignment.Visible = !isDefaultState;
            checkBoxLockedBackColor.Visible = !isDefaultState;
            checkBoxLockedCornerRadius.Visible = !isDefaultState;
            checkBoxLockedBorder.Visible = !isDefaultState;
            checkBoxLockedIcon.Visible = !isDefaultState;
            checkBoxLockedIconAlignment.Visible = !isDefaultState;
            checkBoxLockedIconColor.Visible = !isDefaultState;

            var state = SelectedState;

            // The toggles show the inverse of the stored flags: a checked toggle means the state's
            // Locked flag is false, and CheckBoxLocked_CheckedChanged inverts again when writing
            // back. For example, LockedFont true leaves the font toggle unchecked, which shows
            // image 0 and disables the font box for a non-default state.
            checkBoxLockedText.Checked = !state.LockedText;
            checkBoxLockedFont.Checked = !state.LockedFont;
            checkBoxLockedForeColor.Checked = !state.LockedForeColor;
            checkBoxLockedTextAlignment.Checked = !state.LockedTextAlignment;
            checkBoxLockedBackColor.Checked = !state.LockedBackColor;
            checkBoxLockedCornerRadius.Checked = !state.LockedCornerRadius;
            checkBoxLockedBorder.Checked = !state.LockedBorder;
            checkBoxLockedIcon.Checked = !state.LockedIcon;
            checkBoxLockedIconAlignment.Checked = !state.LockedIconAlignment;
            checkBoxLockedIconColor.Checked = !state.LockedIconColor;

            textBoxText.Text = state.Text;

            // FontConverter turns the font into its display string, the same form
            // TextBoxFont_ButtonClick uses after editing.
            textBoxFont.Text = new FontConverter().ConvertToString(state.Font);

            // A null color in the state means the color comes from the style, so the From Style
            // box is checked and the picker shows Transparent. WriteColors maps a checked box back
            // to null.
            checkBoxForeColorFromStyle.Checked = state.ForeColor == null;
            colorBoxForeColor.SelectedColor = state.ForeColor ?? Color.Transparent;

            // Each alignment button is checked only when it matches the state and reports itself
            // enabled at this point. RefreshLockedStates runs after these assignments.
            radioButtonHorLeft.Checked = state.HorAlignment == StiTextHorAlignment.Left && radioButtonHorLeft.Enabled;
            radioButtonHorCenter.Checked = state.HorAlignment == StiTextHorAlignment.Center && radioButtonHorCenter.Enabled;
            radioButtonHorRight.Checked = state.HorAlignment == StiTextHorAlignment.Right && radioButtonHorRight.Enabled;
            radioButtonHorWidth.Checked = state.HorAlignment == StiTextHorAlignment.Width && radioButtonHorWidth.Enabled;

            radioButtonVerTop.Checked = state.VertAlignment == StiVertAlignment.Top && radioButtonVerTop.Enabled;
            radioButtonVerCenter.Checked = state.VertAlignment == StiVertAlignment.Center && radioButtonVerCenter.Enabled;
            radioButtonVerBottom.Checked = state.VertAlignment == StiVertAlignment.Bottom && radioButtonVerBottom.Enabled;

            checkBoxBackColorFromStyle.Checked = state.BackColor == null;
            colorBoxBackColor.SelectedColor = state.BackColor ?? Color.Transparent;

            // Assigning the text raises TextBoxCornerRadius_TextChanged. That handler does not
            // test locked, so it stores the parsed text back into this state.
            textBoxCornerRadius.Text = state.CornerRadius.ToString();

            // Side buttons follow the border's side flags. Their CheckedChanged handlers return
            // early because locked is set, so the state's Side is not rewritten while loading.
            radioButtonBorderAll.Checked = state.Border.IsAllBorderSidesPresent && radioButtonBorderAll.Enabled;
            radioButtonBorderNone.Checked = state.Border.IsNoneBorderSidesPresent && radioButtonBorderNone.Enabled;
            checkBoxBorderLeft.Checked = state.Border.IsLeftBorderSidePresent && checkBoxBorderLeft.Enabled;
            checkBoxBorderTop.Checked = state.Border.IsTopBorderSidePresent && checkBoxBorderTop.Enabled;
            checkBoxBorderRight.Checked = state.Border.IsRightBorderSidePresent && checkBoxBorderRight.Enabled;
            checkBoxBorderBottom.Checked = state.Border.IsBottomBorderSidePresent && checkBoxBorderBottom.Enabled;
            colorBoxBorderColor.SelectedColor = state.Border.Color;
            // The tag keeps the current width for ButtonBorderSize_PopupOpen. The image is
            // replaced only when the width is one of the five known values.
            buttonSize.Tag = state.Border.Size;

            var index = GetSizeIndex(state.Border.Size);
            if (index != -1) 
                buttonSize.Image = imageListSizes.Images[index].GetImage();

            buttonStyle.Tag = state.Border.Style;

            index = GetStyleIndex(state.Border.Style);
            if (index != -1) 
                buttonStyle.Image = imageListPenStyles.Images[index].GetImage();

            // A value outside these six leaves the combo selection as it was. Selecting a
            // different item raises the combo handler, which has no locked check and writes the
            // same alignment back.
            if (state.IconAlignment == StiButtonIconAlignment.None)
                comboBoxIconAlignment.SelectedItem = LocIconAlignmentNone;
            else if (state.IconAlignment == StiButtonIconAlignment.Center)
                comboBoxIconAlignment.SelectedItem = LocIconAlignmentCenter;
            else if (state.IconAlignment == StiButtonIconAlignment.Left)
                comboBoxIconAlignment.SelectedItem = LocIconAlignmentLeft;
            else if (state.IconAlignment == StiButtonIconAlignment.Top)
                comboBoxIconAlignment.SelectedItem = LocIconAlignmentTop;
            else if (state.IconAlignment == StiButtonIconAlignment.Right)
                comboBoxIconAlignment.SelectedItem = LocIconAlignmentRight;
            else if (state.IconAlignment == StiButtonIconAlignment.Bottom)
                comboBoxIconAlignment.SelectedItem = LocIconAlignmentBottom;

            checkBoxIconColorFromStyle.Checked = state.IconColor == null;
            colorBoxIconColor.SelectedColor = state.IconColor ?? Color.Transparent;

            buttonIcon.Icon = state.Icon;
            buttonIconChecked.Icon = state.IconChecked;
            // The checked-icon picker and its label appear only for Checkbox and Switch button
            // types.
            labelIconChecked.Visible = buttonIconChecked.Visible = this.button.Type == StiButtonType.Checkbox || this.button.Type == StiButtonType.Switch;

            // Runs before locked is cleared, so enablement reflects the toggles just loaded.
            RefreshLockedStates();

            locked = false;
        }

        /// <summary>
        /// Sets all captions and tooltips from the localizer and rebuilds the icon alignment combo.
        /// The constructor calls it before Build.
        /// </summary>
        public override void Localize()
        {
            Text = Base.Localization.Loc.GetMain("VisualStates");

            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            buttonSolidStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleSolid");
            buttonDashStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleDash");
            buttonDashDotStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleDashDot");
            buttonDashDotDotStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleDashDotDot");
            buttonDotStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleDot");
            buttonDoubleStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleDouble");
            buttonNoneStyle.Text = Base.Localization.Loc.GetEnum("StiPenStyleNone");

            toolTip1.SetToolTip(radioButtonBorderAll, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiBorderSidesAll")));
            toolTip1.SetToolTip(radioButtonBorderNone, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiBorderSidesNone")));
            toolTip1.SetToolTip(checkBoxBorderLeft, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiBorderSidesLeft")));
            toolTip1.SetToolTip(checkBoxBorderTop, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiBorderSidesTop")));
            toolTip1.SetToolTip(checkBoxBorderRight, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiBorderSidesRight")));
            toolTip1.SetToolTip(checkBoxBorderBottom, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiBorderSidesBottom")));
            toolTip1.SetToolTip(buttonSize, StiHint.CreateHint(Base.Localization.Loc.GetMain("Size")));
            toolTip1.SetToolTip(buttonStyle, StiHint.CreateHint(Base.Localization.Loc.GetMain("Style")));
            toolTip1.SetToolTip(radioButtonHorLeft, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiTextHorAlignmentLeft")));
            toolTip1.SetToolTip(radioButtonHorCenter, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiTextHorAlignmentCenter")));
            toolTip1.SetToolTip(radioButtonHorRight, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiTextHorAlignmentRight")));
            toolTip1.SetToolTip(radioButtonHorWidth, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiTextHorAlignmentWidth")));
            toolTip1.SetToolTip(radioButtonVerTop, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiVertAlignmentTop")));
            toolTip1.SetToolTip(radioButtonVerCenter, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiVertAlignmentCenter")));
            toolTip1.SetToolTip(radioButtonVerBottom, StiHint.CreateHint(Base.Localization.Loc.GetEnum("StiVertAlignmentBottom")));

            labelText.Text = Base.Localization.Loc.GetMain("Text");
            labelFont.Text = Base.Localization.Loc.GetMain("Font");
            labelForeColor.Text = Base.Localization.Loc.GetMain("ForeColor");
            labelTextAlignment.Text = Base.Localization.Loc.GetMain("TextAlignment");
            labelBackColor.Text = Base.Localization.Loc.GetMain("BackColor");
            labelCornerRadius.Text = Base.Localization.Loc.GetMain("CornerRadius");
            labelBorder.Text = Base.Localization.Loc.GetMain("Border");
            labelIcon.Text = Base.Localization.Loc.GetMain("Icon");
            labelIconAlignment.Text = Base.Localization.Loc.GetMain("IconAlignment");
            labelIconChecked.Text = Base.Localization.Loc.GetMain("Checked");
            labelIconColor.Text = Base.Localization.Loc.GetMain("IconColor");

            checkBoxForeColorFromStyle.Text = Base.Localization.Loc.Get("FormStyleDesigner", "FromStyle");
            checkBoxBackColorFromStyle.Text = Base.Localization.Loc.Get("FormStyleDesigner", "FromStyle");
            checkBoxIconColorFromStyle.Text = Base.Localization.Loc.Get("FormStyleDesigner", "FromStyle");

            // Repaints the list and the four color boxes so they show any new text.
            listBoxItems.Invalidate();
            colorBoxBackColor.Invalidate();
            colorBoxForeColor.Invalidate();
            colorBoxBorderColor.Invalidate();
            colorBoxIconColor.Invalidate();

            // The items are replaced with freshly localized names in the fixed order None, Center,
            // Left, Top, Right, Bottom, and the selection is restored by position, so index 2
            // stays Left in any language. On the first call the combo is empty, so -1 is restored,
            // meaning no selection.
            comboBoxIconAlignment.BeginUpdate();
            var selectedIndex = comboBoxIconAlignment.SelectedIndex;
            comboBoxIconAlignment.Items.Clear();
            comboBoxIconAlignment.Items.Add(LocIconAlignmentNone);
            comboBoxIconAlignment.Items.Add(LocIconAlignmentCenter);
            comboBoxIconAlignment.Items.Add(LocIconAlignmentLeft);
            comboBoxIconAlignment.Items.Add(LocIconAlignmentTop);
            comboBoxIconAlignment.Items.Add(LocIconAlignmentRight);
            comboBoxIconAlignment.Items.Add(LocIconAlignmentBottom);
            comboBoxIconAlignment.SelectedIndex = selectedIndex;
            comboBoxIconAlignment.EndUpdate();
        }

        /// <summary>
        /// Asks the designer to repaint the edited element so each change shows while the dialog is
        /// open.
        /// </summary>
        public void RefreshElementView()
        {
            Designer.Invalidate(button);
        }

        /// <summary>
        /// Writes all three nullable colors and the border color from the controls into the
        /// selected state at once, whichever control changed; a checked From Style box stores null.
        /// Every caller tests locked first. Otherwise, during LoadOptionsFromState, it would copy
        /// pickers that are only partly loaded into the new state.
        /// </summary>
        private void WriteColors()
        {
            SelectedState.ForeColor = checkBoxForeColorFromStyle.Checked ? null : new Color?(colorBoxForeColor.SelectedColor);
            SelectedState.BackColor = checkBoxBackColorFromStyle.Checked ? null : new Color?(colorBoxBackColor.SelectedColor);
            SelectedState.IconColor = checkBoxIconColorFromStyle.Checked ? null : new Color?(colorBoxIconColor.SelectedColor);

            // Border color is not nullable and is always taken from its picker.
            SelectedState.Border.Color = colorBoxBorderColor.SelectedColor;
        }

        /// <summary>
        /// Every change of selection reloads all controls from the newly selected state.
        /// </summary>
        private void ListBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadOptionsFromState();
        }

        /// <summary>
        /// Opens the font editor seeded with the state's font. The font, its display text and the
        /// element view change only when the editor returns OK.
        /// </summary>
        private void TextBoxFont_ButtonClick(object sender, EventArgs e)
        {
            using (var form = new StiFontEditorForm(SelectedState.Font, button.Report))
            {
                // Each link in the chain is null-checked, so the ownership call is skipped when
                // the report has no designer control.
                button?.Report?.Designer?.DesignerControl?.AddOwnedForm(this);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedState.Font = form.SelectedFont;
                    textBoxFont.Text = new FontConverter().ConvertToString(form.SelectedFont);
                    RefreshElementView();
                }
            }
        }

        /// <summary>
        /// Opens the expression text editor on the current text and copies the result back on OK.
        /// TextBoxText_TextChanged then stores it in the state.
        /// </summary>
        private void TextBoxText_ButtonClick(object sender, EventArgs e)
        {
            var text = textBoxText.Text;
            //encode all dynamic symbols to prevent ability to change it inside editor
            text = StiExpressionPacker.PackExpression(text, button.Report.Designer);
            // The text is passed by ref so the editor's result replaces it before unpacking.
            var result = StiTextEditor.EditText(button.Report, ref text, StiCodeEditorMode.Expression);
            if (result == DialogResult.OK)
                textBoxText.Text = StiExpressionPacker.UnPackExpression(text, button.Report.Designer);
            
            // Focus returns to the box, with the caret at the start, whether or not the edit was
            // confirmed.
            textBoxText.Focus();
            textBoxText.Select(0, 0);
        }

        /// <summary>
        /// Lets the user pick an image file for the selected state's custom icon. The size check
        /// runs before the file is read, and a refused file leaves the icon unchanged.
        /// </summary>
        private void ButtonOpenCustomIcon_Click(object sender, System.EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = StiFileDialogHelper.GetImageFilter();
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The file is read only when this check returns true.
                        if (StiMaximumResourceSizeMessageBox.Check(this, ofd.FileName))
                        {
                            // The icon is stored as raw bytes, which PanelIcon_Paint draws and
                            // UseCustomIcon tests for null.
                            SelectedState.CustomIcon = StiImageHelper.TryBytesFromFile(ofd.FileName);
                            RefreshUiPanel();
                            RefreshImageAndStatus();
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception while checking or reading is reported through the
                        // exception provider instead of leaving the click handler.
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ButtonOpenCustomIcon_Click, but it fills CustomIconChecked. The preview
        /// panel draws and tests only CustomIcon, so this value does not change what the panel
        /// shows.
        /// </summary>
        private void ButtonOpenCustomIconChecked_Click(object sender, System.EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = StiFileDialogHelper.GetImageFilter();
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        if (StiMaximumResourceSizeMessageBox.Check(this, ofd.FileName))
                        {
                            SelectedState.CustomIconChecked = StiImageHelper.TryBytesFromFile(ofd.FileName);
                            RefreshUiPanel();
                            RefreshImageAndStatus();
                        }
                    }
                    catch (Exception exception)
                    {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the selected state's CustomIcon bytes in the preview panel with a frame, a grid
        /// and a repeated background.
        /// </summary>
        private void PanelIcon_Paint(object sender, PaintEventArgs e)
        {
            StiImageDialogPainter.Paint(panelCustomIcon, e.Graphics, SelectedState.CustomIcon, drawFrame: true, repeatBackground: true, gridImage: true, elliptical: true);
        }

        /// <summary>
        /// Double-clicking the preview opens the same file chooser as the open button.
        /// </summary>
        private void PanelIcon_DoubleClick(object sender, EventArgs e)
        {
            ButtonOpenCustomIcon_Click(sender, e);
        }

        /// <summary>
        /// Clearing CustomIcon makes UseCustomIcon false, so the refresh hides the preview panel.
        /// The element view is not invalidated here.
        /// </summary>
        private void ButtonRemoveCustomIcon_Click(object sender, EventArgs e)
        {
            SelectedState.CustomIcon = null;
            RefreshImageAndStatus();
        }

        /// <summary>
        /// Takes the first dropped file whose extension names an image type and uses it as the
        /// custom icon. Files are scanned in drop order and null entries are skipped. If that first
        /// image fails the size check, the loop stops without trying later files, so at most one
        /// file is applied. Example: dropping a .txt file followed by a .png file applies the .png.
        /// </summary>
        private void PanelIcon_DragDrop(object sender, DragEventArgs e)
        {
            var items = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (items != null)
            {
                foreach (var file in items.Where(f => f != null))
                {
                    // Lower-casing makes .PNG and .png count the same.
                    var extension = Path.GetExtension(file).ToLowerInvariant();
                    if (StiResourceTypeHelper.IsImageType(extension))
                    {
                        if (!StiMaximumResourceSizeMessageBox.Check(this, file))
                            break;

                        SelectedState.CustomIcon = StiImageHelper.TryBytesFromFile(file);
                        RefreshImageAndStatus();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the drop as allowed if any dropped file has an image extension and as refused
        /// otherwise. Data that is not a file drop leaves the effect untouched.
        /// </summary>
        private void PanelIcon_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                var items = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (items != null)
                {
                    foreach (var file in items.Where(f => f != null))
                    {
                        var extension = Path.GetExtension(file).ToLowerInvariant();

                        if (StiResourceTypeHelper.IsImageType(extension))
                        {
                            e.Effect = DragDropEffects.All;
                            return;
                        }
                    }
                }

                e.Effect = DragDropEffects.None;
            }
        }
        
        /// <summary>
        /// The icon picker's custom icon command opens the same file chooser as the panel's button.
        /// </summary>
        private void ButtonIcon_CustomIconClick(object sender, EventArgs e)
        {
            ButtonOpenCustomIcon_Click(sender, e);
        }

        /// <summary>
        /// For the checked-icon picker, the custom icon command routes to the CustomIconChecked
        /// loader.
        /// </summary>
        private void ButtonIconChecked_CustomIconClick(object sender, EventArgs e)
        {
            ButtonOpenCustomIconChecked_Click(sender, e);
        }

        /// <summary>
        /// Stores the picked font icon in the selected state and repaints. There is no locked
        /// check, so this also runs if the picker raises IconChanged when LoadOptionsFromState
        /// assigns its icon.
        /// </summary>
        private void ButtonIcon_IconChanged(object sender, EventArgs e)
        {
            SelectedState.Icon = buttonIcon.Icon;
            RefreshElementView();
        }

        private void ButtonIconChecked_IconChanged(object sender, EventArgs e)
        {
            SelectedState.IconChecked = buttonIconChecked.Icon;
            RefreshElementView();
        }

        /// <summary>
        /// Takes the alignment from whichever button is checked; if none is, the state keeps its
        /// value. There is no locked check, so checking a button during LoadOptionsFromState writes
        /// the same value back into the loaded state.
        /// </summary>
        private void RadioButtonHorAlignment_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonHorLeft.Checked) SelectedState.HorAlignment = StiTextHorAlignment.Left;
            if (radioButtonHorCenter.Checked) SelectedState.HorAlignment = StiTextHorAlignment.Center;
            if (radioButtonHorRight.Checked) SelectedState.HorAlignment = StiTextHorAlignment.Right;
            if (radioButtonHorWidth.Checked) SelectedState.HorAlignment = StiTextHorAlignment.Width;

            RefreshElementView();
        }

        /// <summary>
        /// Same rule as the horizontal handler, applied to the three vertical buttons.
        /// </summary>
        private void RadioButtonVerAlignment_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonVerTop.Checked) SelectedState.VertAlignment = StiVertAlignment.Top;
            if (radioButtonVerCenter.Checked) SelectedState.VertAlignment = StiVertAlignment.Center;
            if (radioButtonVerBottom.Checked) SelectedState.VertAlignment = StiVertAlignment.Bottom;

            RefreshElementView();
        }

        /// <summary>
        /// The four color handlers share one pattern: ignore changes while locked, otherwise
        /// rewrite all colors through WriteColors and repaint.
        /// </summary>
        private void ColorBoxIconColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (locked) return;
            WriteColors();
            RefreshElementView();
        }

        /// <summary>
        /// A border color change also rewrites the three nullable colors from their current
        /// controls, because WriteColors writes all four.
        /// </summary>
        private void ColorBoxBorderColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (locked) return;
            WriteColors();
            RefreshElementView();
        }

        private void ColorBoxBackColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (locked) return;
            WriteColors();
            RefreshElementView();
        }

        private void ColorBoxForeColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (locked) return;
            WriteColors();
            RefreshElementView();
        }

        /// <summary>
        /// Stores every keystroke into the state. There is no locked check, so loading a state
        /// writes its own text back unchanged.
        /// </summary>
        private void TextBoxText_TextChanged(object sender, EventArgs e)
        {
            SelectedState.Text = textBoxText.Text;
            RefreshElementView();
        }

        /// <summary>
        /// Shared by the All and None radio buttons. All four side toggles are set to whether All
        /// is checked, so choosing None clears them and choosing All sets them. locked keeps
        /// CheckBoxBorder_CheckedChanged from reacting to those four assignments. One click can
        /// raise this for both buttons, and each run computes the same sides.
        /// </summary>
        private void RadioButtonBorderAll_CheckedChanged(object sender, EventArgs e)
        {
            if (locked) return;
            locked = true;

            checkBoxBorderLeft.Checked = radioButtonBorderAll.Checked;
            checkBoxBorderTop.Checked = radioButtonBorderAll.Checked;
            checkBoxBorderRight.Checked = radioButtonBorderAll.Checked;
            checkBoxBorderBottom.Checked = radioButtonBorderAll.Checked;

            // Example: All checked gives Left|Top|Right|Bottom; None checked leaves
            // StiBorderSides.None.
            var sides = StiBorderSides.None;
            if (checkBoxBorderLeft.Checked) sides |= StiBorderSides.Left;
            if (checkBoxBorderTop.Checked) sides |= StiBorderSides.Top;
            if (checkBoxBorderRight.Checked) sides |= StiBorderSides.Right;
            if (checkBoxBorderBottom.Checked) sides |= StiBorderSides.Bottom;

            SelectedState.Border.Side = sides;
            RefreshElementView();

            locked = false;
        }

        /// <summary>
        /// Runs when a single side toggle changes. All is checked only when all four sides are on,
        /// and None only when all four are off; otherwise neither radio is checked. Example: Left
        /// and Top on gives sides Left|Top with both radios unchecked. locked stops the radio
        /// assignments from running RadioButtonBorderAll_CheckedChanged, which would otherwise set
        /// all four toggles to match All.
        /// </summary>
        private void CheckBoxBorder_CheckedChanged(object sender, EventArgs e)
        {
            if (locked) return;
            locked = true;

            radioButtonBorderAll.Checked =
                checkBoxBorderLeft.Checked &&
                checkBoxBorderTop.Checked &&
                checkBoxBorderRight.Checked &&
                checkBoxBorderBottom.Checked;

            radioButtonBorderNone.Checked =
                !checkBoxBorderLeft.Checked &&
                !checkBoxBorderTop.Checked &&
                !checkBoxBorderRight.Checked &&
                !checkBoxBorderBottom.Checked;

            var sides = StiBorderSides.None;
            if (checkBoxBorderLeft.Checked) sides |= StiBorderSides.Left;
            if (checkBoxBorderTop.Checked) sides |= StiBorderSides.Top;
            if (checkBoxBorderRight.Checked) sides |= StiBorderSides.Right;
            if (checkBoxBorderBottom.Checked) sides |= StiBorderSides.Bottom;

            SelectedState.Border.Side = sides;
            RefreshElementView();

            locked = false;
        }

        /// <summary>
        /// Parses the box on every change and stores whatever StiCornerRadius.TryParse returns,
        /// including for text it cannot read.
        /// </summary>
        private void TextBoxCornerRadius_TextChanged(object sender, EventArgs e)
        {
            SelectedState.CornerRadius = StiCornerRadius.TryParse(textBoxCornerRadius.Text);
            RefreshElementView();
        }

        /// <summary>
        /// Marks the menu item matching the width kept in buttonSize.Tag. A tag that is not a boxed
        /// double leaves the marks unchanged, and the comparison is exact, so a width of 2.5 marks
        /// no item.
        /// </summary>
        private void ButtonBorderSize_PopupOpen(object sender, EventArgs e)
        {
            if (!(buttonSize.Tag is double)) return;
            var size = (double)buttonSize.Tag;

            buttonSize1.Checked = size == 1;
            buttonSize2.Checked = size == 2;
            buttonSize3.Checked = size == 3;
            buttonSize4.Checked = size == 4;
            buttonSize5.Checked = size == 5;
        }

        /// <summary>
        /// Marks the menu item matching the pen style kept in buttonStyle.Tag; a tag of another
        /// type leaves the marks unchanged.
        /// </summary>
        private void ButtonBorderStyle_PopupOpen(object sender, EventArgs e)
        {
            if (!(buttonStyle.Tag is StiPenStyle)) return;
            var style = (StiPenStyle)buttonStyle.Tag;

            buttonSolidStyle.Checked = style == StiPenStyle.Solid;
            buttonDashStyle.Checked = style == StiPenStyle.Dash;
            buttonDashDotStyle.Checked = style == StiPenStyle.DashDot;
            buttonDashDotDotStyle.Checked = style == StiPenStyle.DashDotDot;
            buttonDotStyle.Checked = style == StiPenStyle.Dot;
            buttonDoubleStyle.Checked = style == StiPenStyle.Double;
            buttonNoneStyle.Checked = style == StiPenStyle.None;
        }

        /// <summary>
        /// Handles a width menu item: its tag, a boxed double set in the constructor, becomes the
        /// current width. The state, the picture and the view change only for widths 1 to 5, which
        /// have a picture.
        /// </summary>
        private void ButtonBorderSize_Click(object sender, EventArgs e)
        {
            var item = sender as Stimulsoft.Controls.Win.DotNetBar.ButtonItem;
            buttonSize.Tag = (double)item.Tag;
            var size = (double)buttonSize.Tag;

            var index = GetSizeIndex(size);
            if (index != -1)
            {
                buttonSize.Image = imageListSizes.Images[index].GetImage();
                SelectedState.Border.Size = size;
                RefreshElementView();
            }
        }

        /// <summary>
        /// Handles a pen style menu item the same way. Only styles GetStyleIndex knows reach the
        /// state and the view, though the tag is updated either way.
        /// </summary>
        private void ButtonBorderStyle_Click(object sender, EventArgs e)
        {
            var item = sender as Stimulsoft.Controls.Win.DotNetBar.ButtonItem;
            buttonStyle.Tag = (StiPenStyle)item.Tag;
            var style = (StiPenStyle)buttonStyle.Tag;

            var index = GetStyleIndex(style);
            if (index != -1)
            {
                buttonStyle.Image = imageListPenStyles.Images[index].GetImage();
                SelectedState.Border.Style = style;
                RefreshElementView();
            }
        }

        /// <summary>
        /// Runs for all ten lock toggles. It refreshes enablement first, then writes every Locked
        /// flag of the selected state as the inverse of its toggle, not only the one that changed.
        /// It is ignored while locked, so loading a state does not rewrite its flags.
        /// </summary>
        private void CheckBoxLocked_CheckedChanged(object sender, EventArgs e)
        {
            if (locked) return;

            RefreshLockedStates();
            var state = SelectedState;

            state.LockedText = !checkBoxLockedText.Checked;
            state.LockedTextAlignment = !checkBoxLockedTextAlignment.Checked;
            state.LockedFont = !checkBoxLockedFont.Checked;
            state.LockedBackColor = !checkBoxLockedBackColor.Checked;
            state.LockedBorder = !checkBoxLockedBorder.Checked;
            state.LockedCornerRadius = !checkBoxLockedCornerRadius.Checked;
            state.LockedForeColor = !checkBoxLockedForeColor.Checked;
            state.LockedIcon = !checkBoxLockedIcon.Checked;
            state.LockedIconAlignment = !checkBoxLockedIconAlignment.Checked;
            state.LockedIconColor = !checkBoxLockedIconColor.Checked;
        }

        /// <summary>
        /// Checking From Style disables the picker, and WriteColors stores null for that color;
        /// unchecking stores the picker's current color.
        /// </summary>
        private void CheckBoxForeColorFromStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (locked) return;
            colorBoxForeColor.Enabled = !checkBoxForeColorFromStyle.Checked;
            WriteColors();
            RefreshElementView();
        }

        private void CheckBoxBackColorFromStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (locked) return;
            colorBoxBackColor.Enabled = !checkBoxBackColorFromStyle.Checked;
            WriteColors();
            RefreshElementView();
        }

        private void CheckBoxIconColorFromStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (locked) return;
            colorBoxIconColor.Enabled = !checkBoxIconColorFromStyle.Checked;
            WriteColors();
            RefreshElementView();
        }

        /// <summary>
        /// Maps the chosen localized name back to an alignment by string comparison and stores it.
        /// An unmatched or empty selection leaves the state unchanged but still repaints. There is
        /// no locked check, so this also runs when LoadOptionsFromState changes the selection.
        /// </summary>
        private void ComboBoxIconAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = comboBoxIconAlignment.SelectedItem as string;
            if (item == LocIconAlignmentNone) SelectedState.IconAlignment = StiButtonIconAlignment.None;
            else if (item == LocIconAlignmentCenter) SelectedState.IconAlignment = StiButtonIconAlignment.Center;
            else if (item == LocIconAlignmentLeft) SelectedState.IconAlignment = StiButtonIconAlignment.Left;
            else if (item == LocIconAlignmentTop) SelectedState.IconAlignment = StiButtonIconAlignment.Top;
            else if (item == LocIconAlignmentRight) SelectedState.IconAlignment = StiButtonIconAlignment.Right;
            else if (item == LocIconAlignmentBottom) SelectedState.IconAlignment = StiButtonIconAlignment.Bottom;

            RefreshElementView();
            // Refreshes panel and toggle visibility after the change.
            CheckStatus();
        }

        #endregion

        /// <summary>
        /// Builds the dialog for one element: the snapshot first, then the menu item tags, images
        /// and captions, and finally the state list, whose initial selection loads the default
        /// state.
        /// </summary>
        public StiButtonVisualStatesEditorForm(StiButtonElement button)
        {
            this.InitializeNetCoreFont();
            DoubleBuffered = true;

            InitializeComponent();
            // When the form is opened in the forms designer, only the layout is built and no
            // element is touched.
            if (DesignMode) return;
            this.button = button;
            // The snapshot is taken before any control can write into the element, so it holds the
            // values to restore on cancel.
            resObject = button.SaveToJsonObject(Base.StiJsonSaveMode.Report);
            Designer = Report?.Designer?.DesignerControl as StiDesignerControl;

            // Tags are boxed doubles (1d rather than 1) because ButtonBorderSize_Click unboxes
            // them with a double cast, which would throw for a boxed int.
            buttonSize1.Tag = 1d;
            buttonSize2.Tag = 2d;
            buttonSize3.Tag = 3d;
            buttonSize4.Tag = 4d;
            buttonSize5.Tag = 5d;

            // Each style menu item carries its pen style, which ButtonBorderStyle_Click reads back
            // with an StiPenStyle cast.
            buttonSolidStyle.Tag = StiPenStyle.Solid;
            buttonDashStyle.Tag = StiPenStyle.Dash;
            buttonDashDotStyle.Tag = StiPenStyle.DashDot;
            buttonDashDotDotStyle.Tag = StiPenStyle.DashDotDot;
            buttonDotStyle.Tag = StiPenStyle.Dot;
            buttonDoubleStyle.Tag = StiPenStyle.Double;
            buttonNoneStyle.Tag = StiPenStyle.None;

            buttonSolidStyle.Tag = StiPenStyle.Solid;
            buttonDashStyle.Tag = StiPenStyle.Dash;
            buttonDashDotStyle.Tag = StiPenStyle.DashDot;
            buttonDashDotDotStyle.Tag = StiPenStyle.DashDotDot;
            buttonDotStyle.Tag = StiPenStyle.Dot;
            buttonDoubleStyle.Tag = StiPenStyle.Double;
            buttonNoneStyle.Tag = StiPenStyle.None;

            buttonStyle.DropArrowShift = 4;

            // DoScaling fills imageListLock before any toggle shows an image, Localize fills the
            // icon alignment combo, and Build then selects the default state, which loads the
            // controls.
            DoScaling();
            Localize();
            Build();

            ShowIcon = false;

            CheckStatus();
        }

        #region Event overrides
        /// <summary>
        /// After the base load, a one-shot 200 ms timer moves focus to the text box with the caret
        /// at the end. The timer stops and disposes itself on its first tick.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var timer = new Timer { Interval = 200 };
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                timer.Dispose();
                textBoxText.Focus();
                textBoxText.SelectionStart = textBoxText.Text.Length;
            };
            timer.Start();

            CheckStatus();
        }

        /// <summary>
        /// Runs the closing logic once, under a lock shared with inplace editor forms and guarded
        /// by IsFormClosed. Without an OK result, the element's visual states are replaced by a
        /// fresh set and the saved JSON is loaded back, which undoes every live edit. With OK, the
        /// designer is refreshed. In both cases the element's action helper is then shown when both
        /// element and designer exist.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (IsFormClosed)
                    return;

                IsFormClosed = true;

                if (DialogResult != DialogResult.OK)
                {
                    button.VisualStates = new StiButtonVisualStates();
                    if (resObject != null) button.LoadFromJsonObject(resObject);
                    RefreshElementView();
                }
                else Designer.Refresh();

                if (button != null && Designer != null) StiElementActionHelper.Show(button, Designer);
            }
        }

        /// <summary>
        /// Escape closes without setting OK, so OnFormClosed reverts the element.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Setting OK before closing is what makes OnFormClosed keep the edits.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without OK, which reverts the edits in OnFormClosed.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Disposes the component container that holds the image lists and tooltip, then lets the
        /// base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout built by the forms designer. Several controls share handlers: both border radios
        /// use RadioButtonBorderAll_CheckedChanged, the four side toggles use
        /// CheckBoxBorder_CheckedChanged, and all ten lock toggles use
        /// CheckBoxLocked_CheckedChanged. The size and style menu items also share click handlers.
        /// The image lists load from the form's resources, and DoScaling later rebuilds the lock
        /// list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiButtonVisualStatesEditorForm));
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.listBoxItems = new Stimulsoft.Report.Chart.Design.StiStringListBox();
            this.radioButtonVerBottom = new Stimulsoft.Controls.StiOperationRadioButton();
            this.radioButtonVerCenter = new Stimulsoft.Controls.StiOperationRadioButton();
            this.radioButtonHorRight = new Stimulsoft.Controls.StiOperationRadioButton();
            this.radioButtonVerTop = new Stimulsoft.Controls.StiOperationRadioButton();
            this.radioButtonHorCenter = new Stimulsoft.Controls.StiOperationRadioButton();
            this.radioButtonHorLeft = new Stimulsoft.Controls.StiOperationRadioButton();
            this.textBoxFont = new Stimulsoft.Controls.StiButtonEdit();
            this.colorBoxForeColor = new Stimulsoft.Report.Design.Components.StiColorBoxXF();
            this.labelFont = new System.Windows.Forms.Label();
            this.labelForeColor = new System.Windows.Forms.Label();
            this.labelTextAlignment = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.buttonSize = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.buttonSize1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize2 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize3 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize4 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize5 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.colorBoxBorderColor = new Stimulsoft.Report.Design.Components.StiColorBoxXF();
            this.radioButtonBorderNone = new Stimulsoft.Controls.StiOperationRadioButton();
            this.radioButtonBorderAll = new Stimulsoft.Controls.StiOperationRadioButton();
            this.checkBoxBorderBottom = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxBorderRight = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxBorderTop = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxBorderLeft = new Stimulsoft.Controls.StiOperationCheckBox();
            this.textBoxCornerRadius = new Stimulsoft.Controls.StiTextBox();
            this.colorBoxBackColor = new Stimulsoft.Report.Design.Components.StiColorBoxXF();
            this.labelBackColor = new System.Windows.Forms.Label();
            this.labelCornerRadius = new System.Windows.Forms.Label();
            this.panelCustomIcon = new System.Windows.Forms.Panel();
            this.buttonOpenCustomIcon = new Stimulsoft.Controls.StiOperationButton();
            this.buttonRemoveCustomIcon = new Stimulsoft.Controls.StiOperationButton();
            this.buttonIcon = new Stimulsoft.Report.Design.Components.FontIcons.StiFontIconSelectionButton();
            this.stiGroupLine2 = new Stimulsoft.Controls.StiGroupLine();
            this.stiGroupLine3 = new Stimulsoft.Controls.StiGroupLine();
            this.labelBorder = new System.Windows.Forms.Label();
            this.colorBoxIconColor = new Stimulsoft.Report.Design.Components.StiColorBoxXF();
            this.labelIconColor = new System.Windows.Forms.Label();
            this.checkBoxIconColorFromStyle = new System.Windows.Forms.CheckBox();
            this.buttonIconChecked = new Stimulsoft.Report.Design.Components.FontIcons.StiFontIconSelectionButton();
            this.labelIconChecked = new System.Windows.Forms.Label();
            this.panelHorAlignment = new System.Windows.Forms.Panel();
            this.radioButtonHorWidth = new Stimulsoft.Controls.StiOperationRadioButton();
            this.panelVerAlignment = new System.Windows.Forms.Panel();
            this.panelBorder1 = new System.Windows.Forms.Panel();
            this.panelBorder2 = new System.Windows.Forms.Panel();
            this.imageListSizes = new System.Windows.Forms.ImageList(this.components);
            this.buttonStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.buttonSolidStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDashStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDashDotStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDashDotDotStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDotStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDoubleStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonNoneStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.imageListPenStyles = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxLockedBorder = new Stimulsoft.Controls.StiOperationCheckBox();
            this.imageListLock = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxLockedBackColor = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxLockedCornerRadius = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxLockedText = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxLockedForeColor = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxLockedTextAlignment = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxLockedIcon = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxLockedIconColor = new Stimulsoft.Controls.StiOperationCheckBox();
            this.checkBoxForeColorFromStyle = new System.Windows.Forms.CheckBox();
            this.checkBoxBackColorFromStyle = new System.Windows.Forms.CheckBox();
            this.comboBoxIconAlignment = new Stimulsoft.Controls.StiComboBox();
            this.labelIconAlignment = new System.Windows.Forms.Label();
            this.checkBoxLockedFont = new Stimulsoft.Controls.StiOperationCheckBox();
            this.textBoxText = new Stimulsoft.Controls.StiButtonEdit();
            this.labelIcon = new System.Windows.Forms.Label();
            this.checkBoxLockedIconAlignment = new Stimulsoft.Controls.StiOperationCheckBox();
            this.stiGroupLine1.SuspendLayout();
            this.panelCustomIcon.SuspendLayout();
            this.panelHorAlignment.SuspendLayout();
            this.panelVerAlignment.SuspendLayout();
            this.panelBorder1.SuspendLayout();
            this.panelBorder2.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.White;
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = Stimulsoft.Controls.StiLineStyle.Default;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 1065);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(1044, 88);
            this.stiGroupLine1.TabIndex = 32;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(872, 23);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 46);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(708, 23);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 46);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // listBoxItems
            // 
            this.listBoxItems.AllowDrop = true;
            this.listBoxItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.listBoxItems.Location = new System.Drawing.Point(24, 23);
            this.listBoxItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new System.Drawing.Size(226, 1016);
            this.listBoxItems.TabIndex = 0;
            this.listBoxItems.SelectedIndexChanged += new System.EventHandler(this.ListBoxItems_SelectedIndexChanged);
            // 
            // radioButtonVerBottom
            // 
            this.radioButtonVerBottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonVerBottom.FlatAppearance.BorderSize = 0;
            this.radioButtonVerBottom.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonVerBottom.Image")));
            this.radioButtonVerBottom.Location = new System.Drawing.Point(118, 0);
            this.radioButtonVerBottom.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonVerBottom.Name = "radioButtonVerBottom";
            this.radioButtonVerBottom.Size = new System.Drawing.Size(50, 50);
            this.radioButtonVerBottom.TabIndex = 2;
            this.radioButtonVerBottom.UseVisualStyleBackColor = true;
            this.radioButtonVerBottom.CheckedChanged += new System.EventHandler(this.RadioButtonVerAlignment_CheckedChanged);
            // 
            // radioButtonVerCenter
            // 
            this.radioButtonVerCenter.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonVerCenter.FlatAppearance.BorderSize = 0;
            this.radioButtonVerCenter.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonVerCenter.Image")));
            this.radioButtonVerCenter.Location = new System.Drawing.Point(60, 0);
            this.radioButtonVerCenter.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonVerCenter.Name = "radioButtonVerCenter";
            this.radioButtonVerCenter.Size = new System.Drawing.Size(50, 50);
            this.radioButtonVerCenter.TabIndex = 1;
            this.radioButtonVerCenter.UseVisualStyleBackColor = true;
            this.radioButtonVerCenter.CheckedChanged += new System.EventHandler(this.RadioButtonVerAlignment_CheckedChanged);
            // 
            // radioButtonHorRight
            // 
            this.radioButtonHorRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonHorRight.FlatAppearance.BorderSize = 0;
            this.radioButtonHorRight.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonHorRight.Image")));
            this.radioButtonHorRight.Location = new System.Drawing.Point(118, 0);
            this.radioButtonHorRight.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonHorRight.Name = "radioButtonHorRight";
            this.radioButtonHorRight.Size = new System.Drawing.Size(50, 50);
            this.radioButtonHorRight.TabIndex = 2;
            this.radioButtonHorRight.UseVisualStyleBackColor = true;
            this.radioButtonHorRight.CheckedChanged += new System.EventHandler(this.RadioButtonHorAlignment_CheckedChanged);
            // 
            // radioButtonVerTop
            // 
            this.radioButtonVerTop.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonVerTop.FlatAppearance.BorderSize = 0;
            this.radioButtonVerTop.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonVerTop.Image")));
            this.radioButtonVerTop.Location = new System.Drawing.Point(0, 0);
            this.radioButtonVerTop.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonVerTop.Name = "radioButtonVerTop";
            this.radioButtonVerTop.Size = new System.Drawing.Size(50, 50);
            this.radioButtonVerTop.TabIndex = 0;
            this.radioButtonVerTop.UseVisualStyleBackColor = true;
            this.radioButtonVerTop.CheckedChanged += new System.EventHandler(this.RadioButtonVerAlignment_CheckedChanged);
            // 
            // radioButtonHorCenter
            // 
            this.radioButtonHorCenter.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonHorCenter.FlatAppearance.BorderSize = 0;
            this.radioButtonHorCenter.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonHorCenter.Image")));
            this.radioButtonHorCenter.Location = new System.Drawing.Point(60, 0);
            this.radioButtonHorCenter.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonHorCenter.Name = "radioButtonHorCenter";
            this.radioButtonHorCenter.Size = new System.Drawing.Size(50, 50);
            this.radioButtonHorCenter.TabIndex = 1;
            this.radioButtonHorCenter.UseVisualStyleBackColor = true;
            this.radioButtonHorCenter.CheckedChanged += new System.EventHandler(this.RadioButtonHorAlignment_CheckedChanged);
            // 
            // radioButtonHorLeft
            // 
            this.radioButtonHorLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonHorLeft.FlatAppearance.BorderSize = 0;
            this.radioButtonHorLeft.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonHorLeft.Image")));
            this.radioButtonHorLeft.Location = new System.Drawing.Point(0, 0);
            this.radioButtonHorLeft.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonHorLeft.Name = "radioButtonHorLeft";
            this.radioButtonHorLeft.Size = new System.Drawing.Size(50, 50);
            this.radioButtonHorLeft.TabIndex = 0;
            this.radioButtonHorLeft.UseVisualStyleBackColor = true;
            this.radioButtonHorLeft.CheckedChanged += new System.EventHandler(this.RadioButtonHorAlignment_CheckedChanged);
            // 
            // textBoxFont
            // 
            this.textBoxFont.AllowEscape = false;
            this.textBoxFont.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFont.ButtonBitmap = ((System.Drawing.Image)(resources.GetObject("textBoxFont.ButtonBitmap")));
            this.textBoxFont.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("textBoxFont.ButtonIcon")));
            this.textBoxFont.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBoxFont.Hint = null;
            this.textBoxFont.Location = new System.Drawing.Point(516, 90);
            this.textBoxFont.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxFont.Name = "textBoxFont";
            this.textBoxFont.ReadOnly = true;
            this.textBoxFont.Size = new System.Drawing.Size(440, 42);
            this.textBoxFont.TabIndex = 3;
            this.textBoxFont.ButtonClick += new System.EventHandler(this.TextBoxFont_ButtonClick);
            // 
            // colorBoxForeColor
            // 
            this.colorBoxForeColor.BackColor = System.Drawing.SystemColors.Window;
            this.colorBoxForeColor.ButtonBitmap = null;
            this.colorBoxForeColor.Flat = false;
            this.colorBoxForeColor.Hint = null;
            this.colorBoxForeColor.Location = new System.Drawing.Point(516, 155);
            this.colorBoxForeColor.Margin = new System.Windows.Forms.Padding(6);
            this.colorBoxForeColor.Name = "colorBoxForeColor";
            this.colorBoxForeColor.SelectedColor = System.Drawing.Color.Transparent;
            this.colorBoxForeColor.Size = new System.Drawing.Size(238, 42);
            this.colorBoxForeColor.TabIndex = 5;
            this.colorBoxForeColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxForeColor_SelectedColorChanged);
            // 
            // labelFont
            // 
            this.labelFont.AutoEllipsis = true;
            this.labelFont.ForeColor = System.Drawing.Color.DimGray;
            this.labelFont.Location = new System.Drawing.Point(274, 88);
            this.labelFont.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(228, 44);
            this.labelFont.TabIndex = 40;
            this.labelFont.Text = "Font";
            this.labelFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelForeColor
            // 
            this.labelForeColor.AutoEllipsis = true;
            this.labelForeColor.ForeColor = System.Drawing.Color.DimGray;
            this.labelForeColor.Location = new System.Drawing.Point(274, 161);
            this.labelForeColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelForeColor.Name = "labelForeColor";
            this.labelForeColor.Size = new System.Drawing.Size(228, 35);
            this.labelForeColor.TabIndex = 40;
            this.labelForeColor.Text = "Fore Color";
            this.labelForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTextAlignment
            // 
            this.labelTextAlignment.AutoEllipsis = true;
            this.labelTextAlignment.ForeColor = System.Drawing.Color.DimGray;
            this.labelTextAlignment.Location = new System.Drawing.Point(274, 228);
            this.labelTextAlignment.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelTextAlignment.Name = "labelTextAlignment";
            this.labelTextAlignment.Size = new System.Drawing.Size(236, 98);
            this.labelTextAlignment.TabIndex = 40;
            this.labelTextAlignment.Text = "Text Alignment";
            // 
            // labelText
            // 
            this.labelText.AutoEllipsis = true;
            this.labelText.ForeColor = System.Drawing.Color.DimGray;
            this.labelText.Location = new System.Drawing.Point(274, 25);
            this.labelText.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(228, 37);
            this.labelText.TabIndex = 38;
            this.labelText.Text = "Text";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSize
            // 
            this.buttonSize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSize.AutoExpandOnClick = true;
            this.buttonSize.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Office2016Black;
            this.buttonSize.Location = new System.Drawing.Point(764, 580);
            this.buttonSize.LockClosePopup = false;
            this.buttonSize.Margin = new System.Windows.Forms.Padding(6);
            this.buttonSize.Name = "buttonSize";
            this.buttonSize.Size = new System.Drawing.Size(90, 42);
            this.buttonSize.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonSize1,
            this.buttonSize2,
            this.buttonSize3,
            this.buttonSize4,
            this.buttonSize5});
            this.buttonSize.TabIndex = 20;
            this.buttonSize.TabStop = false;
            this.buttonSize.PopupOpen += new System.EventHandler(this.ButtonBorderSize_PopupOpen);
            // 
            // buttonSize1
            // 
            this.buttonSize1.GlobalItem = false;
            this.buttonSize1.ImagePaddingHorizontal = 16;
            this.buttonSize1.ImagePaddingVertical = 12;
            this.buttonSize1.LockImageState = false;
            this.buttonSize1.Name = "buttonSize1";
            this.buttonSize1.Text = "1";
            this.buttonSize1.Click += new System.EventHandler(this.ButtonBorderSize_Click);
            // 
            // buttonSize2
            // 
            this.buttonSize2.GlobalItem = false;
            this.buttonSize2.ImagePaddingHorizontal = 16;
            this.buttonSize2.ImagePaddingVertical = 12;
            this.buttonSize2.LockImageState = false;
            this.buttonSize2.Name = "buttonSize2";
            this.buttonSize2.Text = "2";
            this.buttonSize2.Click += new System.EventHandler(this.ButtonBorderSize_Click);
            // 
            // buttonSize3
            // 
            this.buttonSize3.GlobalItem = false;
            this.buttonSize3.ImagePaddingHorizontal = 16;
            this.buttonSize3.ImagePaddingVertical = 12;
            this.buttonSize3.LockImageState = false;
            this.buttonSize3.Name = "buttonSize3";
            this.buttonSize3.Text = "3";
            this.buttonSize3.Click += new System.EventHandler(this.ButtonBorderSize_Click);
            // 
            // buttonSize4
            // 
            this.buttonSize4.GlobalItem = false;
            this.buttonSize4.ImagePaddingHorizontal = 16;
            this.buttonSize4.ImagePaddingVertical = 12;
            this.buttonSize4.LockImageState = false;
            this.buttonSize4.Name = "buttonSize4";
            this.buttonSize4.Text = "4";
            this.buttonSize4.Click += new System.EventHandler(this.ButtonBorderSize_Click);
            // 
            // buttonSize5
            // 
            this.buttonSize5.GlobalItem = false;
            this.buttonSize5.ImagePaddingHorizontal = 16;
            this.buttonSize5.ImagePaddingVertical = 12;
            this.buttonSize5.LockImageState = false;
            this.buttonSize5.Name = "buttonSize5";
            this.buttonSize5.Text = "5";
            this.buttonSize5.Click += new System.EventHandler(this.ButtonBorderSize_Click);
            // 
            // colorBoxBorderColor
            // 
            this.colorBoxBorderColor.BackColor = System.Drawing.SystemColors.Window;
            this.colorBoxBorderColor.ButtonBitmap = null;
            this.colorBoxBorderColor.Flat = false;
            this.colorBoxBorderColor.Hint = null;
            this.colorBoxBorderColor.Location = new System.Drawing.Point(516, 580);
            this.colorBoxBorderColor.Margin = new System.Windows.Forms.Padding(6);
            this.colorBoxBorderColor.Name = "colorBoxBorderColor";
            this.colorBoxBorderColor.SelectedColor = System.Drawing.Color.Transparent;
            this.colorBoxBorderColor.Size = new System.Drawing.Size(238, 42);
            this.colorBoxBorderColor.TabIndex = 19;
            this.colorBoxBorderColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxBorderColor_SelectedColorChanged);
            // 
            // radioButtonBorderNone
            // 
            this.radioButtonBorderNone.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonBorderNone.FlatAppearance.BorderSize = 0;
            this.radioButtonBorderNone.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonBorderNone.Image")));
            this.radioButtonBorderNone.Location = new System.Drawing.Point(60, 0);
            this.radioButtonBorderNone.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonBorderNone.Name = "radioButtonBorderNone";
            this.radioButtonBorderNone.Size = new System.Drawing.Size(50, 50);
            this.radioButtonBorderNone.TabIndex = 1;
            this.radioButtonBorderNone.UseVisualStyleBackColor = true;
            this.radioButtonBorderNone.CheckedChanged += new System.EventHandler(this.RadioButtonBorderAll_CheckedChanged);
            // 
            // radioButtonBorderAll
            // 
            this.radioButtonBorderAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonBorderAll.Checked = true;
            this.radioButtonBorderAll.FlatAppearance.BorderSize = 0;
            this.radioButtonBorderAll.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonBorderAll.Image")));
            this.radioButtonBorderAll.Location = new System.Drawing.Point(0, 0);
            this.radioButtonBorderAll.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonBorderAll.Name = "radioButtonBorderAll";
            this.radioButtonBorderAll.Size = new System.Drawing.Size(50, 50);
            this.radioButtonBorderAll.TabIndex = 0;
            this.radioButtonBorderAll.TabStop = true;
            this.radioButtonBorderAll.UseVisualStyleBackColor = true;
            this.radioButtonBorderAll.CheckedChanged += new System.EventHandler(this.RadioButtonBorderAll_CheckedChanged);
            // 
            // checkBoxBorderBottom
            // 
            this.checkBoxBorderBottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBorderBottom.FlatAppearance.BorderSize = 0;
            this.checkBoxBorderBottom.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxBorderBottom.Image")));
            this.checkBoxBorderBottom.Location = new System.Drawing.Point(180, 0);
            this.checkBoxBorderBottom.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxBorderBottom.Name = "checkBoxBorderBottom";
            this.checkBoxBorderBottom.Size = new System.Drawing.Size(50, 50);
            this.checkBoxBorderBottom.TabIndex = 3;
            this.checkBoxBorderBottom.UseVisualStyleBackColor = true;
            this.checkBoxBorderBottom.CheckedChanged += new System.EventHandler(this.CheckBoxBorder_CheckedChanged);
            // 
            // checkBoxBorderRight
            // 
            this.checkBoxBorderRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBorderRight.FlatAppearance.BorderSize = 0;
            this.checkBoxBorderRight.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxBorderRight.Image")));
            this.checkBoxBorderRight.Location = new System.Drawing.Point(120, 0);
            this.checkBoxBorderRight.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxBorderRight.Name = "checkBoxBorderRight";
            this.checkBoxBorderRight.Size = new System.Drawing.Size(50, 50);
            this.checkBoxBorderRight.TabIndex = 2;
            this.checkBoxBorderRight.UseVisualStyleBackColor = true;
            this.checkBoxBorderRight.CheckedChanged += new System.EventHandler(this.CheckBoxBorder_CheckedChanged);
            // 
            // checkBoxBorderTop
            // 
            this.checkBoxBorderTop.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBorderTop.FlatAppearance.BorderSize = 0;
            this.checkBoxBorderTop.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxBorderTop.Image")));
            this.checkBoxBorderTop.Location = new System.Drawing.Point(60, 0);
            this.checkBoxBorderTop.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxBorderTop.Name = "checkBoxBorderTop";
            this.checkBoxBorderTop.Size = new System.Drawing.Size(50, 50);
            this.checkBoxBorderTop.TabIndex = 1;
            this.checkBoxBorderTop.UseVisualStyleBackColor = true;
            this.checkBoxBorderTop.CheckedChanged += new System.EventHandler(this.CheckBoxBorder_CheckedChanged);
            // 
            // checkBoxBorderLeft
            // 
            this.checkBoxBorderLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBorderLeft.Checked = true;
            this.checkBoxBorderLeft.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBorderLeft.FlatAppearance.BorderSize = 0;
            this.checkBoxBorderLeft.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxBorderLeft.Image")));
            this.checkBoxBorderLeft.Location = new System.Drawing.Point(0, 0);
            this.checkBoxBorderLeft.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxBorderLeft.Name = "checkBoxBorderLeft";
            this.checkBoxBorderLeft.Size = new System.Drawing.Size(50, 50);
            this.checkBoxBorderLeft.TabIndex = 0;
            this.checkBoxBorderLeft.UseVisualStyleBackColor = true;
            this.checkBoxBorderLeft.CheckedChanged += new System.EventHandler(this.CheckBoxBorder_CheckedChanged);
            // 
            // textBoxCornerRadius
            // 
            this.textBoxCornerRadius.BackColor = System.Drawing.Color.White;
            this.textBoxCornerRadius.Hint = null;
            this.textBoxCornerRadius.Location = new System.Drawing.Point(516, 441);
            this.textBoxCornerRadius.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxCornerRadius.Name = "textBoxCornerRadius";
            this.textBoxCornerRadius.Size = new System.Drawing.Size(238, 42);
            this.textBoxCornerRadius.TabIndex = 14;
            this.textBoxCornerRadius.TextChanged += new System.EventHandler(this.TextBoxCornerRadius_TextChanged);
            // 
            // colorBoxBackColor
            // 
            this.colorBoxBackColor.BackColor = System.Drawing.SystemColors.Window;
            this.colorBoxBackColor.ButtonBitmap = null;
            this.colorBoxBackColor.Flat = false;
            this.colorBoxBackColor.Hint = null;
            this.colorBoxBackColor.Location = new System.Drawing.Point(516, 376);
            this.colorBoxBackColor.Margin = new System.Windows.Forms.Padding(6);
            this.colorBoxBackColor.Name = "colorBoxBackColor";
            this.colorBoxBackColor.SelectedColor = System.Drawing.Color.Transparent;
            this.colorBoxBackColor.Size = new System.Drawing.Size(238, 42);
            this.colorBoxBackColor.TabIndex = 11;
            this.colorBoxBackColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxBackColor_SelectedColorChanged);
            // 
            // labelBackColor
            // 
            this.labelBackColor.AutoEllipsis = true;
            this.labelBackColor.ForeColor = System.Drawing.Color.DimGray;
            this.labelBackColor.Location = new System.Drawing.Point(274, 378);
            this.labelBackColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelBackColor.Name = "labelBackColor";
            this.labelBackColor.Size = new System.Drawing.Size(228, 35);
            this.labelBackColor.TabIndex = 40;
            this.labelBackColor.Text = "Back Color";
            this.labelBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCornerRadius
            // 
            this.labelCornerRadius.AutoEllipsis = true;
            this.labelCornerRadius.ForeColor = System.Drawing.Color.DimGray;
            this.labelCornerRadius.Location = new System.Drawing.Point(274, 443);
            this.labelCornerRadius.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelCornerRadius.Name = "labelCornerRadius";
            this.labelCornerRadius.Size = new System.Drawing.Size(228, 38);
            this.labelCornerRadius.TabIndex = 38;
            this.labelCornerRadius.Text = "Corner Radius";
            this.labelCornerRadius.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelCustomIcon
            // 
            this.panelCustomIcon.AllowDrop = true;
            this.panelCustomIcon.Controls.Add(this.buttonOpenCustomIcon);
            this.panelCustomIcon.Controls.Add(this.buttonRemoveCustomIcon);
            this.panelCustomIcon.Location = new System.Drawing.Point(274, 876);
            this.panelCustomIcon.Margin = new System.Windows.Forms.Padding(4);
            this.panelCustomIcon.Name = "panelCustomIcon";
            this.panelCustomIcon.Size = new System.Drawing.Size(688, 163);
            this.panelCustomIcon.TabIndex = 31;
            this.panelCustomIcon.DragDrop += new System.Windows.Forms.DragEventHandler(this.PanelIcon_DragDrop);
            this.panelCustomIcon.DragOver += new System.Windows.Forms.DragEventHandler(this.PanelIcon_DragOver);
            this.panelCustomIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelIcon_Paint);
            this.panelCustomIcon.DoubleClick += new System.EventHandler(this.PanelIcon_DoubleClick);
            // 
            // buttonOpenCustomIcon
            // 
            this.buttonOpenCustomIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenCustomIcon.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenCustomIcon.Image")));
            this.buttonOpenCustomIcon.Location = new System.Drawing.Point(628, 10);
            this.buttonOpenCustomIcon.Margin = new System.Windows.Forms.Padding(4);
            this.buttonOpenCustomIcon.Name = "buttonOpenCustomIcon";
            this.buttonOpenCustomIcon.Size = new System.Drawing.Size(48, 48);
            this.buttonOpenCustomIcon.TabIndex = 0;
            this.buttonOpenCustomIcon.TabStop = false;
            this.buttonOpenCustomIcon.UseVisualStyleBackColor = true;
            this.buttonOpenCustomIcon.Click += new System.EventHandler(this.ButtonOpenCustomIcon_Click);
            // 
            // buttonRemoveCustomIcon
            // 
            this.buttonRemoveCustomIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveCustomIcon.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveCustomIcon.Image")));
            this.buttonRemoveCustomIcon.Location = new System.Drawing.Point(628, 67);
            this.buttonRemoveCustomIcon.Margin = new System.Windows.Forms.Padding(4);
            this.buttonRemoveCustomIcon.Name = "buttonRemoveCustomIcon";
            this.buttonRemoveCustomIcon.Size = new System.Drawing.Size(48, 48);
            this.buttonRemoveCustomIcon.TabIndex = 1;
            this.buttonRemoveCustomIcon.TabStop = false;
            this.buttonRemoveCustomIcon.UseVisualStyleBackColor = true;
            this.buttonRemoveCustomIcon.Click += new System.EventHandler(this.ButtonRemoveCustomIcon_Click);
            // 
            // buttonIcon
            // 
            this.buttonIcon.Icon = Stimulsoft.Report.Helpers.StiFontIcons.None;
            this.buttonIcon.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.buttonIcon.Location = new System.Drawing.Point(516, 806);
            this.buttonIcon.Margin = new System.Windows.Forms.Padding(6);
            this.buttonIcon.Name = "buttonIcon";
            this.buttonIcon.ShowCustomIcon = true;
            this.buttonIcon.ShowEmptyIcon = false;
            this.buttonIcon.Size = new System.Drawing.Size(162, 48);
            this.buttonIcon.TabIndex = 27;
            this.buttonIcon.CustomIconClick += new System.EventHandler(this.ButtonIcon_CustomIconClick);
            this.buttonIcon.IconChanged += new System.EventHandler(this.ButtonIcon_IconChanged);
            // 
            // stiGroupLine2
            // 
            this.stiGroupLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stiGroupLine2.BackColor = System.Drawing.Color.White;
            this.stiGroupLine2.LinePosition = Stimulsoft.Controls.StiLinePosition.Center;
            this.stiGroupLine2.LineStyle = Stimulsoft.Controls.StiLineStyle.Default;
            this.stiGroupLine2.Location = new System.Drawing.Point(274, 351);
            this.stiGroupLine2.Margin = new System.Windows.Forms.Padding(4);
            this.stiGroupLine2.Name = "stiGroupLine2";
            this.stiGroupLine2.Size = new System.Drawing.Size(748, 4);
            this.stiGroupLine2.TabIndex = 50;
            // 
            // stiGroupLine3
            // 
            this.stiGroupLine3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stiGroupLine3.BackColor = System.Drawing.Color.White;
            this.stiGroupLine3.LinePosition = Stimulsoft.Controls.StiLinePosition.Center;
            this.stiGroupLine3.LineStyle = Stimulsoft.Controls.StiLineStyle.Default;
            this.stiGroupLine3.Location = new System.Drawing.Point(274, 647);
            this.stiGroupLine3.Margin = new System.Windows.Forms.Padding(4);
            this.stiGroupLine3.Name = "stiGroupLine3";
            this.stiGroupLine3.Size = new System.Drawing.Size(748, 4);
            this.stiGroupLine3.TabIndex = 57;
            // 
            // labelBorder
            // 
            this.labelBorder.AutoEllipsis = true;
            this.labelBorder.ForeColor = System.Drawing.Color.DimGray;
            this.labelBorder.Location = new System.Drawing.Point(274, 510);
            this.labelBorder.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelBorder.Name = "labelBorder";
            this.labelBorder.Size = new System.Drawing.Size(228, 38);
            this.labelBorder.TabIndex = 38;
            this.labelBorder.Text = "Border";
            this.labelBorder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colorBoxIconColor
            // 
            this.colorBoxIconColor.BackColor = System.Drawing.SystemColors.Window;
            this.colorBoxIconColor.ButtonBitmap = null;
            this.colorBoxIconColor.Flat = false;
            this.colorBoxIconColor.Hint = null;
            this.colorBoxIconColor.Location = new System.Drawing.Point(516, 741);
            this.colorBoxIconColor.Margin = new System.Windows.Forms.Padding(6);
            this.colorBoxIconColor.Name = "colorBoxIconColor";
            this.colorBoxIconColor.SelectedColor = System.Drawing.Color.Transparent;
            this.colorBoxIconColor.Size = new System.Drawing.Size(238, 42);
            this.colorBoxIconColor.TabIndex = 24;
            this.colorBoxIconColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxIconColor_SelectedColorChanged);
            // 
            // labelIconColor
            // 
            this.labelIconColor.AutoEllipsis = true;
            this.labelIconColor.ForeColor = System.Drawing.Color.DimGray;
            this.labelIconColor.Location = new System.Drawing.Point(274, 745);
            this.labelIconColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelIconColor.Name = "labelIconColor";
            this.labelIconColor.Size = new System.Drawing.Size(228, 35);
            this.labelIconColor.TabIndex = 58;
            this.labelIconColor.Text = "Icon Color";
            this.labelIconColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxIconColorFromStyle
            // 
            this.checkBoxIconColorFromStyle.Location = new System.Drawing.Point(762, 741);
            this.checkBoxIconColorFromStyle.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxIconColorFromStyle.Name = "checkBoxIconColorFromStyle";
            this.checkBoxIconColorFromStyle.Size = new System.Drawing.Size(200, 42);
            this.checkBoxIconColorFromStyle.TabIndex = 25;
            this.checkBoxIconColorFromStyle.Text = "From Style";
            this.checkBoxIconColorFromStyle.UseVisualStyleBackColor = true;
            this.checkBoxIconColorFromStyle.CheckedChanged += new System.EventHandler(this.CheckBoxIconColorFromStyle_CheckedChanged);
            // 
            // buttonIconChecked
            // 
            this.buttonIconChecked.Icon = Stimulsoft.Report.Helpers.StiFontIcons.None;
            this.buttonIconChecked.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.buttonIconChecked.Location = new System.Drawing.Point(799, 806);
            this.buttonIconChecked.Margin = new System.Windows.Forms.Padding(6);
            this.buttonIconChecked.Name = "buttonIconChecked";
            this.buttonIconChecked.ShowCustomIcon = true;
            this.buttonIconChecked.ShowEmptyIcon = false;
            this.buttonIconChecked.Size = new System.Drawing.Size(162, 48);
            this.buttonIconChecked.TabIndex = 29;
            this.buttonIconChecked.CustomIconClick += new System.EventHandler(this.ButtonIconChecked_CustomIconClick);
            this.buttonIconChecked.IconChanged += new System.EventHandler(this.ButtonIconChecked_IconChanged);
            // 
            // labelIconChecked
            // 
            this.labelIconChecked.ForeColor = System.Drawing.Color.DimGray;
            this.labelIconChecked.Location = new System.Drawing.Point(687, 808);
            this.labelIconChecked.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIconChecked.Name = "labelIconChecked";
            this.labelIconChecked.Size = new System.Drawing.Size(178, 48);
            this.labelIconChecked.TabIndex = 28;
            this.labelIconChecked.Text = "IconChecked";
            this.labelIconChecked.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelHorAlignment
            // 
            this.panelHorAlignment.Controls.Add(this.radioButtonHorWidth);
            this.panelHorAlignment.Controls.Add(this.radioButtonHorLeft);
            this.panelHorAlignment.Controls.Add(this.radioButtonHorCenter);
            this.panelHorAlignment.Controls.Add(this.radioButtonHorRight);
            this.panelHorAlignment.Location = new System.Drawing.Point(516, 218);
            this.panelHorAlignment.Margin = new System.Windows.Forms.Padding(4);
            this.panelHorAlignment.Name = "panelHorAlignment";
            this.panelHorAlignment.Size = new System.Drawing.Size(248, 50);
            this.panelHorAlignment.TabIndex = 8;
            // 
            // radioButtonHorWidth
            // 
            this.radioButtonHorWidth.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonHorWidth.FlatAppearance.BorderSize = 0;
            this.radioButtonHorWidth.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonHorWidth.Image")));
            this.radioButtonHorWidth.Location = new System.Drawing.Point(176, 0);
            this.radioButtonHorWidth.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonHorWidth.Name = "radioButtonHorWidth";
            this.radioButtonHorWidth.Size = new System.Drawing.Size(50, 50);
            this.radioButtonHorWidth.TabIndex = 3;
            this.radioButtonHorWidth.UseVisualStyleBackColor = true;
            this.radioButtonHorWidth.CheckedChanged += new System.EventHandler(this.RadioButtonHorAlignment_CheckedChanged);
            // 
            // panelVerAlignment
            // 
            this.panelVerAlignment.Controls.Add(this.radioButtonVerTop);
            this.panelVerAlignment.Controls.Add(this.radioButtonVerCenter);
            this.panelVerAlignment.Controls.Add(this.radioButtonVerBottom);
            this.panelVerAlignment.Location = new System.Drawing.Point(516, 278);
            this.panelVerAlignment.Margin = new System.Windows.Forms.Padding(4);
            this.panelVerAlignment.Name = "panelVerAlignment";
            this.panelVerAlignment.Size = new System.Drawing.Size(200, 50);
            this.panelVerAlignment.TabIndex = 10;
            // 
            // panelBorder1
            // 
            this.panelBorder1.Controls.Add(this.radioButtonBorderAll);
            this.panelBorder1.Controls.Add(this.radioButtonBorderNone);
            this.panelBorder1.Location = new System.Drawing.Point(516, 505);
            this.panelBorder1.Margin = new System.Windows.Forms.Padding(4);
            this.panelBorder1.Name = "panelBorder1";
            this.panelBorder1.Size = new System.Drawing.Size(120, 50);
            this.panelBorder1.TabIndex = 16;
            // 
            // panelBorder2
            // 
            this.panelBorder2.Controls.Add(this.checkBoxBorderLeft);
            this.panelBorder2.Controls.Add(this.checkBoxBorderTop);
            this.panelBorder2.Controls.Add(this.checkBoxBorderRight);
            this.panelBorder2.Controls.Add(this.checkBoxBorderBottom);
            this.panelBorder2.Location = new System.Drawing.Point(642, 505);
            this.panelBorder2.Margin = new System.Windows.Forms.Padding(4);
            this.panelBorder2.Name = "panelBorder2";
            this.panelBorder2.Size = new System.Drawing.Size(244, 50);
            this.panelBorder2.TabIndex = 17;
            // 
            // imageListSizes
            // 
            this.imageListSizes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSizes.ImageStream")));
            this.imageListSizes.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSizes.Images.SetKeyName(0, "Size1.png");
            this.imageListSizes.Images.SetKeyName(1, "Size2.png");
            this.imageListSizes.Images.SetKeyName(2, "Size3.png");
            this.imageListSizes.Images.SetKeyName(3, "Size4.png");
            this.imageListSizes.Images.SetKeyName(4, "Size5.png");
            // 
            // buttonStyle
            // 
            this.buttonStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonStyle.AutoExpandOnClick = true;
            this.buttonStyle.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Office2016Black;
            this.buttonStyle.Location = new System.Drawing.Point(864, 580);
            this.buttonStyle.LockClosePopup = false;
            this.buttonStyle.Margin = new System.Windows.Forms.Padding(6);
            this.buttonStyle.Name = "buttonStyle";
            this.buttonStyle.Size = new System.Drawing.Size(90, 42);
            this.buttonStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonSolidStyle,
            this.buttonDashStyle,
            this.buttonDashDotStyle,
            this.buttonDashDotDotStyle,
            this.buttonDotStyle,
            this.buttonDoubleStyle,
            this.buttonNoneStyle});
            this.buttonStyle.TabIndex = 21;
            this.buttonStyle.TabStop = false;
            this.buttonStyle.PopupOpen += new System.EventHandler(this.ButtonBorderStyle_PopupOpen);
            // 
            // buttonSolidStyle
            // 
            this.buttonSolidStyle.GlobalItem = false;
            this.buttonSolidStyle.ImagePaddingHorizontal = 16;
            this.buttonSolidStyle.ImagePaddingVertical = 12;
            this.buttonSolidStyle.LockImageState = false;
            this.buttonSolidStyle.Name = "buttonSolidStyle";
            this.buttonSolidStyle.Text = "1";
            this.buttonSolidStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // buttonDashStyle
            // 
            this.buttonDashStyle.GlobalItem = false;
            this.buttonDashStyle.ImagePaddingHorizontal = 16;
            this.buttonDashStyle.ImagePaddingVertical = 12;
            this.buttonDashStyle.LockImageState = false;
            this.buttonDashStyle.Name = "buttonDashStyle";
            this.buttonDashStyle.Text = "2";
            this.buttonDashStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // buttonDashDotStyle
            // 
            this.buttonDashDotStyle.GlobalItem = false;
            this.buttonDashDotStyle.ImagePaddingHorizontal = 16;
            this.buttonDashDotStyle.ImagePaddingVertical = 12;
            this.buttonDashDotStyle.LockImageState = false;
            this.buttonDashDotStyle.Name = "buttonDashDotStyle";
            this.buttonDashDotStyle.Text = "3";
            this.buttonDashDotStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // buttonDashDotDotStyle
            // 
            this.buttonDashDotDotStyle.GlobalItem = false;
            this.buttonDashDotDotStyle.ImagePaddingHorizontal = 16;
            this.buttonDashDotDotStyle.ImagePaddingVertical = 12;
            this.buttonDashDotDotStyle.LockImageState = false;
            this.buttonDashDotDotStyle.Name = "buttonDashDotDotStyle";
            this.buttonDashDotDotStyle.Text = "4";
            this.buttonDashDotDotStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // buttonDotStyle
            // 
            this.buttonDotStyle.GlobalItem = false;
            this.buttonDotStyle.ImagePaddingHorizontal = 16;
            this.buttonDotStyle.ImagePaddingVertical = 12;
            this.buttonDotStyle.LockImageState = false;
            this.buttonDotStyle.Name = "buttonDotStyle";
            this.buttonDotStyle.Text = "5";
            this.buttonDotStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // buttonDoubleStyle
            // 
            this.buttonDoubleStyle.GlobalItem = false;
            this.buttonDoubleStyle.ImagePaddingHorizontal = 16;
            this.buttonDoubleStyle.ImagePaddingVertical = 12;
            this.buttonDoubleStyle.LockImageState = false;
            this.buttonDoubleStyle.Name = "buttonDoubleStyle";
            this.buttonDoubleStyle.Text = "6";
            this.buttonDoubleStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // buttonNoneStyle
            // 
            this.buttonNoneStyle.GlobalItem = false;
            this.buttonNoneStyle.ImagePaddingHorizontal = 16;
            this.buttonNoneStyle.ImagePaddingVertical = 12;
            this.buttonNoneStyle.LockImageState = false;
            this.buttonNoneStyle.Name = "buttonNoneStyle";
            this.buttonNoneStyle.Text = "7";
            this.buttonNoneStyle.Click += new System.EventHandler(this.ButtonBorderStyle_Click);
            // 
            // imageListPenStyles
            // 
            this.imageListPenStyles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPenStyles.ImageStream")));
            this.imageListPenStyles.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPenStyles.Images.SetKeyName(0, "Solid.png");
            this.imageListPenStyles.Images.SetKeyName(1, "Dash.png");
            this.imageListPenStyles.Images.SetKeyName(2, "DashDot.png");
            this.imageListPenStyles.Images.SetKeyName(3, "DashDotDot.png");
            this.imageListPenStyles.Images.SetKeyName(4, "Dot.png");
            this.imageListPenStyles.Images.SetKeyName(5, "Double.png");
            this.imageListPenStyles.Images.SetKeyName(6, "None.png");
            // 
            // checkBoxLockedBorder
            // 
            this.checkBoxLockedBorder.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedBorder.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedBorder.ImageIndex = 0;
            this.checkBoxLockedBorder.ImageList = this.imageListLock;
            this.checkBoxLockedBorder.Location = new System.Drawing.Point(980, 508);
            this.checkBoxLockedBorder.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedBorder.Name = "checkBoxLockedBorder";
            this.checkBoxLockedBorder.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedBorder.TabIndex = 18;
            this.checkBoxLockedBorder.UseVisualStyleBackColor = true;
            this.checkBoxLockedBorder.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // imageListLock
            // 
            this.imageListLock.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLock.ImageStream")));
            this.imageListLock.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageListLock.Images.SetKeyName(0, "LockGray.png");
            this.imageListLock.Images.SetKeyName(1, "Unlock.png");
            // 
            // checkBoxLockedBackColor
            // 
            this.checkBoxLockedBackColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedBackColor.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedBackColor.ImageIndex = 0;
            this.checkBoxLockedBackColor.ImageList = this.imageListLock;
            this.checkBoxLockedBackColor.Location = new System.Drawing.Point(980, 374);
            this.checkBoxLockedBackColor.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedBackColor.Name = "checkBoxLockedBackColor";
            this.checkBoxLockedBackColor.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedBackColor.TabIndex = 13;
            this.checkBoxLockedBackColor.UseVisualStyleBackColor = true;
            this.checkBoxLockedBackColor.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxLockedCornerRadius
            // 
            this.checkBoxLockedCornerRadius.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedCornerRadius.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedCornerRadius.ImageIndex = 0;
            this.checkBoxLockedCornerRadius.ImageList = this.imageListLock;
            this.checkBoxLockedCornerRadius.Location = new System.Drawing.Point(980, 441);
            this.checkBoxLockedCornerRadius.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedCornerRadius.Name = "checkBoxLockedCornerRadius";
            this.checkBoxLockedCornerRadius.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedCornerRadius.TabIndex = 15;
            this.checkBoxLockedCornerRadius.UseVisualStyleBackColor = true;
            this.checkBoxLockedCornerRadius.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxLockedText
            // 
            this.checkBoxLockedText.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedText.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedText.ImageIndex = 0;
            this.checkBoxLockedText.ImageList = this.imageListLock;
            this.checkBoxLockedText.Location = new System.Drawing.Point(980, 21);
            this.checkBoxLockedText.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedText.Name = "checkBoxLockedText";
            this.checkBoxLockedText.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedText.TabIndex = 2;
            this.checkBoxLockedText.UseVisualStyleBackColor = true;
            this.checkBoxLockedText.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxLockedForeColor
            // 
            this.checkBoxLockedForeColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedForeColor.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedForeColor.ImageIndex = 0;
            this.checkBoxLockedForeColor.ImageList = this.imageListLock;
            this.checkBoxLockedForeColor.Location = new System.Drawing.Point(980, 155);
            this.checkBoxLockedForeColor.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedForeColor.Name = "checkBoxLockedForeColor";
            this.checkBoxLockedForeColor.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedForeColor.TabIndex = 7;
            this.checkBoxLockedForeColor.UseVisualStyleBackColor = true;
            this.checkBoxLockedForeColor.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxLockedTextAlignment
            // 
            this.checkBoxLockedTextAlignment.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedTextAlignment.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedTextAlignment.ImageIndex = 0;
            this.checkBoxLockedTextAlignment.ImageList = this.imageListLock;
            this.checkBoxLockedTextAlignment.Location = new System.Drawing.Point(980, 222);
            this.checkBoxLockedTextAlignment.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedTextAlignment.Name = "checkBoxLockedTextAlignment";
            this.checkBoxLockedTextAlignment.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedTextAlignment.TabIndex = 9;
            this.checkBoxLockedTextAlignment.UseVisualStyleBackColor = true;
            this.checkBoxLockedTextAlignment.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxLockedIcon
            // 
            this.checkBoxLockedIcon.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedIcon.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedIcon.ImageIndex = 0;
            this.checkBoxLockedIcon.ImageList = this.imageListLock;
            this.checkBoxLockedIcon.Location = new System.Drawing.Point(981, 806);
            this.checkBoxLockedIcon.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedIcon.Name = "checkBoxLockedIcon";
            this.checkBoxLockedIcon.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedIcon.TabIndex = 30;
            this.checkBoxLockedIcon.UseVisualStyleBackColor = true;
            this.checkBoxLockedIcon.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxLockedIconColor
            // 
            this.checkBoxLockedIconColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedIconColor.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedIconColor.ImageIndex = 0;
            this.checkBoxLockedIconColor.ImageList = this.imageListLock;
            this.checkBoxLockedIconColor.Location = new System.Drawing.Point(981, 739);
            this.checkBoxLockedIconColor.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedIconColor.Name = "checkBoxLockedIconColor";
            this.checkBoxLockedIconColor.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedIconColor.TabIndex = 26;
            this.checkBoxLockedIconColor.UseVisualStyleBackColor = true;
            this.checkBoxLockedIconColor.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // checkBoxForeColorFromStyle
            // 
            this.checkBoxForeColorFromStyle.Location = new System.Drawing.Point(762, 155);
            this.checkBoxForeColorFromStyle.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxForeColorFromStyle.Name = "checkBoxForeColorFromStyle";
            this.checkBoxForeColorFromStyle.Size = new System.Drawing.Size(200, 42);
            this.checkBoxForeColorFromStyle.TabIndex = 6;
            this.checkBoxForeColorFromStyle.Text = "From Style";
            this.checkBoxForeColorFromStyle.UseVisualStyleBackColor = true;
            this.checkBoxForeColorFromStyle.CheckedChanged += new System.EventHandler(this.CheckBoxForeColorFromStyle_CheckedChanged);
            // 
            // checkBoxBackColorFromStyle
            // 
            this.checkBoxBackColorFromStyle.Location = new System.Drawing.Point(762, 376);
            this.checkBoxBackColorFromStyle.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxBackColorFromStyle.Name = "checkBoxBackColorFromStyle";
            this.checkBoxBackColorFromStyle.Size = new System.Drawing.Size(200, 42);
            this.checkBoxBackColorFromStyle.TabIndex = 12;
            this.checkBoxBackColorFromStyle.Text = "From Style";
            this.checkBoxBackColorFromStyle.UseVisualStyleBackColor = true;
            this.checkBoxBackColorFromStyle.CheckedChanged += new System.EventHandler(this.CheckBoxBackColorFromStyle_CheckedChanged);
            // 
            // comboBoxIconAlignment
            // 
            this.comboBoxIconAlignment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxIconAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIconAlignment.FormattingEnabled = true;
            this.comboBoxIconAlignment.Location = new System.Drawing.Point(516, 674);
            this.comboBoxIconAlignment.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxIconAlignment.Name = "comboBoxIconAlignment";
            this.comboBoxIconAlignment.Size = new System.Drawing.Size(238, 42);
            this.comboBoxIconAlignment.TabIndex = 22;
            this.comboBoxIconAlignment.SelectedIndexChanged += new System.EventHandler(this.ComboBoxIconAlignment_SelectedIndexChanged);
            // 
            // labelIconAlignment
            // 
            this.labelIconAlignment.ForeColor = System.Drawing.Color.DimGray;
            this.labelIconAlignment.Location = new System.Drawing.Point(274, 674);
            this.labelIconAlignment.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelIconAlignment.Name = "labelIconAlignment";
            this.labelIconAlignment.Size = new System.Drawing.Size(232, 40);
            this.labelIconAlignment.TabIndex = 58;
            this.labelIconAlignment.Text = "Icon Alignment";
            this.labelIconAlignment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxLockedFont
            // 
            this.checkBoxLockedFont.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedFont.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedFont.ImageIndex = 0;
            this.checkBoxLockedFont.ImageList = this.imageListLock;
            this.checkBoxLockedFont.Location = new System.Drawing.Point(980, 88);
            this.checkBoxLockedFont.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedFont.Name = "checkBoxLockedFont";
            this.checkBoxLockedFont.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedFont.TabIndex = 4;
            this.checkBoxLockedFont.UseVisualStyleBackColor = true;
            this.checkBoxLockedFont.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // textBoxText
            // 
            this.textBoxText.AllowEscape = false;
            this.textBoxText.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxText.ButtonBitmap = ((System.Drawing.Image)(resources.GetObject("textBoxText.ButtonBitmap")));
            this.textBoxText.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("textBoxText.ButtonIcon")));
            this.textBoxText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBoxText.Hint = null;
            this.textBoxText.Location = new System.Drawing.Point(516, 23);
            this.textBoxText.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(440, 42);
            this.textBoxText.TabIndex = 1;
            this.textBoxText.ButtonClick += new System.EventHandler(this.TextBoxText_ButtonClick);
            this.textBoxText.TextChanged += new System.EventHandler(this.TextBoxText_TextChanged);
            // 
            // labelIcon
            // 
            this.labelIcon.ForeColor = System.Drawing.Color.DimGray;
            this.labelIcon.Location = new System.Drawing.Point(274, 812);
            this.labelIcon.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(232, 40);
            this.labelIcon.TabIndex = 59;
            this.labelIcon.Text = "Icon";
            this.labelIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxLockedIconAlignment
            // 
            this.checkBoxLockedIconAlignment.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxLockedIconAlignment.FlatAppearance.BorderSize = 0;
            this.checkBoxLockedIconAlignment.ImageIndex = 0;
            this.checkBoxLockedIconAlignment.ImageList = this.imageListLock;
            this.checkBoxLockedIconAlignment.Location = new System.Drawing.Point(980, 672);
            this.checkBoxLockedIconAlignment.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLockedIconAlignment.Name = "checkBoxLockedIconAlignment";
            this.checkBoxLockedIconAlignment.Size = new System.Drawing.Size(50, 48);
            this.checkBoxLockedIconAlignment.TabIndex = 23;
            this.checkBoxLockedIconAlignment.UseVisualStyleBackColor = true;
            this.checkBoxLockedIconAlignment.CheckedChanged += new System.EventHandler(this.CheckBoxLocked_CheckedChanged);
            // 
            // StiButtonVisualStatesEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1044, 1153);
            this.Controls.Add(this.checkBoxLockedIconAlignment);
            this.Controls.Add(this.panelCustomIcon);
            this.Controls.Add(this.labelIcon);
            this.Controls.Add(this.checkBoxIconColorFromStyle);
            this.Controls.Add(this.buttonIconChecked);
            this.Controls.Add(this.checkBoxLockedFont);
            this.Controls.Add(this.buttonIcon);
            this.Controls.Add(this.colorBoxIconColor);
            this.Controls.Add(this.labelIconChecked);
            this.Controls.Add(this.labelIconColor);
            this.Controls.Add(this.comboBoxIconAlignment);
            this.Controls.Add(this.checkBoxBackColorFromStyle);
            this.Controls.Add(this.checkBoxForeColorFromStyle);
            this.Controls.Add(this.checkBoxLockedIconColor);
            this.Controls.Add(this.checkBoxLockedIcon);
            this.Controls.Add(this.checkBoxLockedTextAlignment);
            this.Controls.Add(this.checkBoxLockedForeColor);
            this.Controls.Add(this.checkBoxLockedText);
            this.Controls.Add(this.checkBoxLockedCornerRadius);
            this.Controls.Add(this.checkBoxLockedBackColor);
            this.Controls.Add(this.checkBoxLockedBorder);
            this.Controls.Add(this.panelBorder2);
            this.Controls.Add(this.panelBorder1);
            this.Controls.Add(this.panelVerAlignment);
            this.Controls.Add(this.panelHorAlignment);
            this.Controls.Add(this.stiGroupLine3);
            this.Controls.Add(this.buttonStyle);
            this.Controls.Add(this.buttonSize);
            this.Controls.Add(this.stiGroupLine2);
            this.Controls.Add(this.colorBoxBorderColor);
            this.Controls.Add(this.listBoxItems);
            this.Controls.Add(this.textBoxCornerRadius);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.colorBoxBackColor);
            this.Controls.Add(this.labelBackColor);
            this.Controls.Add(this.labelBorder);
            this.Controls.Add(this.labelCornerRadius);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.textBoxFont);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.colorBoxForeColor);
            this.Controls.Add(this.labelTextAlignment);
            this.Controls.Add(this.labelFont);
            this.Controls.Add(this.labelForeColor);
            this.Controls.Add(this.labelIconAlignment);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(524, 258);
            this.Name = "StiButtonVisualStatesEditorForm";
            this.Text = "Visual States";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.panelCustomIcon.ResumeLayout(false);
            this.panelHorAlignment.ResumeLayout(false);
            this.panelVerAlignment.ResumeLayout(false);
            this.panelBorder1.ResumeLayout(false);
            this.panelBorder2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Owns the image lists and tooltip created with it; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiGroupLine stiGroupLine1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        /// <summary>
        /// Its item order defines the states: index 0 is the default state and governs toggle
        /// visibility and enablement.
        /// </summary>
        private Stimulsoft.Report.Chart.Design.StiStringListBox listBoxItems;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Label labelFont;
        private System.Windows.Forms.Label labelTextAlignment;
        public Stimulsoft.Report.Design.Components.StiColorBoxXF colorBoxForeColor;
        private System.Windows.Forms.Label labelForeColor;
        public Stimulsoft.Report.Design.Components.StiColorBoxXF colorBoxBackColor;
        private System.Windows.Forms.Label labelBackColor;
        private System.Windows.Forms.Label labelCornerRadius;
        private Stimulsoft.Controls.StiTextBox textBoxCornerRadius;
        private Stimulsoft.Report.Design.Components.FontIcons.StiFontIconSelectionButton buttonIcon;
        private System.Windows.Forms.Panel panelCustomIcon;
        private Stimulsoft.Controls.StiOperationButton buttonOpenCustomIcon;
        private Stimulsoft.Controls.StiOperationButton buttonRemoveCustomIcon;
        public Stimulsoft.Controls.StiButtonEdit textBoxFont;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonVerBottom;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonVerCenter;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonHorRight;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonVerTop;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonHorCenter;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonHorLeft;
        public Stimulsoft.Report.Design.Components.StiColorBoxXF colorBoxBorderColor;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonBorderNone;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonBorderAll;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxBorderBottom;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxBorderRight;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxBorderTop;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxBorderLeft;
        /// <summary>
        /// Its Tag holds the current border width as a boxed double.
        /// </summary>
        private Stimulsoft.Controls.Win.DotNetBar.ButtonX buttonSize;
        private Stimulsoft.Controls.StiGroupLine stiGroupLine2;
        private Stimulsoft.Controls.StiGroupLine stiGroupLine3;
        private System.Windows.Forms.Label labelBorder;
        public Stimulsoft.Report.Design.Components.StiColorBoxXF colorBoxIconColor;
        private System.Windows.Forms.Label labelIconColor;
        private System.Windows.Forms.Panel panelHorAlignment;
        private System.Windows.Forms.Panel panelVerAlignment;
        private System.Windows.Forms.Panel panelBorder1;
        private System.Windows.Forms.Panel panelBorder2;
        /// <summary>
        /// Entries 0 to 4 are the pictures for widths 1 to 5, indexed through GetSizeIndex.
        /// </summary>
        private System.Windows.Forms.ImageList imageListSizes;
        /// <summary>
        /// Its Tag holds the current border pen style.
        /// </summary>
        private Stimulsoft.Controls.Win.DotNetBar.ButtonX buttonStyle;
        /// <summary>
        /// Entries 0 to 6 are the pen style pictures, indexed through GetStyleIndex.
        /// </summary>
        private System.Windows.Forms.ImageList imageListPenStyles;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonSize1;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonSize2;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonSize3;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonSize4;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonSize5;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonSolidStyle;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonDashStyle;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonDashDotStyle;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonDashDotDotStyle;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonDotStyle;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonDoubleStyle;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonNoneStyle;
        private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedBorder;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedBackColor;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedCornerRadius;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedText;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedForeColor;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedTextAlignment;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedIconColor;
        /// <summary>
        /// Shared by all ten lock toggles, which select index 0 or 1 according to their checked
        /// flag.
        /// </summary>
        private System.Windows.Forms.ImageList imageListLock;
        private Stimulsoft.Controls.StiOperationRadioButton radioButtonHorWidth;
        private Stimulsoft.Report.Design.Components.FontIcons.StiFontIconSelectionButton buttonIconChecked;
        private System.Windows.Forms.Label labelIconChecked;
        private System.Windows.Forms.CheckBox checkBoxIconColorFromStyle;
        private System.Windows.Forms.CheckBox checkBoxForeColorFromStyle;
        private System.Windows.Forms.CheckBox checkBoxBackColorFromStyle;
        /// <summary>
        /// Its items are the six localized icon alignment names in the fixed order set by Localize.
        /// </summary>
        private Stimulsoft.Controls.StiComboBox comboBoxIconAlignment;
        private System.Windows.Forms.Label labelIconAlignment;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedFont;
        public Stimulsoft.Controls.StiButtonEdit textBoxText;
        private System.Windows.Forms.Label labelIcon;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedIcon;
        private Stimulsoft.Controls.StiOperationCheckBox checkBoxLockedIconAlignment;
    }
}
