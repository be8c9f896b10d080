/*
 * Runs in-place text editing of a rendered report inside the viewer. Open gathers the editable
 * components from every rendered page, and a single StiEditorTextBox is then laid over the
 * component at Index. Index is the shared cursor: Next, Prev and First move it with wraparound and
 * update highlight states. Tab and Shift+Tab in the box destroy the editor, move the cursor and
 * create a new editor. DestroyEditor must run before the cursor moves, because it writes the box
 * text back to the component at the current Index and rerenders that page.
 */
using System;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using static Stimulsoft.Base.SL.Extensions;
using System.Windows.Media;



namespace Stimulsoft.Report.Viewer
{
    #region class StiTextEditor
    [System.ComponentModel.DesignTimeVisible(false)]
    internal class StiTextEditor
    {
        #region Events
        
        /// <summary>
        /// Tab and Escape are marked handled so the key is not processed further.
        /// </summary>
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                    e.Handled = true;
                    // Destroying first stores the text in the component at the old Index; moving
                    // first would write it into the neighbouring component.
                    this.DestroyEditor();

                    // The comparison is exact, so Shift+Tab walks backwards while Ctrl+Shift+Tab
                    // counts as forward.
                    if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Shift)
                        this.Prev();

                    else this.Next();

                    this.CreateEditor();
                    break;

