/*
 * Provides the designer's in-place text editing tool. It lays a WinForms TextBox or RichTextBox
 * over a report text component, a dashboard button element or a dashboard element title, and later
 * writes the edited text back. Opening goes through StartTextEditor, OnMouseDown or
 * TextEditorOpen, which pick one of three OpenEditorFor methods by component kind. Those methods
 * copy text, colors, font and alignment into the editor and place it in screen pixels. Closing
 * (Enter, Escape, a delayed Leave, a click outside, or deactivation) runs TextEditorClose, which
 * commits unless cancelled and disposes the control. EditorTextBox, EditedComponent and
 * AllowCursorKeys are the state shared between an open and its matching close.
 */
#region Using
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Design.Dashboard;
using Stimulsoft.Report.Design.Dashboard.Helper;
#endregion

namespace Stimulsoft.Report.Design.Tools
{
    /// <summary>
    /// The bitmap attribute ties this service to its toolbox image resource.
    /// </summary>
    [StiServiceBitmapAttribute(typeof(StiTextEditorToolService), "Stimulsoft.Report.Design.Bmp.Tools.TextEditor.bmp")]
    public class StiTextEditorToolService : StiToolService
    {
        #region Properties
        /// <summary>
        /// The display name is looked up through localization, so it follows the designer's UI
        /// language.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return Loc.Get("Toolbox", "TextEditor");
            }
        }

        public override int Position
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// F3 is the keyboard shortcut that activates this tool.
        /// </summary>
        public override Keys Shortcut => Keys.F3;

        /// <summary>
        /// The component whose text is being edited; it is set on open and cleared on every close
        /// path, including the early return when no editor exists.
        /// </summary>
        public StiComponent EditedComponent { get; set; }

        /// <summary>
        /// The live editor control, or null when no editor is open; StartTextEditor and OnMouseDown
        /// test it to decide whether a session must be closed first.
        /// </summary>
        public Control EditorTextBox { get; set; }

        /// <summary>
        /// Set by OpenEditorForTextComponent and read by EditorTextBox_KeyDown; when true, the
        /// arrow keys leave the editor and move the designer selection instead of moving the caret.
        /// </summary>
        public bool AllowCursorKeys { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The parameterless overload searches the global tool list rather than a particular
        /// designer.
        /// </summary>
        public static StiTextEditorToolService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Without a designer, the global tool list is searched for an exact type match. With a
        /// designer, OfType also accepts subclasses. Either way the result is null when nothing
        /// matches.
        /// </summary>
        public static StiTextEditorToolService GetService(StiDesignerControl designer)
        {
            if (designer == null)
                return StiDesignerOptions.Tools.FirstOrDefault(c => c.GetType() == typeof(StiTextEditorToolService)) as StiTextEditorToolService;

            else
                return designer.Services.GetServices(typeof(StiToolService)).OfType<StiTextEditorToolService>().FirstOrDefault();
        }

        /// <summary>
        /// Commits the edited text; the same as TextEditorClose(false).
        /// </summary>
        public void TextEditorClose()
        {
            TextEditorClose(false);
        }

        /// <summary>
        /// Ends an editing session. Unless cancel is true it first writes the editor's text back to
        /// EditedComponent; then it unhooks and disposes the control and gives focus back to the
        /// page view.
        /// </summary>
        public void TextEditorClose(bool cancel)
        {
            if (Designer == null)
                return;

            // The designer's in-place flag is cleared before anything else, so it is reset even
            // when no editor control exists.
            Designer.InplaceTextEditorActivated = false;

            // Covers a close after the control has already been disposed, for example when the
            // delayed Leave timer fires after Enter has closed the editor.
            if (EditorTextBox == null)
            {
                EditedComponent = null;
                return;
            }

            #region Save Edited Text
            if (!cancel)
            {
                // A RichTextBox is created only for StiRichText components, which is what makes
                // the cast below valid; the RTF is stored and the cached image is reset so it
                // redraws.
                if (EditorTextBox is RichTextBox comp)
                {
                    var richText = (StiRichText)EditedComponent;
                    richText.RtfText = comp.Rtf;
                    richText.ResetImage(false);
                }
                else if (EditedComponent is IStiTitleElement titleElement)
                {
                    // The checks run in the same order as TextEditorOpen. A title element is
                    // handled first, then button elements, then IStiTextUI, and anything else is
                    // treated as IStiText.
                    titleElement.Title.Text = EditorTextBox.Text;
                }
                else if (EditedComponent is IStiButtonElement buttonElement)
                {
                    buttonElement.Text = EditorTextBox.Text;
                }
                else if (EditedComponent is IStiTextUI textUI)
                {
                    textUI.Text = EditorTextBox.Text;
                }
                else
                {
                    ((IStiText)EditedComponent).Text.Value = EditorTextBox.Text;
                }
            }
            #endregion

            // Handlers are detached before disposing, so the disposed control no longer calls back
            // into this service.
            EditorTextBox.KeyDown -= new KeyEventHandler(EditorTextBox_KeyDown);
            EditorTextBox.Leave -= new EventHandler(EditorTextBox_Leave);
            EditorTextBox.Dispose();

            EditorTextBox = null;
            EditedComponent = null;

            // Clears the designer's text alias cache once editing has finished.
            Designer.TextAliasesHash.Clear();

            Designer?.CurrentPageView?.View?.Focus();
        }

        public void TextEditorOpen(bool isKeystroke = false)
        {
            // Hit-tests at the mouse position: screen coordinates become view client pixels, then
            // page units, and GetComponentInPoint returns the component under that point.
            var point = Designer.CurrentPageView.View.PointToClient(Cursor.Position);
            var component = ((StiContainer)CurrentPage).GetComponentInPoint(Designer.XToPage(point.X), Designer.YToPage(point.Y));

            TextEditorOpen(component, isKeystroke);
        }

        /// <summary>
        /// Starts editing one component. Null input and components that restrictions forbid
        /// changing are ignored, and no state is touched.
        /// </summary>
        public void TextEditorOpen(StiComponent component, bool isKeystroke = false)
        {
            if (component == null || !StiRestrictionsHelper.IsAllowChange(component))
                return;

            EditedComponent = component;
            Designer.InplaceTextEditorActivated = true;

            // Title elements are tested first, so an element that also implements the text
            // interfaces edits its title; IStiTextUI is tested last.
            if (component is IStiTitleElement)
            {
                OpenEditorForElementTitle();
                return;
            }

            if (component is IStiButtonElement)
            {
                OpenEditorForButtonElement(isKeystroke);
                return;
            }

            if (component is IStiText)
            {
                OpenEditorForTextComponent();
                return;
            }

            if (component is IStiTextUI)
            {
                OpenEditorForTextComponent();
            }
        }

        /// <summary>
        /// Обычное редактирование текста для компонентов
        /// </summary>
        private void OpenEditorForTextComponent()
        {
            // StiScaleUI.Factor is the UI scale; it converts zoomed hundredths of an inch into
            // screen pixels below.
            var scale = StiScaleUI.Factor;

            Control edit = EditedComponent is StiRichText richText 
                ? new RichTextBox() 
                : new TextBox();

            EditorTextBox = edit;
            edit.KeyDown += new KeyEventHandler(EditorTextBox_KeyDown);
            edit.Leave += new EventHandler(EditorTextBox_Leave);
            
            var textBox = edit as TextBox;
            var richTextBox = edit as RichTextBox;
            // Cursor keys start out allowed and are turned off once the loaded text turns out to
            // be non-empty.
            AllowCursorKeys = true;

            if (EditedComponent is StiRichText richTextComp)
            {
                richTextBox.AutoSize = false;
                richTextBox.BorderStyle = BorderStyle.None;
                richTextBox.Rtf = richTextComp.RtfText;
                // Matches the RichTextBox zoom to the designer zoom so the RTF shows at the size
                // drawn on the page.
                richTextBox.ZoomFactor = (float)Info.Zoom;

                //только в пустом элементе не запрещаем использование курсоров
                if (richTextBox.Text.Length > 0)
                    AllowCursorKeys = false;
            }
            else
            {
                textBox.AutoSize = false;
                textBox.BorderStyle = BorderStyle.None;
                
                // Alignment, font, text color and wrapping are copied onto the plain TextBox from
                // whichever interfaces the component implements; helpers whose interface is absent
                // leave the TextBox defaults.
                SetHorAlignment(textBox, EditedComponent);
                SetFont(textBox, EditedComponent);
                SetTextBrush(edit, EditedComponent);
                SetTextOptions(textBox, EditedComponent);
                
                if (EditedComponent is IStiText textComp)
                {
                    textBox.Text = textComp.Text.Value;
                }
                else if (EditedComponent is IStiTextUI textUI)
                {
                    textBox.Text = textUI.Text;
                }

                //только в пустом элементе не запрещаем использование курсоров
                if (textBox.Text.Length > 0)
                    AllowCursorKeys = false;
            }

            // The background color is applied to either editor kind, including the RichTextBox.
            SetBrush(edit, EditedComponent);

            // The component rectangle is turned into page coordinates, and the editor is inset by
            // 2 pixels on each side. For example, 200 hundredths of an inch at zoom 1 and scale
            // 1.5 gives 300 pixels, minus 4, so the editor is 296 pixels wide.
            var rect = EditedComponent.ComponentToPage(EditedComponent.ClientRectangle);
            edit.Left = StiConvert.XToScreen(Designer, rect.X) + 2;
            edit.Top = StiConvert.YToScreen(Designer, rect.Y) + 2;
            edit.Width = (int)(CurrentPage.Unit.ConvertToHInches(rect.Width) * CurrentPage.Zoom * scale) - 4;
            edit.Height = (int)(CurrentPage.Unit.ConvertToHInches(rect.Height) * CurrentPage.Zoom * scale) - 4;
            
            // The control is added to the page view before Focus, because an unparented control
            // cannot take focus.
            Designer.CurrentPageView.View.Controls.Add(edit);
            edit.Focus();

            // Runs after Focus so the caret can be moved to the character under the mouse.
            InitializeTextPosition(edit);
        }

        /// <summary>
        /// Редактирование текста для элементов дашборда
        /// </summary>
        private void OpenEditorForButtonElement(bool isKeystroke = false)
        {
            // Builds a single-line TextBox for a dashboard button element. It starts from the
            // style-based font and the element's alignment, and is then adjusted by the shared
            // color and font helpers.
            var scale = StiScaleUI.Factor;
            var element = EditedComponent as IStiButtonElement;

            var textBox = new TextBox
            {
                AutoSize = true,
                BorderStyle = BorderStyle.None,
                Text = element.Text,
                TextAlign = GetHorizontalAlignment(((IStiTextHorAlignment)element).HorAlignment),
                Font = StiDashboardStyleHelper.GetElementFontFromStyle(element, ((IStiFont)element).Font)
            };
            // The handlers are the same as for the other editor kinds, so Enter, Escape and focus
            // loss close it the same way.
            textBox.KeyDown += new KeyEventHandler(EditorTextBox_KeyDown);
            textBox.Leave += new EventHandler(EditorTextBox_Leave);

            EditorTextBox = textBox;

            SetBrush(textBox, element);
            SetTextBrush(textBox, element);
            // The element is treated as IStiFont above, so SetFont always applies here and
            // replaces the style font with the element's Font scaled by page zoom.
            SetFont(textBox, element);

            // When the text brush is a style brush, the style's fore color takes precedence over
            // the color SetTextBrush chose.
            if (element is IStiTextBrush textBrush && textBrush.TextBrush is StiStyleBrush)
                textBox.ForeColor = StiDashboardStyleHelper.GetForeColor(element);

            var rect = EditedComponent.ComponentToPage(EditedComponent.ClientRectangle);
            //take into account the margin and border stroke so that the text is inside the element
            rect = StiMarginHelper.ApplyMargin(EditedComponent as IStiElement, rect, false);
            rect = StiBorderElementHelper.GetBorderContentRect(rect, EditedComponent as IStiElement);

            textBox.Left = StiConvert.XToScreen(Designer, rect.X);
            textBox.Width = (int)(CurrentPage.Unit.ConvertToHInches(rect.Width) * CurrentPage.Zoom * scale);
            var height = (int)(CurrentPage.Unit.ConvertToHInches(rect.Height) * CurrentPage.Zoom * scale);
            // With AutoSize the TextBox height comes from its font, and the box is centered
            // vertically: a 40-pixel content height and a 20-pixel box give a 10-pixel offset.
            textBox.Top = StiConvert.YToScreen(Designer, rect.Y) + (height - textBox.Height) / 2;

            // A rounded top edge shifts the box right by the top-left radius and narrows it by
            // both top radii, all scaled by zoom, so the text stays off the curves.
            var cornerRadius = (EditedComponent as IStiCornerRadius)?.CornerRadius;
            if (cornerRadius != null)
            {
                //offset text depending on corner radius
                if (cornerRadius.TopLeft > 0 || cornerRadius.TopRight > 0)
                {
                    textBox.Left += StiScaleUI.I(cornerRadius.TopLeft * CurrentPage.Zoom);
                    textBox.Width -= StiScaleUI.I((cornerRadius.TopLeft + cornerRadius.TopRight) * CurrentPage.Zoom);
                }
            }

            Designer.CurrentPageView.View.Controls.Add(textBox);
            textBox.Focus();

            // Opening from a keystroke puts the caret at the end of the existing text;
            // InitializeTextPosition may still move it if the mouse lies over the box.
            if (isKeystroke)
            {
                textBox.SelectionStart = textBox.Text.Length;
                textBox.SelectionLength = 0;
            }

            InitializeTextPosition(textBox);
        }

        /// <summary>
        /// Редактирование заголовка для элементов дашборда
        /// </summary>
        private void OpenEditorForElementTitle()
        {
            // Builds a single-line TextBox over the element's title, styled from the title's own
            // font, alignment and colors.
            var scale = StiScaleUI.Factor;
            var element = EditedComponent as IStiTitleElement;

            var textBox = new TextBox
            {
                AutoSize = true,
                BorderStyle = BorderStyle.None,
                Text = element.Title.Text,
                TextAlign = GetHorizontalAlignment(element.Title.HorAlignment),
                Font = element.Title.Font
            };
            textBox.KeyDown += new KeyEventHandler(EditorTextBox_KeyDown);
            textBox.Leave += new EventHandler(EditorTextBox_Leave);

            EditorTextBox = textBox;
            // The title-specific overloads fall back to the dashboard style colors when the
            // title's color is transparent.
            SetBrush(textBox, EditedComponent as IStiElement, element.Title);
            SetTextBrush(textBox, EditedComponent as IStiElement, element.Title);
            SetHorAlignment(textBox, element.Title);
            SetFont(textBox, element.Title);
            SetTextOptions(textBox, element.Title);

            // The measured title height is used to center the box vertically and to reduce its
            // width.
            var titleSize = StiTitleMeasureHelper.MeasureTitle(element.Title);

            var rect = EditedComponent.ComponentToPage(EditedComponent.ClientRectangle);
            //take into account the margin and border stroke so that the text is inside the element
            rect = StiMarginHelper.ApplyMargin(EditedComponent as IStiElement, rect, false);
            rect = StiBorderElementHelper.GetBorderContentRect(rect, EditedComponent as IStiElement);

            // The left edge is nudged by the scaled StiScaleUI.I2 amount.
            rect.X += StiScaleUI.I2;

            textBox.Left = StiConvert.XToScreen(Designer, rect.X);
            textBox.Top = StiConvert.YToScreen(Designer, rect.Y);
            // Vertical centering within the title band applies only when the title is visible;
            // otherwise the box stays at the top of the content area.
            if (element.Title.Visible)
            {
                textBox.Top += (int)((titleSize.Value.Height * CurrentPage.Zoom) - textBox.Height) / 2;
            }
            // Width is the zoomed content width in pixels minus the measured title height.
            textBox.Width = (int)(CurrentPage.Unit.ConvertToHInches(rect.Width) * CurrentPage.Zoom * scale) - (int)titleSize.Value.Height;

            // Applies the same corner-radius offset as the button editor.
            var cornerRadius = (EditedComponent as IStiCornerRadius)?.CornerRadius;
            if (cornerRadius != null)
            {
                //offset text depending on corner radius
                if (cornerRadius.TopLeft > 0 || cornerRadius.TopRight > 0)
                {
                    textBox.Left += StiScaleUI.I(cornerRadius.TopLeft * CurrentPage.Zoom);
                    textBox.Width -= StiScaleUI.I((cornerRadius.TopLeft + cornerRadius.TopRight) * CurrentPage.Zoom);
                }
            }

            Designer.CurrentPageView.View.Controls.Add(textBox);
            textBox.Focus();

            InitializeTextPosition(textBox);
        }

        /// <summary>
        /// Places the caret at the character under the mouse, but only for a plain TextBox and only
        /// when the mouse lies strictly inside its bounds; a RichTextBox keeps its default caret.
        /// </summary>
        private static void InitializeTextPosition(Control control)
        {
            if (!(control is TextBox))
                return;

            var textBox = (TextBox)control;
            var cursorPoint = textBox.PointToClient(Cursor.Position);

            if (cursorPoint.X > 0 && cursorPoint.Y > 0 && cursorPoint.X < control.Width && cursorPoint.Y < control.Height)
            {
                var charIndex = textBox.GetCharIndexFromPosition(cursorPoint);
                // A charIndex of -1 means no character was found, and the selection is left as it
                // is.
                if (charIndex != -1)
                    textBox.Select(charIndex, 0);
            }
        }

        /// <summary>
        /// Multiline is tied to WordWrap, because a single-line TextBox cannot wrap.
        /// </summary>
        private void SetTextOptions(TextBox textBox, object component)
        {
            if (component is IStiTextOptions textComponent)
                textBox.WordWrap = textBox.Multiline = textComponent.TextOptions.WordWrap;
        }

        /// <summary>
        /// The color source is chosen in order: title ForeColor, then IStiForeColor, then the color
        /// of an IStiTextBrush. Without any of these the control keeps its default color.
        /// </summary>
        private void SetTextBrush(Control control, object component)
        {
            Color? color = null;

            if (component is IStiTitle title)
            {
                color = title.ForeColor;
            }
            else if (component is IStiForeColor foreColor)
            {
                color = foreColor.ForeColor;
            }
            else if (component is IStiTextBrush textBrush)
            {
                color = StiBrush.ToColor(textBrush.TextBrush);
            }

            if (color == null)
                return;

            // Only a value equal to the named Color.Transparent is replaced by the style or
            // default foreground. The alpha is removed in both cases so the control gets an opaque
            // color.
            control.ForeColor = color == Color.Transparent ? GetForegroundColor(component).RemoveAlpha() : color.Value.RemoveAlpha();
        }

        /// <summary>
        /// Uses the title's fore color unless it is transparent, in which case the dashboard
        /// style's fore color is used.
        /// </summary>
        private void SetTextBrush(Control control, IStiElement element, IStiTitle title)
        {
            var color = title.ForeColor != Color.Transparent ? title.ForeColor : StiDashboardStyleHelper.GetForeColor(element);
            control.ForeColor = color.RemoveAlpha();
        }

        /// <summary>
        /// Up to three interfaces are checked in sequence, and a later match overrides an earlier
        /// one, so IStiTextAlignment wins over both horizontal-alignment interfaces.
        /// </summary>
        private void SetHorAlignment(TextBox textBox, object component)
        {
            if (component is IStiHorAlignment aligment)
                textBox.TextAlign = GetHorizontalAlignment(aligment.HorAlignment);

            if (component is IStiTextHorAlignment textHorAlignment)
            {
                switch (textHorAlignment.HorAlignment)
                {
                    case StiTextHorAlignment.Left:
                        textBox.TextAlign = HorizontalAlignment.Left;
                        break;

                    case StiTextHorAlignment.Center:
                    // TextBox has no justified mode, so Width (justified) text is shown centered.
                    case StiTextHorAlignment.Width:
                        textBox.TextAlign = HorizontalAlignment.Center;
                        break;

                    case StiTextHorAlignment.Right:
                        textBox.TextAlign = HorizontalAlignment.Right;
                        break;
                }
            }

            if (component is IStiTextAlignment textAlignment)
            {
                switch (textAlignment.TextAlignment)
                {
                    case StiTextAlignment.Left:
                        textBox.TextAlign = HorizontalAlignment.Left;
                        break;

                    case StiTextAlignment.Center:
                        textBox.TextAlign = HorizontalAlignment.Center;
                        break;

                    case StiTextAlignment.Right:
                        textBox.TextAlign = HorizontalAlignment.Right;
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing for components without a font, leaving the current TextBox font.
        /// </summary>
        private void SetFont(TextBox textBox, object component)
        {
            if (!(component is IStiFont))
                return;

            var font = ((IStiFont)component).Font;
            // Only the size is scaled by page zoom, so a 10-point font at zoom 1.5 becomes 15
            // points; family, style, unit and GDI settings are copied unchanged.
            textBox.Font = new Font(font.FontFamily,
                (float)(font.Size * CurrentPage.Zoom),
                font.Style,
                font.Unit,
                font.GdiCharSet,
                font.GdiVerticalFont);
        }

        /// <summary>
        /// The first matching case wins: title BackColor, then BackColor, then BackgroundColor,
        /// then the color of a brush. Any other component keeps the control's default background.
        /// </summary>
        private void SetBrush(Control control, object component)
        {
            Color? color = null;

            switch (component)
            {
                case IStiTitle title:
                    color = title.BackColor;
                    break;
                case IStiBackColor backColor:
                    color = backColor.BackColor;
                    break;
                case IStiBackgroundColor backgroundColor:
                    color = backgroundColor.BackgroundColor;
                    break;
                case IStiBrush brush:
                    color = StiBrush.ToColor(brush.Brush);
                    break;
            }

            if (color == null)
                return;

            // A value equal to Color.Transparent is replaced by the element's style background or
            // the default constant, so the editor never shows see-through.
            control.BackColor = color == Color.Transparent ? GetDefaultBackgroundColor(component).RemoveAlpha() : color.Value.RemoveAlpha();
        }

        /// <summary>
        /// Uses the title's back color unless it is transparent, in which case the dashboard
        /// style's back color is used.
        /// </summary>
        private void SetBrush(Control control, IStiElement element, IStiTitle title)
        {
            var color = title.BackColor != Color.Transparent ? title.BackColor : StiDashboardStyleHelper.GetBackColor(element);
            control.BackColor = color.RemoveAlpha();
        }

        /// <summary>
        /// Values not listed fall back to Left.
        /// </summary>
        private HorizontalAlignment GetHorizontalAlignment(StiHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiHorAlignment.Left: return HorizontalAlignment.Left;
                case StiHorAlignment.Center: return HorizontalAlignment.Center;
                case StiHorAlignment.Right: return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Left;
        }

        /// <summary>
        /// Width (justified) maps to Center, and unlisted values fall back to Left.
        /// </summary>
        private HorizontalAlignment GetHorizontalAlignment(StiTextHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiTextHorAlignment.Left: return HorizontalAlignment.Left;
                case StiTextHorAlignment.Center:
                case StiTextHorAlignment.Width: return HorizontalAlignment.Center;
                case StiTextHorAlignment.Right: return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Left;
        }

        /// <summary>
        /// Dashboard elements take their fore color from the dashboard style; other components use
        /// the element default constant.
        /// </summary>
        private static Color GetForegroundColor(object component)
        {
            if (component is IStiElement element)
                return StiDashboardStyleHelper.GetForeColor(element);

            return StiElementConsts.ForegroundColor;
        }

        /// <summary>
        /// Dashboard elements take their back color from the dashboard style; other components use
        /// the element default constant.
        /// </summary>
        private static Color GetDefaultBackgroundColor(object component)
        {
            if (component is IStiElement element)
            {
                return StiDashboardStyleHelper.GetBackColor(element);
            }

            return StiElementConsts.BackgroundColor;
        }

        /// <summary>
        /// An I-beam cursor is shown while this tool is active.
        /// </summary>
        public override Cursor GetCursor()
        {
            return Cursors.IBeam;
        }

        #endregion

        #region Events
        #region Methods.Event
        /// <summary>
        /// A session that is already open is committed before the undo snapshot is saved. This puts
        /// its text in the undo history and not in the new session's state.
        /// </summary>
        public void StartTextEditor(StiComponent component, bool isKeystroke = false)
        {
            if (EditorTextBox != null)
                TextEditorClose();

            Designer.UndoRedoSave(Loc.Get("Toolbox", "TextEditor"), true);

            TextEditorOpen(component, isKeystroke);
        }

        /// <summary>
        /// Escape closes with cancel and Enter commits. The checks that follow still run on an
        /// already closed editor, but with EditorTextBox null a second close only resets state.
        /// </summary>
        protected void EditorTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                TextEditorClose(true);
            }

            if (e.KeyCode == Keys.Enter)
            {
                TextEditorClose();
            }

            // Arrow keys are intercepted only when AllowCursorKeys was set on open, that is, for
            // an initially empty text component. Each arrow commits and moves the designer
            // selection in that direction.
            if (!AllowCursorKeys)
                return;

            if (e.KeyCode == Keys.Left)
            {
                TextEditorClose();
                StiSelectionTransfer.MoveLeft(Designer);
            }

            if (e.KeyCode == Keys.Right)
            {
                TextEditorClose();
                StiSelectionTransfer.MoveRight(Designer);
            }

            if (e.KeyCode == Keys.Up)
            {
                TextEditorClose();
                StiSelectionTransfer.MoveUp(Designer);
            }

            if (e.KeyCode == Keys.Down)
            {
                TextEditorClose();
                StiSelectionTransfer.MoveDown(Designer);
            }
        }

        /// <summary>
        /// Each Leave starts its own 500 ms timer. The timer stops and disposes itself before
        /// closing, so it fires only once.
        /// </summary>
        protected void EditorTextBox_Leave(object sender, EventArgs e)
        {
            //don't close editor immediately - because we can open "Select font" or "Execute SQL" dialog etc
            Timer timer = new Timer();
            timer.Interval = 500;
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                timer.Dispose();

                TextEditorClose();
            };
            timer.Start();
        }

        /// <summary>
        /// Deactivating the tool commits any open editor.
        /// </summary>
        protected override void OnDeactivated(EventArgs e)
        {
            this.TextEditorClose();
        }

        /// <summary>
        /// A click outside the open editor's bounds commits it. Then an undo point is saved and an
        /// editor is opened for the component under the cursor, if there is one.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (EditorTextBox != null)
            {
                var point = Designer.CurrentPageView.View.PointToClient(Cursor.Position);
                // The test uses view client coordinates, because the editor's Location is relative
                // to the page view.
                var isOverTextEditor = new Rectangle(EditorTextBox.Location, EditorTextBox.Size).Contains(point.X, point.Y);
                if (!isOverTextEditor)
                    TextEditorClose();
            }

            Designer.UndoRedoSave(Loc.Get("Toolbox", "TextEditor"), true);
            TextEditorOpen(false);
        }
        #endregion

        public StiTextEditorToolService()
        {
        }
        #endregion
    }
}
