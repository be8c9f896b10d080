/*
 * Builds the report designer's formatting toolbar and keeps it in step with the current page's
 * selection. Init creates the image list, the rotation popup menu and each control whose Show flag
 * is true, then subscribes Refresh to the designer's RefreshDesigner event. Refresh reads
 * aggregated values from the current page (alignment, text brush, font) and copies them into the
 * controls' enabled and pushed state, holding the locked flag so the controls' own change events
 * do not write those values back. Click and change handlers follow one sequence: save an undo
 * step, write the new value through the current page's Set methods, then refresh the designer. The
 * Show flags are read in Init, so they must be set before Init runs; a control whose flag was
 * false stays null, and most code checks for that before using it.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// A toolbar service: the base class supplies ToolBar, Designer, Report and the Add and
	/// separator helpers used in Init, while this class decides which formatting controls exist and
	/// how they map to page operations.
	/// </summary>
	public class StiFormattingToolbarService : StiToolbarService
	{
		#region Comps
        /// <summary>
        /// Each control field stays null until Init, and stays null for good when its Show flag was
        /// false then, which is why the refresh, font and localization code test these fields
        /// before touching them and fall back to page values where they can.
        /// </summary>
        private StiFontBox cbFont = null;
        private StiComboBox cbFontSize = null;
        private StiColorButton tbTextBrush = null;
        private StiToolButton tbBold = null;
        private StiToolButton tbItalic = null;
        private StiToolButton tbUnderline = null;
        private StiToolButton tbAlignLeft = null;
        private StiToolButton tbAlignCenter = null;
        private StiToolButton tbAlignRight = null;
        private StiToolButton tbAlignWidth = null;
        private StiToolButton tbAlignTop = null;
        private StiToolButton tbAlignMiddle = null;
        private StiToolButton tbAlignBottom = null;
        private StiToolButton tbRotateText = null;
        private StiToolButton tbConditions = null;
        /// <summary>
        /// True only while Refresh is copying page values into the controls; the font, font size
        /// and text color handlers and SetFont test it so that setting SelectedFont, Text or
        /// SelectedColor during a refresh does not record an undo step or write the same value back
        /// to the page.
        /// </summary>
        private bool locked = false;

        /// <summary>
        /// Holds the toolbar bitmaps in the order Init adds them, from index 0 for the text color
        /// button to index 12 for the conditions button; the index numbers passed to Add and to
        /// tbTextBrush.ImageIndex depend on that order, so inserting an image shifts every later
        /// button's icon.
        /// </summary>
        private ImageList ilFormatting;
        /// <summary>
        /// Popup shown under the rotate button; its five items call SetRotateAngle with 0, 45, 90,
        /// 180 and 270 degrees, and the 45-degree item is hidden or shown each time the button is
        /// clicked.
        /// </summary>
        private System.Windows.Forms.ContextMenu cmRotateText;
        private System.Windows.Forms.MenuItem cmRotateAngle0;
        private System.Windows.Forms.MenuItem cmRotateAngle45;
        private System.Windows.Forms.MenuItem cmRotateAngle90;
        private System.Windows.Forms.MenuItem cmRotateAngle180;
        private System.Windows.Forms.MenuItem cmRotateAngle270;
		#endregion

        #region ToolbarService override
        /// <summary>
        /// Looked up in localization on every read, so the name follows the current UI language.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbars", "ToolbarFormatting");
            }
        }

        public override int Position
        {
            get
            {
                return 6;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Backing field for ShowFont; its initializer matches the DefaultValue(true) attribute
        /// below, so a control is created unless its flag is turned off explicitly.
        /// </summary>
        private bool showFont = true;
        /// <summary>
        /// The Show properties are marked as service parameters and hidden from the property
        /// browser; each is read once in Init, so changing one afterwards neither adds nor removes
        /// a control.
        /// </summary>
        [StiCategory("Parameters")]
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowFont
        {
            get 
            {
                return showFont;
            }
            set
            {
                showFont = value;
            }
        }

        /// <summary>
        /// When false, the font size combo box is never created; SetFont then takes the size from
        /// the current page font instead.
        /// </summary>
        private bool showFontSize = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowFontSize
        {
            get 
            {
                return showFontSize;
            }
            set
            {
                showFontSize = value;
            }
        }

        private bool showTextBrush = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTextBrush
        {
            get
            {
                return showTextBrush;
            }
            set
            {
                showTextBrush = value;
            }
        }

        /// <summary>
        /// When false, tbBold stays null and SetFont takes the bold flag from the current page
        /// font, so the style is kept rather than cleared.
        /// </summary>
        private bool showBold = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowBold
        {
            get 
            {
                return showBold;
            }
            set
            {
                showBold = value;
            }
        }

        private bool showItalic = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowItalic
        {
            get 
            {
                return showItalic;
            }
            set
            {
                showItalic = value;
            }
        }

        private bool showUnderline = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowUnderline
        {
            get 
            {
                return showUnderline;
            }
            set
            {
                showUnderline = value;
            }
        }

        /// <summary>
        /// The three horizontal alignment flags are independent; a handler for one button still
        /// works when the others were not created.
        /// </summary>
        private bool showAlignLeft = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignLeft
        {
            get 
            {
                return showAlignLeft;
            }
            set
            {
                showAlignLeft = value;
            }
        }

        private bool showAlignCenter = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignCenter
        {
            get 
            {
                return showAlignCenter;
            }
            set
            {
                showAlignCenter = value;
            }
        }

        private bool showAlignRight = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignRight
        {
            get 
            {
                return showAlignRight;
            }
            set
            {
                showAlignRight = value;
            }
        }

        /// <summary>
        /// When false, tbAlignWidth stays null, and the Left, Center and Right handlers then ask
        /// the page for its text alignment directly instead of reading this button's Enabled state.
        /// </summary>
        private bool showAlignWidth = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignWidth
        {
            get 
            {
                return showAlignWidth;
            }
            set
            {
                showAlignWidth = value;
            }
        }

        private bool showAlignTop = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignTop
        {
            get 
            {
                return showAlignTop;
            }
            set
            {
                showAlignTop = value;
            }
        }

        private bool showAlignMiddle = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignMiddle
        {
            get 
            {
                return showAlignMiddle;
            }
            set
            {
                showAlignMiddle = value;
            }
        }

        private bool showAlignBottom = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowAlignBottom
        {
            get 
            {
                return showAlignBottom;
            }
            set
            {
                showAlignBottom = value;
            }
        }

        /// <summary>
        /// When false, tbRotateText stays null; Refresh skips it, but InvokeRotateText and the
        /// rotate click handler need the button to anchor the popup.
        /// </summary>
        private bool showRotateText = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowRotateText
        {
            get 
            {
                return showRotateText;
            }
            set
            {
                showRotateText = value;
            }
        }

        /// <summary>
        /// When false, tbConditions stays null and Refresh skips its enabled-state update;
        /// InvokeConditions still opens the conditions editor because that handler does not use the
        /// button.
        /// </summary>
        private bool showConditions = true;
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowConditions
        {
            get 
            {
                return showConditions;
            }
            set
            {
                showConditions = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handler for the designer's RefreshDesigner event. It does nothing while the toolbar is
        /// hidden, so a toolbar shown again keeps its old state until the next refresh. Layout is
        /// suspended so the many Enabled and Pushed changes are laid out once at ResumeLayout, and
        /// locked is held for the whole pass so change events fired by the controls are ignored.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            if (this.ToolBar.Visible)
            {
                locked = true;
                this.ToolBar.SuspendLayout();

                this.RefreshContentAlignment();
                this.RefreshTextBrush();
                this.RefreshFont();
				// Rotation is allowed when at least one selected component on the page supports
				// text options or an enumerated angle and its restrictions allow changes; an empty
				// selection leaves it false and disables the button.
				bool isAllowRotate = false;

				foreach (StiComponent component in Designer.SelectedComponentsOnPage)
				{
					if ((component is IStiTextOptions || component is IStiEnumAngle) && StiRestrictionsHelper.IsAllowChange(component))
					{
						isAllowRotate = true;
						break;
					}
				}

				// Enabled is written only when it differs, the same compare-then-set pattern used
				// throughout the refresh methods.
				if (this.tbRotateText != null && this.tbRotateText.Enabled != isAllowRotate)
					this.tbRotateText.Enabled = isAllowRotate;

                if (tbConditions != null)
                {
                    // When the selected object is not a component, no restriction check applies
                    // and change is allowed; the button is then disabled only when the report
                    // itself is selected or no report is loaded.
                    bool isAllowChange = Designer.SelectedObject is StiComponent ? StiRestrictionsHelper.IsAllowChange(Designer.SelectedObject as StiComponent) : true;
                    tbConditions.Enabled = (Designer.SelectedObject is StiReport || this.Report == null) ? false : isAllowChange;
                }

                this.ToolBar.ResumeLayout();
                locked = false;
            }
        }

        /// <summary>
        /// Sets the enabled and pushed state of the seven alignment buttons. A null result from a
        /// page getter disables the matching group. Horizontal alignment is tried first as text
        /// alignment, which has four buttons including Width; only when that is null does it fall
        /// back to the component horizontal alignment, which has three, leaving Width disabled. For
        /// example, a selection whose text alignment is null but whose horizontal alignment is
        /// Center gives Width disabled, Left, Center and Right enabled, and only Center pushed.
        /// </summary>
        private void RefreshContentAlignment()
        {
            // A missing report is treated like a selection without vertical alignment, so the
            // three vertical buttons are disabled.
            object vertalignment = this.Report != null ? this.Report.GetCurrentPage().GetVertAlignment() : null;
            if (vertalignment == null)
            {
                if (this.tbAlignTop != null && this.tbAlignTop.Enabled) this.tbAlignTop.Enabled = false;
                if (this.tbAlignMiddle != null && this.tbAlignMiddle.Enabled) this.tbAlignMiddle.Enabled = false;
                if (this.tbAlignBottom != null && this.tbAlignBottom.Enabled) this.tbAlignBottom.Enabled = false;
            }
            else
            {
                if (this.tbAlignTop != null && !this.tbAlignTop.Enabled) this.tbAlignTop.Enabled = true;
                if (this.tbAlignMiddle != null && !this.tbAlignMiddle.Enabled) this.tbAlignMiddle.Enabled = true;
                if (this.tbAlignBottom != null && !this.tbAlignBottom.Enabled) this.tbAlignBottom.Enabled = true;

                // The page returns the value boxed as an object; exactly one of the three buttons
                // is pushed when it matches Top, Center or Bottom.
                StiVertAlignment va = (StiVertAlignment)vertalignment;

                if (this.tbAlignTop != null && this.tbAlignTop.Pushed != (va == StiVertAlignment.Top)) this.tbAlignTop.Pushed = (va == StiVertAlignment.Top);
                if (this.tbAlignMiddle != null && this.tbAlignMiddle.Pushed != (va == StiVertAlignment.Center)) this.tbAlignMiddle.Pushed = (va == StiVertAlignment.Center);
                if (this.tbAlignBottom != null && this.tbAlignBottom.Pushed != (va == StiVertAlignment.Bottom)) this.tbAlignBottom.Pushed = (va == StiVertAlignment.Bottom);
            }

            object horAlignment = this.Report != null ? this.Report.GetCurrentPage().GetTextHorAlignment() : null;
            if (horAlignment == null)
            {
                // Width is disabled here on purpose: the Left, Center and Right click handlers
                // read tbAlignWidth.Enabled to decide whether to set text alignment or component
                // alignment, so this state steers what those buttons write.
                if (tbAlignWidth != null && this.tbAlignWidth.Enabled) this.tbAlignWidth.Enabled = false;

                object horAlignment2 = this.Report != null ? this.Report.GetCurrentPage().GetHorAlignment() : null;
                if (horAlignment2 == null)
                {
                    if (this.tbAlignLeft != null && this.tbAlignLeft.Enabled) this.tbAlignLeft.Enabled = false;
                    if (this.tbAlignCenter != null && this.tbAlignCenter.Enabled) this.tbAlignCenter.Enabled = false;
                    if (this.tbAlignRight != null && this.tbAlignRight.Enabled) this.tbAlignRight.Enabled = false;
                }
                else
                {
                    if (this.tbAlignLeft != null && !this.tbAlignLeft.Enabled) this.tbAlignLeft.Enabled = true;
                    if (this.tbAlignCenter != null && !this.tbAlignCenter.Enabled) this.tbAlignCenter.Enabled = true;
                    if (this.tbAlignRight != null && !this.tbAlignRight.Enabled) this.tbAlignRight.Enabled = true;

                    // Component horizontal alignment has no Width value, so only Left, Center and
                    // Right take part.
                    StiHorAlignment ha = (StiHorAlignment)horAlignment2;

                    if (this.tbAlignLeft != null && this.tbAlignLeft.Pushed != (ha == StiHorAlignment.Left)) this.tbAlignLeft.Pushed = (ha == StiHorAlignment.Left);
                    if (this.tbAlignCenter != null && this.tbAlignCenter.Pushed != (ha == StiHorAlignment.Center)) this.tbAlignCenter.Pushed = (ha == StiHorAlignment.Center);
                    if (this.tbAlignRight != null && this.tbAlignRight.Pushed != (ha == StiHorAlignment.Right)) this.tbAlignRight.Pushed = (ha == StiHorAlignment.Right);
                }

            }
            else
            {
                // Text alignment is present, so all four buttons are enabled, which also tells the
                // click handlers to write text alignment.
                if (this.tbAlignLeft != null && !this.tbAlignLeft.Enabled) this.tbAlignLeft.Enabled = true;
                if (this.tbAlignCenter != null && !this.tbAlignCenter.Enabled) this.tbAlignCenter.Enabled = true;
                if (this.tbAlignRight != null && !this.tbAlignRight.Enabled) this.tbAlignRight.Enabled = true;
                if (this.tbAlignWidth != null && !this.tbAlignWidth.Enabled) this.tbAlignWidth.Enabled = true;

                StiTextHorAlignment ha = (StiTextHorAlignment)horAlignment;

                if (this.tbAlignLeft != null && this.tbAlignLeft.Pushed != (ha == StiTextHorAlignment.Left)) this.tbAlignLeft.Pushed = (ha == StiTextHorAlignment.Left);
                if (this.tbAlignCenter != null && this.tbAlignCenter.Pushed != (ha == StiTextHorAlignment.Center)) this.tbAlignCenter.Pushed = (ha == StiTextHorAlignment.Center);
                if (this.tbAlignRight != null && this.tbAlignRight.Pushed != (ha == StiTextHorAlignment.Right)) this.tbAlignRight.Pushed = (ha == StiTextHorAlignment.Right);
                if (this.tbAlignWidth != null && this.tbAlignWidth.Pushed != (ha == StiTextHorAlignment.Width)) this.tbAlignWidth.Pushed = (ha == StiTextHorAlignment.Width);
            }
        }

        /// <summary>
        /// Shows the selection's text color on the color button. A null page result, or a brush
        /// that is not an StiBrush, disables the button; otherwise the brush is reduced to a single
        /// color with StiBrush.ToColor before it is shown.
        /// </summary>
        private void RefreshTextBrush()
        {
            StiBrush brush = this.Report != null ? this.Report.GetCurrentPage().GetTextBrush() as StiBrush : null;
            if (brush != null)
            {
                if (this.tbTextBrush != null)
                {
                    // Setting SelectedColor may raise the button's change event; locked, held by
                    // Refresh, keeps that from writing a new brush back to the page.
                    this.tbTextBrush.SelectedColor = StiBrush.ToColor(brush);
                }
                if (this.tbTextBrush != null && !this.tbTextBrush.Enabled) this.tbTextBrush.Enabled = true;
            }
            else
            {
                if (this.tbTextBrush != null && this.tbTextBrush.Enabled) this.tbTextBrush.Enabled = false;
            }
        }

        /// <summary>
        /// Copies the page's current font into the font box, size box and the three style buttons,
        /// or disables all five when the page reports no font. The size is shown with
        /// float.ToString, so 9.75 appears as "9.75" in a culture using a dot; SetFont parses it
        /// back with float.TryParse in the same current culture, so the text survives the round
        /// trip.
        /// </summary>
        private void RefreshFont()
        {
            object sob = this.Report != null ? this.Report.GetCurrentPage().GetFont() : null;
            if (sob != null)
            {
                if (this.cbFont != null && !this.cbFont.Enabled) this.cbFont.Enabled = true;
                if (this.cbFontSize != null && !this.cbFontSize.Enabled) this.cbFontSize.Enabled = true;
                if (this.tbBold != null && !this.tbBold.Enabled) this.tbBold.Enabled = true;
                if (this.tbItalic != null && !this.tbItalic.Enabled) this.tbItalic.Enabled = true;
                if (this.tbUnderline != null && !this.tbUnderline.Enabled) this.tbUnderline.Enabled = true;

                // Non-null here is expected to be a System.Drawing.Font; the cast throws on any
                // other type.
                Font font = (Font)sob;

                if (this.cbFont != null) this.cbFont.SelectedFont = font;
                if (this.cbFontSize != null)
                {
                    // Text is compared first so an unchanged size does not reset what the combo
                    // box shows.
                    if (this.cbFontSize.Text != font.Size.ToString())
                    {
                        this.cbFontSize.Text = font.Size.ToString();
                    }
                }

                // Style is a flag set, so each style is tested with a mask; Bold plus Italic, for
                // example, pushes the bold and italic buttons and releases underline.
                bool isBold = (font.Style & FontStyle.Bold) > 0;
                bool isItalic = (font.Style & FontStyle.Italic) > 0;
                bool isUnderline = (font.Style & FontStyle.Underline) > 0;

                if (this.tbBold != null && this.tbBold.Pushed != isBold) this.tbBold.Pushed = isBold;
                if (this.tbItalic != null && this.tbItalic.Pushed != isItalic) this.tbItalic.Pushed = isItalic;
                if (this.tbUnderline != null && this.tbUnderline.Pushed != isUnderline) this.tbUnderline.Pushed = isUnderline;
            }
            else
            {
                if (this.cbFont != null && this.cbFont.Enabled) this.cbFont.Enabled = false;
                if (this.cbFontSize != null && this.cbFontSize.Enabled) this.cbFontSize.Enabled = false;
                if (this.tbBold != null && this.tbBold.Enabled) this.tbBold.Enabled = false;
                if (this.tbItalic != null && this.tbItalic.Enabled) this.tbItalic.Enabled = false;
                if (this.tbUnderline != null && this.tbUnderline.Enabled) this.tbUnderline.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the conditions editor for the current selection. With components selected on the
        /// page it edits the collection aggregated from them and writes it back with SetConditions;
        /// with none selected it edits the page's own Conditions. The undo step is saved before the
        /// dialog opens. The dialog's result is not checked, and the collection is written back and
        /// the designer refreshed after it closes.
        /// </summary>
        private void tbConditions_Click(object sender, EventArgs e)
        {
            if (this.Report == null)
            {
                return;
            }

            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Conditions"));
            StiConditionsCollection conditions = null;
            // The same Count test is repeated after the dialog so the collection goes back to the
            // place it came from.
            if (Designer.SelectedComponentsOnPage.Count > 0)
            {
                conditions = this.Report.GetCurrentPage().GetConditions();
            }
            else
            {
                conditions = this.Report.GetCurrentPage().Conditions;
            }

            using (StiConditionsEditorForm dlg = new StiConditionsEditorForm(this.Report, conditions))
            {
                Designer.AddOwnedForm(dlg);
                dlg.ShowDialog();
                if (Designer.SelectedComponentsOnPage.Count > 0)
                {
                    this.Report.GetCurrentPage().SetConditions(conditions);
                }
                else
                {
                    this.Report.GetCurrentPage().Conditions = conditions;
                }

                Designer.Refresh();
                Designer.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// SetFont builds the new font from the pushed state of all three style buttons, so
        /// clicking Bold also reapplies the italic and underline buttons' state and the current
        /// name and size. The undo step is saved before SetFont so undoing restores the font as it
        /// was before the click.
        /// </summary>
        private void tbBold_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"));
            this.SetFont();
            Designer.GetStyleFromComponents(StiStyleElements.Font);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same sequence as the bold handler; the new italic flag is read from tbItalic.Pushed
        /// inside SetFont.
        /// </summary>
        private void tbItalic_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleItalic"));
            this.SetFont();
            Designer.GetStyleFromComponents(StiStyleElements.Font);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same sequence as the bold handler; the new underline flag is read from
        /// tbUnderline.Pushed inside SetFont.
        /// </summary>
        private void tbUnderline_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleUnderline"));
            this.SetFont();
            Designer.GetStyleFromComponents(StiStyleElements.Font);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Chooses between text alignment and component alignment. With the Width button present
        /// its Enabled state, last set by RefreshContentAlignment, decides; without it the page is
        /// asked directly whether the selection has text alignment. For example, a selection with
        /// text alignment gets StiTextHorAlignment.Left, while one with only component alignment
        /// gets StiHorAlignment.Left.
        /// </summary>
        private void tbAlignLeft_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"));
            if (tbAlignWidth != null ? tbAlignWidth.Enabled : this.Report.GetCurrentPage().GetTextHorAlignment() != null)
            {
                this.Report.GetCurrentPage().SetTextHorAlign(StiTextHorAlignment.Left);
            }
            else
            {
                this.Report.GetCurrentPage().SetHorAlign(StiHorAlignment.Left);
            }
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same choice as the left handler, applying Center to whichever alignment kind the
        /// selection has.
        /// </summary>
        private void tbAlignCenter_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignCenter"));
            if (tbAlignWidth != null ? tbAlignWidth.Enabled : this.Report.GetCurrentPage().GetTextHorAlignment() != null)
            {
                this.Report.GetCurrentPage().SetTextHorAlign(StiTextHorAlignment.Center);
            }
            else
            {
                this.Report.GetCurrentPage().SetHorAlign(StiHorAlignment.Center);
            }
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Same choice as the left handler, applying Right to whichever alignment kind the
        /// selection has.
        /// </summary>
        private void tbAlignRight_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignRight"));
            if (tbAlignWidth != null ? tbAlignWidth.Enabled : this.Report.GetCurrentPage().GetTextHorAlignment() != null)
            {
                this.Report.GetCurrentPage().SetTextHorAlign(StiTextHorAlignment.Right);
            }
            else
            {
                this.Report.GetCurrentPage().SetHorAlign(StiHorAlignment.Right);
            }
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Only text alignment has a Width value, so no fallback to component alignment is needed;
        /// the button is enabled only when the selection has text alignment.
        /// </summary>
        private void tbAlignWidth_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignWidth"));
            this.Report.GetCurrentPage().SetTextHorAlign(StiTextHorAlignment.Width);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Vertical alignment has a single kind, so each vertical button writes StiVertAlignment
        /// directly.
        /// </summary>
        private void tbAlignTop_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"));
            this.Report.GetCurrentPage().SetVertAlign(StiVertAlignment.Top);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        private void tbAlignMiddle_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignMiddle"));
            this.Report.GetCurrentPage().SetVertAlign(StiVertAlignment.Center);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        private void tbAlignBottom_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignBottom"));
            this.Report.GetCurrentPage().SetVertAlign(StiVertAlignment.Bottom);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Before showing the popup, sets the 45-degree item's visibility from the first selected
        /// component that supports either rotation interface: shown for text options, hidden for an
        /// enumerated angle, since SetRotateAngle has no enumerated value for 45. If no selected
        /// component supports either, the item keeps its previous visibility.
        /// </summary>
        private void tbRotateText_Click(object sender, EventArgs e)
        {
            foreach (StiComponent comp in Designer.SelectedComponentsOnPage)
            {
                if (comp is IStiTextOptions)
                {
                    this.cmRotateAngle45.Visible = true;
                    break;
                }
                else if (comp is IStiEnumAngle)
                {
                    this.cmRotateAngle45.Visible = false;
                    break;
                }
            }
            
            // Offsetting by the button's height places the popup's top-left corner at the button's
            // bottom-left corner.
            Point p = Point.Empty;
            p.Y += this.tbRotateText.Height;
            this.cmRotateText.Show(this.tbRotateText, p);
        }

        /// <summary>
        /// Fires when a size is picked from the list; the locked test ignores the change made by
        /// Refresh when it copies the page's size into the box.
        /// </summary>
        private void cbFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!locked)
            {
                Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontSize"));
                this.SetFont();
                Designer.GetStyleFromComponents(StiStyleElements.Font);
                Designer.Refresh();
                Designer.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// Typing a size alone does not apply it; Enter commits the typed text through SetFont,
        /// which ignores text that does not parse to a positive number.
        /// </summary>
        private void cbFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !locked)
            {
                Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontSize"));
                this.SetFont();
                Designer.GetStyleFromComponents(StiStyleElements.Font);
                Designer.Refresh();
                Designer.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// Fires when a font is picked; SetFont uses cbFont.Text as the family name together with
        /// the current size and style buttons.
        /// </summary>
        private void cbFont_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!locked)
            {
                Designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontName"));
                this.SetFont();
                Designer.GetStyleFromComponents(StiStyleElements.Font);
                Designer.Refresh();
                Designer.InvokeSelectedObjectsChanged();
            }        
        }

        /// <summary>
        /// Each rotate item saves an undo step named after the angle, applies the angle to the
        /// selected components and pulls text option styles from them.
        /// </summary>
        private void ciRotate0_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiAngleAngle0"));
            this.SetRotateAngle(0);
            Designer.GetStyleFromComponents(StiStyleElements.TextOptions);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Offered only when a text-options component was found on click; components with an
        /// enumerated angle are left unchanged by SetRotateAngle for 45.
        /// </summary>
        private void ciRotate45_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiAngleAngle45"));
            this.SetRotateAngle(45);
            Designer.GetStyleFromComponents(StiStyleElements.TextOptions);
        }

        private void ciRotate90_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiAngleAngle90"));
            this.SetRotateAngle(90);
            Designer.GetStyleFromComponents(StiStyleElements.TextOptions);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        private void ciRotate180_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiAngleAngle180"));
            this.SetRotateAngle(180);
            Designer.GetStyleFromComponents(StiStyleElements.TextOptions);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        private void ciRotate270_Click(object sender, EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiAngleAngle270"));
            this.SetRotateAngle(270);
            Designer.GetStyleFromComponents(StiStyleElements.TextOptions);
            Designer.Refresh();
            Designer.InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// Writes the picked color as a solid brush to the selection's text. Skipped while Refresh
        /// holds locked, so showing the page's color does not record an undo step.
        /// </summary>
        private void tbTextBrush_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!locked)
            {
                if (this.Report == null)
                {
                    return;
                }

                Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextColor"));
                // Whatever kind of brush the text had, it is replaced by a solid brush of the
                // picked color.
                this.Report.GetCurrentPage().SetTextBrush(new StiSolidBrush(this.tbTextBrush.SelectedColor));
                Designer.GetStyleFromComponents(StiStyleElements.TextBrush);
                Designer.Refresh();
            }
        }

        /// <summary>
        /// The Invoke methods run the toolbar handlers from outside the toolbar with a null sender,
        /// which is harmless because no handler reads its sender; they give the same undo, apply
        /// and refresh sequence as clicking the buttons.
        /// </summary>
        public void InvokeConditions()
        {
            this.tbConditions_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the bold handler; the style applied comes from tbBold.Pushed or, when the button
        /// was not created, from the current font.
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
        /// The rotate handler anchors the popup on tbRotateText, so this requires the rotate button
        /// to have been created in Init.
        /// </summary>
        public void InvokeRotateText()
        {
            this.tbRotateText_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a new Font and applies it to the selection. Each part comes from its control when
        /// that control exists, otherwise from the current page font: name from cbFont.Text, size
        /// from cbFontSize.Text, styles from the pushed buttons. For example, size text "10.5" with
        /// only bold pushed gives a 10.5-point bold font. Nothing is written while locked, when the
        /// size text is empty, when it does not parse, when it is zero or negative, or when neither
        /// a font box nor a current font can supply the name.
        /// </summary>
        private void SetFont()
        {
            float size;
            Font current = this.Report != null ? this.Report.GetCurrentPage().GetFont() as Font : null;
            // With no size box the current font's size is reused; with no current font either, the
            // empty string stops the update in the test below.
            string sizeText = this.cbFontSize != null ? this.cbFontSize.Text : (current != null ? current.Size.ToString() : "");
            if (sizeText != "" && !locked && float.TryParse(sizeText, out size) && size > 0 && (this.cbFont != null || current != null))
            {
                FontStyle style = FontStyle.Regular;
                // Each style flag uses its button when the button exists; otherwise the flag is
                // copied from the current font, and with no current font it is left off.
                if (this.tbBold != null ? this.tbBold.Pushed : current != null && (current.Style & FontStyle.Bold) > 0) style |= FontStyle.Bold;
                if (this.tbItalic != null ? this.tbItalic.Pushed : current != null && (current.Style & FontStyle.Italic) > 0) style |= FontStyle.Italic;
                if (this.tbUnderline != null ? this.tbUnderline.Pushed : current != null && (current.Style & FontStyle.Underline) > 0) style |= FontStyle.Underline;
                // The name comes from the font box's text rather than its SelectedFont, so the
                // font named in the box is what gets applied.
                Font font = new Font(this.cbFont != null ? this.cbFont.Text : current.Name, size, style);
                this.Report.GetCurrentPage().SetFont(font);
                Designer.Refresh();
            }
        }

        /// <summary>
        /// Applies an angle to the page's selected components. Text-options components take the
        /// exact value; components with an enumerated angle take the matching value for 0, 90, 180
        /// and 270 and are left unchanged for any other angle, such as 45. A component implementing
        /// both interfaces receives both updates. The builder redraw at the end shows the new
        /// angles.
        /// </summary>
        private void SetRotateAngle(float angle)
        {
            StiComponentsCollection selComps = this.Report.GetCurrentPage().GetSelectedComponents();
            foreach (StiComponent comp in selComps)
            {
                if (comp is IStiTextOptions)
                {
                    ((IStiTextOptions)comp).TextOptions.Angle = angle;
                }
                if (comp is IStiEnumAngle)
                {
                    // The float is truncated to int for matching, so 90.0 selects Angle90.
                    switch ((int)angle)
                    {
                        case 0:
                            ((IStiEnumAngle)comp).Angle = StiAngle.Angle0;
                            break;
                        case 90:
                            ((IStiEnumAngle)comp).Angle = StiAngle.Angle90;
                            break;
                        case 180:
                            ((IStiEnumAngle)comp).Angle = StiAngle.Angle180;
                            break;
                        case 270:
                            ((IStiEnumAngle)comp).Angle = StiAngle.Angle270;
                            break;
                    }
                }
            }
            this.Designer.Builder.Redraw();
        }
        #endregion

        #region StiToolbarService override
        /// <summary>
        /// Without a designer the lookup searches the global configured services.
        /// </summary>
        public static StiFormattingToolbarService GetService()
        {
            return GetService(null);
        }
        
        /// <summary>
        /// Returns the formatting toolbar service from the designer's own service container when a
        /// designer is given, otherwise from the global configuration. Only an exact type match is
        /// accepted, so a subclass registered in its place is not returned; null means none was
        /// found.
        /// </summary>
        public static StiFormattingToolbarService GetService(StiDesigner designer)
        {
            StiServiceContainer services = null;

            if (designer != null)
                services = designer.Services.GetServices(typeof(StiToolbarService), false);
            else
                services = StiConfig.Services.GetServices(typeof(StiToolbarService), false);

            foreach (StiToolbarService service in services)
            {
                if (service.GetType() == typeof(StiFormattingToolbarService))
                    return service as StiFormattingToolbarService;
            }
            return null;
        }

        /// <summary>
        /// Re-reads every localized string used by the toolbar: its title, the rotate menu items
        /// and each control's tooltip. Controls that were not created are skipped by the null
        /// checks, so this can run whichever Show flags were set.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (this.ToolBar != null) this.ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarFormatting");

            if (cmRotateAngle0 != null) cmRotateAngle0.Text = StiLocalization.Get("PropertyEnum", "StiAngleAngle0");
            if (cmRotateAngle45 != null) cmRotateAngle45.Text = StiLocalization.Get("PropertyEnum", "StiAngleAngle45");
            if (cmRotateAngle90 != null) cmRotateAngle90.Text = StiLocalization.Get("PropertyEnum", "StiAngleAngle90");
            if (cmRotateAngle180 != null) cmRotateAngle180.Text = StiLocalization.Get("PropertyEnum", "StiAngleAngle180");
            if (cmRotateAngle270 != null) cmRotateAngle270.Text = StiLocalization.Get("PropertyEnum", "StiAngleAngle270");
            if (cbFont != null) Designer.ToolTip.SetToolTip(cbFont, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontName")));
            if (cbFontSize != null) Designer.ToolTip.SetToolTip(cbFontSize, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontSize")));
            if (tbBold != null) Designer.ToolTip.SetToolTip(tbBold, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontStyleBold")));
            if (tbItalic != null) Designer.ToolTip.SetToolTip(tbItalic, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontStyleItalic")));
            if (tbUnderline != null) Designer.ToolTip.SetToolTip(tbUnderline, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontStyleUnderline")));
            if (tbAlignLeft != null) Designer.ToolTip.SetToolTip(tbAlignLeft, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft")));
            if (tbAlignCenter != null) Designer.ToolTip.SetToolTip(tbAlignCenter, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter")));
            if (tbAlignRight != null) Designer.ToolTip.SetToolTip(tbAlignRight, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight")));
            if (tbAlignWidth != null) Designer.ToolTip.SetToolTip(tbAlignWidth, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignWidth")));
            if (tbAlignTop != null) Designer.ToolTip.SetToolTip(tbAlignTop, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignTop")));
            if (tbAlignMiddle != null) Designer.ToolTip.SetToolTip(tbAlignMiddle, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignMiddle")));
            if (tbAlignBottom != null) Designer.ToolTip.SetToolTip(tbAlignBottom, StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignBottom")));
            if (tbRotateText != null) Designer.ToolTip.SetToolTip(tbRotateText, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Angle")));
            if (tbTextBrush != null) Designer.ToolTip.SetToolTip(tbTextBrush, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "TextColor")));
            if (tbConditions != null) Designer.ToolTip.SetToolTip(tbConditions, StiHint.CreateHint(StiLocalization.Get("Toolbars", "Conditions")));
        }

        /// <summary>
        /// Creates the toolbar. The image list and rotate menu are built first because buttons and
        /// the rotate handler refer to them; the toolbar is created with layout suspended so all
        /// controls are added before one layout pass. Controls are added in left-to-right order,
        /// each followed by a separator, and only for Show flags that are true. The designer's
        /// refresh event is subscribed last, once every control field is set.
        /// </summary>
        public override void Init(StiDesigner designer)
        {
            base.Init(designer);

            #region ImageList
            ilFormatting = new ImageList();
            ilFormatting.ColorDepth = ColorDepth.Depth32Bit;
            // Every bitmap is loaded at 16 by 16 pixels with 32-bit color.
            ilFormatting.ImageSize = new Size(16, 16);
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.TextBrush.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.Bold.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.Italic.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.Underline.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignLeft.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignCenter.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignRight.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignWidth.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignTop.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignMiddle.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.AlignBottom.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.RotateText.bmp"));
            ilFormatting.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Formatting.HighlightCondition.bmp"));
            #endregion

            #region Rotate ContextMenu
            this.cmRotateText = new System.Windows.Forms.ContextMenu();
            this.cmRotateAngle0 = new System.Windows.Forms.MenuItem(StiLocalization.Get("PropertyEnum", "StiAngleAngle0"), new EventHandler(this.ciRotate0_Click));
            this.cmRotateAngle45 = new System.Windows.Forms.MenuItem(StiLocalization.Get("PropertyEnum", "StiAngleAngle45"), new EventHandler(this.ciRotate45_Click));
            this.cmRotateAngle90 = new System.Windows.Forms.MenuItem(StiLocalization.Get("PropertyEnum", "StiAngleAngle90"), new EventHandler(this.ciRotate90_Click));
            this.cmRotateAngle180 = new System.Windows.Forms.MenuItem(StiLocalization.Get("PropertyEnum", "StiAngleAngle180"), new EventHandler(this.ciRotate180_Click));
            this.cmRotateAngle270 = new System.Windows.Forms.MenuItem(StiLocalization.Get("PropertyEnum", "StiAngleAngle270"), new EventHandler(this.ciRotate270_Click));

            this.cmRotateText.MenuItems.Add(this.cmRotateAngle0);
            this.cmRotateText.MenuItems.Add(this.cmRotateAngle45);
            this.cmRotateText.MenuItems.Add(this.cmRotateAngle90);
            this.cmRotateText.MenuItems.Add(this.cmRotateAngle180);
            this.cmRotateText.MenuItems.Add(this.cmRotateAngle270);
            // Attaches the designer's menu provider to the popup so it is drawn like the
            // designer's other menus.
            StiMenuProvider.AddMenuProviderToMenu(this.cmRotateText, this.Designer.MenuProvider);
            #endregion

            #region StandartToolbar
            this.ToolBar = new StiToolBar();
            this.ToolBar.SuspendLayout();
            // Starting size only; DoAutoSize at the end resizes the toolbar to fit the controls
            // actually added.
            this.ToolBar.Size = new System.Drawing.Size(28, 28);
            this.ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarFormatting");
            #endregion      

            #region Font
            if (this.ShowFont)
            {
                this.cbFont = new StiFontBox();
                this.cbFont.Size = new System.Drawing.Size(128, 22);
                this.cbFont.Dock = DockStyle.Left;
                this.cbFont.MaxDropDownItems = 30;
                this.cbFont.SelectedIndexChanged += new System.EventHandler(this.cbFont_SelectedIndexChanged);
                Designer.ToolTip.SetToolTip(cbFont, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontName")));

                // Left-docked controls are laid out in reverse z-order, so moving each new control
                // to child index 0 makes it dock last and sit to the right of those added before,
                // keeping the visual order the same as the order of this code.
                this.ToolBar.Controls.Add(this.cbFont);
                this.ToolBar.Controls.SetChildIndex(this.cbFont, 0);
            }
            #endregion

            this.AddToolButtonSeparator();

            #region FontSize
            if (this.ShowFontSize)
            {
                this.cbFontSize = new StiComboBox();
                this.cbFontSize.Size = new System.Drawing.Size(50, 22);
                this.cbFontSize.Dock = DockStyle.Left;
                this.cbFontSize.MaxDropDownItems = 20;
                // Preset sizes for the drop-down; other sizes can be typed and applied with Enter.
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
                // Both the list pick and the Enter key route through SetFont.
                this.cbFontSize.SelectedIndexChanged += new System.EventHandler(this.cbFontSize_SelectedIndexChanged);
                this.cbFontSize.KeyDown += new KeyEventHandler(cbFontSize_KeyDown);
                Designer.ToolTip.SetToolTip(cbFontSize, StiHint.CreateHint(StiLocalization.Get("Toolbars", "FontSize")));
                this.ToolBar.Controls.Add(this.cbFontSize);
                this.ToolBar.Controls.SetChildIndex(this.cbFontSize, 0);
            }
            #endregion

            this.AddToolButtonSeparator();

            #region Font Style
            if (this.ShowBold)
            {
                #region Bold
                // Bold uses image 1 of ilFormatting; the PushButton style lets the button show a
                // held-down state that Refresh and SetFont read through Pushed.
                Add(ref this.tbBold, ilFormatting, 1, StiLocalization.Get("Toolbars", "FontStyleBold"), new EventHandler(this.tbBold_Click));
                this.tbBold.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowItalic)
            {
                #region Italic
                Add(ref this.tbItalic, ilFormatting, 2, StiLocalization.Get("Toolbars", "FontStyleItalic"), new EventHandler(this.tbItalic_Click));
                this.tbItalic.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowUnderline)
            {
                #region Underline
                Add(ref this.tbUnderline, ilFormatting, 3, StiLocalization.Get("Toolbars", "FontStyleUnderline"), new EventHandler(this.tbUnderline_Click));
                this.tbUnderline.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }
            #endregion

            this.AddToolButtonSeparator();

            #region Text Horisontal Alignment
            if (this.ShowAlignLeft)
            {
                #region Left
                Add(ref this.tbAlignLeft, ilFormatting, 4, StiLocalization.Get("Toolbars", "AlignLeft"), new EventHandler(this.tbAlignLeft_Click));
                this.tbAlignLeft.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowAlignCenter)
            {
                #region Center
                Add(ref this.tbAlignCenter, ilFormatting, 5, StiLocalization.Get("Toolbars", "AlignCenter"), new EventHandler(this.tbAlignCenter_Click));
                this.tbAlignCenter.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowAlignRight)
            {
                #region Right
                Add(ref this.tbAlignRight, ilFormatting, 6, StiLocalization.Get("Toolbars", "AlignRight"), new EventHandler(this.tbAlignRight_Click));
                this.tbAlignRight.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowAlignWidth)
            {
                #region Width
                Add(ref this.tbAlignWidth, ilFormatting, 7, StiLocalization.Get("Toolbars", "AlignWidth"), new EventHandler(this.tbAlignWidth_Click));
                this.tbAlignWidth.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }
            #endregion

            this.AddToolButtonSeparator();

            #region Vertical Alignment
            if (this.ShowAlignTop)
            {
                #region Top
                Add(ref this.tbAlignTop, ilFormatting, 8, StiLocalization.Get("Toolbars", "AlignTop"), new EventHandler(this.tbAlignTop_Click));
                this.tbAlignTop.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowAlignMiddle)
            {
                #region Middle
                Add(ref this.tbAlignMiddle, ilFormatting, 9, StiLocalization.Get("Toolbars", "AlignMiddle"), new EventHandler(this.tbAlignMiddle_Click));
                this.tbAlignMiddle.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }

            if (this.ShowAlignBottom)
            {
                #region Bottom
                Add(ref this.tbAlignBottom, ilFormatting, 10, StiLocalization.Get("Toolbars", "AlignBottom"), new EventHandler(this.tbAlignBottom_Click));
                this.tbAlignBottom.Style = ToolBarButtonStyle.PushButton;
                #endregion
            }
            #endregion

            this.AddToolButtonSeparator();

            #region Rotate text
            if (this.ShowRotateText)
            { 
                #region Rotate
                // The rotate button keeps the default style because it opens a popup instead of
                // holding a state.
                Add(ref this.tbRotateText, ilFormatting, 11, StiLocalization.Get("PropertyMain", "Angle"), new EventHandler(this.tbRotateText_Click));
                #endregion
            }
            #endregion

            this.AddToolButtonSeparator();

            #region TextColor
            if (this.ShowTextBrush)
            {
                #region TextColor
                // The color button is a separate control added to the toolbar directly, unlike the
                // tool buttons, and uses image 0 from the shared image list.
                this.tbTextBrush = new StiColorButton();
                this.tbTextBrush.Size = new System.Drawing.Size(34, 22);
                this.tbTextBrush.Dock = DockStyle.Left;
                this.tbTextBrush.ImageList = ilFormatting;
                this.tbTextBrush.ImageIndex = 0;
                this.tbTextBrush.SelectedIndexChanged += new EventHandler(this.tbTextBrush_SelectedIndexChanged);
                this.ToolBar.Controls.Add(this.tbTextBrush);
                // Same child-index step as the font box, keeping the color button to the right of
                // the controls added before it.
                this.ToolBar.Controls.SetChildIndex(this.tbTextBrush, 0);
                Designer.ToolTip.SetToolTip(this.tbTextBrush, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "TextColor")));
                #endregion
            }
            #endregion

            #region Conditions
            if (this.ShowConditions)
            {
                // Conditions uses image 12, the last one added to the image list.
                Add(ref this.tbConditions, ilFormatting, 12, StiLocalization.Get("Toolbars", "Conditions"), new EventHandler(this.tbConditions_Click));
            }
            #endregion

            this.CreateToolButtons();

            this.Designer.PanelToolBars.Controls.Add(this.ToolBar);

            // Separator handling and automatic sizing run after layout resumes, when the final set
            // of controls is known.
            ToolBar.CheckSeparators();
            this.ToolBar.ResumeLayout();
            ToolBar.DoAutoSize();

            // The handler is attached through the designer passed in, after base.Init has stored
            // it, so Refresh can use Designer and Report.
            designer.RefreshDesigner += new System.EventHandler(this.Refresh);
        }

		/// <summary>
		/// Calls the base Dispose first, then disposes the image list and every control field and
		/// sets each to null, so the null checks in the refresh and Localize code treat the control
		/// as absent.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

            DisposeComponent(this.ilFormatting);
		    this.ilFormatting = null;
            DisposeComponent(this.cbFont);
			this.cbFont = null;
            DisposeComponent(this.cbFontSize);
			this.cbFontSize = null;
            DisposeComponent(this.tbTextBrush);
			this.tbTextBrush = null;
            DisposeComponent(this.tbBold);
			this.tbBold = null;
            DisposeComponent(this.tbItalic);
			this.tbItalic = null;
            DisposeComponent(this.tbUnderline);
			this.tbUnderline = null;
            DisposeComponent(this.tbAlignLeft);
			this.tbAlignLeft = null;
            DisposeComponent(this.tbAlignCenter);
			this.tbAlignCenter = null;
            DisposeComponent(this.cbFontSize);
			this.cbFontSize = null;
            DisposeComponent(this.tbAlignRight);
			this.tbAlignRight = null;
            DisposeComponent(this.tbAlignWidth);
			this.tbAlignWidth = null;
            DisposeComponent(this.tbAlignTop);
			this.tbAlignTop = null;
            DisposeComponent(this.tbAlignMiddle);
			this.tbAlignMiddle = null;
            DisposeComponent(this.tbAlignBottom);
			this.tbAlignBottom = null;
            DisposeComponent(this.tbRotateText);
			this.tbRotateText = null;
            DisposeComponent(this.tbConditions);
			this.tbConditions = null;
		}
		#endregion
    }
}