                // Closing is handed to the viewer control rather than done through this object.
                case Key.Escape:
                    e.Handled = true;
                    this.viewerControl.CloseEditor();
                    break;
            }
        }

        /// <summary>
        /// Any change in the box flags the report as edited in the viewer; without a viewer or
        /// report it does nothing.
        /// </summary>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            if ((this.viewerControl != null) && (this.viewerControl.CurrentReport != null))
                this.viewerControl.CurrentReport.IsEditedInViewer = true;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Editable components other than checkboxes, in rendered page order; Tab navigation and
        /// the text box walk this list.
        /// </summary>
        public List<StiComponent> Components = new List<StiComponent>();
        /// <summary>
        /// Every editable component found by Open, checkboxes included.
        /// </summary>
        public List<StiComponent> AllComponents = new List<StiComponent>();
        /// <summary>
        /// Position in Components of the component being edited.
        /// </summary>
        public int Index = 0;
        /// <summary>
        /// The overlaid text box, null while no editor is open.
        /// </summary>
        public StiEditorTextBox Editor;
        #endregion

        #region Properties
        public StiComponent Component
        {
            // Returns null when Index is past the end, for example while Components is empty.
            get
            {
                if (Components.Count <= Index) return null;
                return Components[Index];
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Moves forward with wraparound: with three components and Index 2, the cursor returns to
        /// 0. The old component drops back to Temp and the new one becomes Selected; with no
        /// current component, Index is reset to 0 and nothing is highlighted.
        /// </summary>
        public void Next()
        {
            if (this.Component == null)
            {
                this.Index = 0;
            }
            else
            {
                this.Component.HighlightState = StiHighlightState.Temp;
                this.Index++;
                if (this.Index >= Components.Count) this.Index = 0;
                this.Component.HighlightState = StiHighlightState.Selected;
            }
            this.viewerControl.UpdateHighlightsPlacement();
        }

        /// <summary>
        /// Mirror of Next: with three components, Index 0 wraps to 2.
        /// </summary>
        public void Prev()
        {
            if (this.Component == null)
            {
                this.Index = 0;
            }
            else
            {
                this.Component.HighlightState = StiHighlightState.Temp;
                this.Index--;
                if (this.Index < 0) this.Index = Components.Count - 1;
                this.Component.HighlightState = StiHighlightState.Selected;
            }
            this.viewerControl.UpdateHighlightsPlacement();
        }

        /// <summary>
        /// Resets the cursor to the first component and marks it Selected if one exists.
        /// </summary>
        public void First()
        {
            this.Index = 0;

            if (this.Component != null) this.Component.HighlightState = StiHighlightState.Selected;

            this.viewerControl.UpdateHighlightsPlacement();
        }

        /// <summary>
        /// Scrolls the viewer to the editor's bounds, and does nothing when no editor is open.
        /// </summary>
        public void ScrollToCurEditor()
        {
            if (Editor != null)
                this.viewerControl.ScrollToRect(new System.Windows.Rect(Editor.Left, Editor.Top, Editor.Width, Editor.Height));
        }

        public void DestroyEditor()
        {
            // Once Editor has been cleared, a second call returns here.
            if (this.Editor == null) return;

            // When Index is out of range, the editor is still removed but its text is not stored
            // anywhere.
            if ((this.Components != null) && (this.Index >= 0) && (this.Index < this.Components.Count))
            {
                StiOptions.Engine.GlobalEvents.InvokeEndEditingInPreview(this.Components[this.Index], EventArgs.Empty);

                ((IStiText)this.Component).Text.Value = this.Editor.Text;
                // The component's page position among the rendered pages selects which page is
                // rerendered to show the new text.
                var pageNum = viewerControl.CurrentReport.RenderedPages.IndexOf(this.Component.Page);

                this.viewerControl.RerenderPageContent(pageNum);
            }
            this.viewerControl.InvokeTextEditorClose(this.Editor);
            this.viewerControl.view.RemoveControl(this.Editor);
            this.Editor = null;
        }

        /// <summary>
        /// Builds an editor for the component at Index from its alignment, colours, wrapping and
        /// font, places it over the component and fades it in. No editor is created while
        /// Components is empty.
        /// </summary>
        public void CreateEditor()
        {
            StiComponent comp = this.Components.Count == 0 ? null : this.Components[this.Index];

            if (comp != null)
            {
                StiOptions.Engine.GlobalEvents.InvokeStartEditingInPreview(comp, EventArgs.Empty);

                // Rich text components raise the start-editing event but get no editor, and Editor
                // stays unchanged.
                if (comp is StiRichText)
                {
                    return;
                }
                else
                {
                    this.Editor = new StiEditorTextBox();

                    // If a component implements both alignment interfaces, the text alignment
                    // block below runs last and wins.
                    if (comp is IStiHorAlignment)
                    {
                        switch (((IStiHorAlignment)comp).HorAlignment)
                        {
                            case Stimulsoft.Base.Drawing.StiHorAlignment.Left:
                                this.Editor.TextAlignment = TextAlignment.Left;
                                break;

                            case Stimulsoft.Base.Drawing.StiHorAlignment.Right:
                                this.Editor.TextAlignment = TextAlignment.Right;
                                break;

                            case Stimulsoft.Base.Drawing.StiHorAlignment.Center:
                                this.Editor.TextAlignment = TextAlignment.Center;
                                break;
                        }
                    }

                    if (comp is IStiTextHorAlignment)
                    {
                        switch (((IStiTextHorAlignment)comp).HorAlignment)
                        {
                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Left:
                                this.Editor.TextAlignment = TextAlignment.Left;
                                break;

                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Right:
                                this.Editor.TextAlignment = TextAlignment.Right;
                                break;

                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Center:
                                this.Editor.TextAlignment = TextAlignment.Center;
                                break;

                            // Width alignment maps to justified text.
                            case Stimulsoft.Base.Drawing.StiTextHorAlignment.Width:
                                this.Editor.TextAlignment = TextAlignment.Justify;
                                break;
                        }
                    }

                    this.Editor.KeyDown += this.TextBoxKeyDown;
                    this.Editor.TextChanged += this.TextBoxTextChanged;

                    System.Windows.Media.Color color = Colors.White;

                    if (comp is IStiBrush)
                    {
                        System.Windows.Media.Color brushColor = StiBrush.ToColor(((IStiBrush)comp).Brush);
                        brushColor.A = 255;
                        this.Editor.Background = new System.Windows.Media.SolidColorBrush(brushColor);
                    }
                    this.Editor.Background = new System.Windows.Media.SolidColorBrush(color);

                    // Components without a text brush get black text.
                    if (comp is IStiTextBrush)
                        this.Editor.Foreground = ((IStiTextBrush)comp).TextBrush.ToSLBrush();
                    else
                        this.Editor.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

                    if (comp is IStiTextOptions) this.Editor.TextWrapping = ((IStiTextOptions)comp).TextOptions.WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;

                    // Italic, bold and the font family name are copied from the component's font.
                    if (comp is IStiText)
                    {
                        System.Drawing.Font f = ((IStiFont)comp).Font;
                        this.Editor.FontStyle = f.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                        this.Editor.FontWeight = f.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                        this.Editor.FontFamily = new System.Windows.Media.FontFamily(f.FontFamily.Name);

                        // For example, a size of 10 at page zoom 2 gives 10 × 1.35 × 2 = 27.
                        this.Editor.FontSize = f.Size * 1.35 * comp.Page.Zoom;

                        this.Editor.TextWrapping = ((IStiTextOptions)comp).TextOptions.WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
                    }

                    // This cast requires the component to implement IStiText.
                    this.Editor.Text = ((IStiText)comp).Text.Value;
                    // Enter inserts line breaks instead of being ignored by the box.
                    this.Editor.AcceptsReturn = true;

                    StiPageVisual visual = this.viewerControl.GetPageVisualFromPage(comp.Page);
                    
                    // The component's rectangle on its page visual sets the editor's position and
                    // size below.
                    Rect r = this.viewerControl.GetComponentRect(comp, visual);
                                        
                    this.viewerControl.view.AddControl(this.Editor);
                    // The box starts transparent and fades to fully opaque over half a second.
                    this.Editor.Opacity = 0;

                    // Focus is requested again once the box has loaded, in addition to the direct
                    // call at the end.
                    this.Editor.Loaded += (param0, param1) => { Editor.Focus(); };

                    this.Editor.Left = r.X;
                    this.Editor.Top = r.Y;

                    this.Editor.Width = r.Width;
                    this.Editor.Height = r.Height;
                    
                    this.Editor.AnimateOpacityTo(1, TimeSpan.FromSeconds(0.5), TimeSpan.Zero);

                    this.ScrollToCurEditor();
                    // The viewer's current page follows the component being edited.
                    this.viewerControl.CurrentPrintPage = viewerControl.CurrentReport.RenderedPages.IndexOf(this.Component.Page);

                    this.viewerControl.InvokeTextEditorOpen(this.Editor);
                    
                    this.Editor.Focus();
                }
            }
        }

        public void Open()
        {
            // Without a report, Open does nothing. Otherwise it raises the enable-editor-mode
            // event and rebuilds both lists from scratch.
            if (this.viewerControl.CurrentReport != null)
            {
                StiOptions.Engine.GlobalEvents.InvokeEnableEditorMode(this.viewerControl.CurrentReport, EventArgs.Empty);

                this.Index = 0;
                this.Components.Clear();
                this.AllComponents.Clear();

                foreach (StiPage page in viewerControl.CurrentReport.RenderedPages)
                {
                    StiComponentsCollection comps = page.GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        if (comp is IStiEditable && ((IStiEditable)comp).Editable)
                        {
                            // Every editable component is shown with the Temp highlight,
                            // checkboxes included.
                            comp.HighlightState = StiHighlightState.Temp;
                            // Checkboxes stay out of Components, so Tab navigation and the text
                            // box skip them.
                            if (!(comp is StiCheckBox))
                                this.Components.Add(comp);
                            
                            this.AllComponents.Add(comp);
                        }
                    }
                }
                // Index is already 0 here, so the editor opens on the first component, and First
                // then marks that component Selected.
                this.CreateEditor();

                this.First();
            }            
        }

        public void Close()
        {
            // The editor is destroyed first, so pending text is stored before the report check.
            this.DestroyEditor();

            if ((this.viewerControl.CurrentReport == null)) return;

            foreach (StiPage page in viewerControl.CurrentReport.RenderedPages)
            {
                StiComponentsCollection comps = page.GetComponents();
                foreach (StiComponent comp in comps)
                {
                    // Every component on every rendered page is reset, not only the editable ones.
                    comp.HighlightState = StiHighlightState.Unselected;
                }
            }
            this.viewerControl.UpdateHighlightsPlacement();
        }
     
        /// <summary>
        /// Drops the references to the navigable list, the viewer and the editor.
        /// </summary>
        public void Dispose()
        {
            this.Components = null;
            this.viewerControl = null;
            this.Editor = null;
        }
        #endregion

        /// <summary>
        /// Viewer hosting the pages and the editor; it is set by the constructor and used by most
        /// methods.
        /// </summary>
        private StiSLViewerControl viewerControl;
        public StiTextEditor(StiSLViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
    }
    #endregion
}
