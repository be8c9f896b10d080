/*
 * Opens the designer's event editors, which are a code editor dialog and a Blockly blocks editor
 * window, and lets the user move between them. EditCodeEvent and EditBlocklyEvent call each other.
 * When the code dialog closes with SwitchToBlocks set, the blocks editor opens, and the blocks
 * window's SwitchToCode handler reopens the code editor. Before a code dialog is shown, an undo
 * point is saved and the form is made owned by the designer. The blocks window is centered over
 * the designer's form in scaled screen coordinates.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Data;
using Stimulsoft.Report.Units;
using Stimulsoft.Base.Blocks;
using Stimulsoft.Report.Gauge.Events;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Editors
{
    public sealed class StiEventEditor
    {
        #region Methods.statical
        public static DialogResult EditEvent(StiReport report, StiEvent ev)
        {
            using (var editor = new StiEventEditorForm(report, ev, true, -1, -1))
            {
                // The undo point is saved before the dialog is shown, so it holds the event as it
                // was before editing.
                report?.Designer?.UndoRedoSave(StiLocalization.Get("FormTitles", "EventEditorForm"), true);
                report?.Designer?.AddOwnedForm(editor);
                return editor.ShowDialog();
            }
        }

        public static DialogResult EditCodeEvent(StiReport report, StiEvent ev, string blocklyXml = null)
        {
            using (var editor = new StiEventEditorForm(report, ev, true, -1, -1))
            {
                report?.Designer?.UndoRedoSave(StiLocalization.Get("FormTitles", "EventEditorForm"), true);
                report?.Designer?.AddOwnedForm(editor);

                editor.BlocklyXml = blocklyXml;

                var dialogResult = editor.ShowDialog();

                if (editor.SwitchToBlocks)
                {
                    // If the editor text is already Blockly XML, the blocks editor opens on the
                    // event's existing Script. Otherwise the Script is cleared and the code text
                    // is passed to the blocks editor as currentScript.
                    var fromCode = editor.CodeEditorText.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">");
                    if (fromCode)
                    {
                        EditBlocklyEvent(report, ev);
                        // This is the code dialog's result, not the blocks editor's.
                        return dialogResult;
                    }

                    ev.Script = string.Empty;
                    EditBlocklyEvent(report, ev, editor.CodeEditorText);
                }

                return dialogResult;
            }
        }

        public static DialogResult EditBlocklyEvent(StiReport report, StiEvent eventValue, string currentScript = null)
        {
            nint? parentHandle = null;
            PointD? centerPoint = null;

            if (report?.Designer != null)
            {
                var designer = report.Designer as StiDesignerControl;
                if (designer != null)
                {
                    parentHandle = designer.Handle;
                    centerPoint = GetDesignerCenterPoint(designer);
                }
            }

            // These six event types are flagged as value events for the editor factory.
            var valueEvent = eventValue is StiGetDataUrlEvent ||
                             eventValue is StiGetImageURLEvent ||
                             eventValue is StiGetExcelSheetEvent ||
                             eventValue is StiGetExcelValueEvent ||
                             eventValue is StiGetValueEvent ||
                             eventValue is StiGetTextEvent;

            var blocksEditorWindow = StiBlocklyEditorCreator.GetBlocklyEditorWindow(eventValue.Script, report, eventValue, valueEvent);
            // If no window could be created, the event is left unchanged.
            if (blocksEditorWindow == null)
                return DialogResult.Cancel;

            // The code text reaches the window only while AI chat is enabled.
            if (StiAIHelper.IsAIChatEnabled())
                blocksEditorWindow.CodeScript = currentScript;

            blocksEditorWindow.SwitchToCode += (s, e) =>
            {
                var stiEvent = blocksEditorWindow.EventValue as StiEvent;
                // The Script is cleared before the code editor reopens, and the blocks XML is
                // forwarded only when AI chat is enabled.
                stiEvent.Script = string.Empty;

                var blocklyXml = blocksEditorWindow.Xml;
                if (!StiAIHelper.IsAIChatEnabled())
                    blocklyXml = null;

                EditCodeEvent(blocksEditorWindow.Report as StiReport, stiEvent, blocklyXml);
            };

            var result = blocksEditorWindow.ShowDialog(parentHandle, centerPoint);
            // Only a true result stores the XML. A false or null result leaves Script unchanged
            // and returns Cancel.
            if (result == true)
            {
                eventValue.Script = blocksEditorWindow.Xml;
            }

            return result != true ? DialogResult.Cancel : DialogResult.OK;
        }

        internal static PointD GetDesignerCenterPoint(StiDesignerControl designer)
        {
            var parentForm = designer.FindForm();

            var screenPos = parentForm.PointToScreen(System.Drawing.Point.Empty);
            var scale = StiScaleUI.System;

            // For a form at screen position (100, 50) with size 800x600 and a scale of 1.5,
            // centerX = (100 + 400) * 1.5 = 750 and centerY = (50 + 300) * 1.5 = 525. The halving
            // is integer division.
            var centerX = (screenPos.X + parentForm.Width / 2) * scale;
            var centerY = (screenPos.Y + parentForm.Height / 2) * scale;

            return new PointD(centerX, centerY);
        }
        #endregion
    }
}
