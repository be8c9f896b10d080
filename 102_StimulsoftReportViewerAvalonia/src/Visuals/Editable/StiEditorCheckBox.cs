/*
 * Lays a translucent, rounded, grey-outlined rectangle over a check box in the viewer and turns
 * each pointer press on it into an edit. The press takes the two choices from the check box's
 * Values string and switches CheckedValue between them. It then flags the viewer's current report
 * as edited and asks the check box visual to redraw. The constructor stores the viewer, component
 * and visual and hooks up the press handler, so every edit goes through those three references.
 */
using System;
using System.Globalization;
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.Editable;

internal sealed class StiEditorCheckBox : Rectangle
{
    private StiViewerControl viewer;
    private StiCheckBox checkBox;
    private StiCheckBoxVisual visual;

    private void StiEditorCheckBox_PointerPressed(object sender, PointerPressedEventArgs e)
    {
        // Marking the press handled stops it from reaching any handler further up the tree.
        e.Handled = true;

        // Separators are tried in a fixed order: '/' first, then ';', then ','. For example,
        // "Yes/No" gives ["Yes", "No"]. A Values string with none of them leaves values null, and
        // the press then changes nothing.
        string[] values = null;
        if (this.checkBox.Values.IndexOf('/') != -1)
        {
            values = this.checkBox.Values.Split('/');
        }
        else if (this.checkBox.Values.IndexOf(';') != -1)
        {
            values = this.checkBox.Values.Split(';');
        }
        else if (this.checkBox.Values.IndexOf(',') != -1)
        {
            values = this.checkBox.Values.Split(',');
        }

        if (values == null)
            return;

        // The check compares trimmed, lower-cased text. A null value, or one that matches the
        // second choice, moves to the first choice, and anything else moves to the second. With
        // "Yes/No": null or " no" becomes "Yes", while "Yes" or "Maybe" becomes "No".
        if (this.checkBox.CheckedValue == null || this.checkBox.CheckedValue.ToString().ToLower(CultureInfo.InvariantCulture).Trim() == values[1].ToLower(CultureInfo.InvariantCulture).Trim())
        {
            this.checkBox.CheckedValue = values[0];
        }
        else
        {
            this.checkBox.CheckedValue = values[1];
        }

        if (this.viewer != null && this.viewer.CurrentReport != null)
        {
            this.viewer.CurrentReport.IsEditedInViewer = true;
        }

        this.visual.UpdateAfterEditable();
    }

    #region Ctor
    public StiEditorCheckBox(StiViewerControl viewer, StiCheckBox checkBox, StiCheckBoxVisual visual)
    {
        this.viewer = viewer;
        this.checkBox = checkBox;
        this.visual = visual;

        this.Stroke = Brushes.Gray;
        this.StrokeThickness = 2;
        this.RadiusX = 2;
        this.RadiusY = 2;
        // An alpha of 50 out of 255 keeps the tint faint, so the rendered check box stays visible
        // under it.
        this.Fill = new SolidColorBrush(Color.FromArgb(50, 255, 215, 000));
        this.PointerPressed += StiEditorCheckBox_PointerPressed;
    }
    #endregion
}
