using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Visuals;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Editable;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// The editor tool: over each editable text and check box of the shown pages it lays an editor (a text box
    /// that writes the text back, a check box overlay that toggles its value).
    /// </summary>
    public partial class StiViewerControl
    {
        #region Fields
        private readonly List<Control> editors = new();
        #endregion

        #region Methods
        private void CheckEditableComponents()
        {
            isEditableComponentsPresent = CurrentReport != null && CurrentReport.RenderedPages.Cast<StiPage>()
                .Any(page => page.GetComponents().Cast<StiComponent>().Any(comp => comp is IStiEditable editable && editable.Editable));
        }

        private void OpenEditor()
        {
            CloseEditor();
            IsToolEditorActivated = true;

            foreach (var pageInfo in showingPages.Where(p => p.PageVisual != null && p.PageVisual.IsPageContentRendered))
            {
                foreach (var pair in pageInfo.PageVisual.Visuals)
                {
                    if (pair.Key is not IStiEditable { Editable: true } || pair.Value.Parent is not Panel parent)
                        continue;

                    var visual = pair.Value;
                    var width = double.IsNaN(visual.Width) ? visual.Bounds.Width : visual.Width;
                    var height = double.IsNaN(visual.Height) ? visual.Bounds.Height : visual.Height;

                    Control editor = pair.Key switch
                    {
                        StiText text when visual is StiTextVisual textVisual => new StiEditorTextBox(this, text, textVisual, new Rect(0, 0, width, height)),
                        StiCheckBox checkBox when visual is StiCheckBoxVisual checkBoxVisual => new StiEditorCheckBox(this, checkBox, checkBoxVisual) { Width = width, Height = height },
                        _ => null
                    };
                    if (editor == null)
                        continue;

                    Canvas.SetLeft(editor, Canvas.GetLeft(visual));
                    Canvas.SetTop(editor, Canvas.GetTop(visual));
                    parent.Children.Add(editor);
                    editors.Add(editor);
                }
            }
            UpdateControlsState();
        }

        internal void CloseEditor()
        {
            foreach (var editor in editors)
                (editor.Parent as Panel)?.Children.Remove(editor);

            editors.Clear();
            if (IsToolEditorActivated)
            {
                IsToolEditorActivated = false;
                UpdateControlsState();
            }
        }
        #endregion

        #region Handlers
        private void ButtonToolEditorSwitch_Click(object sender, RoutedEventArgs e)
        {
            if (IsToolEditorActivated)
                CloseEditor();
            else
                OpenEditor();
        }
        #endregion
    }
}
