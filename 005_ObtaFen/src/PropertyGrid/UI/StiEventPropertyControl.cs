/*
 * Edits the script text of a StiEvent property across one or more selected objects. The text box
 * shows the shared script, or a read-only Blocks placeholder when the script is Blockly XML, and
 * typed edits are committed on Enter or when focus leaves. The edit button picks the code editor
 * or the Blockly editor from the designer's script mode and the current script. Both editors route
 * their results through ApplyNewValue, which writes the script, refreshes the report, notifies the
 * shell and redraws the box.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge.Events;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiEventPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Last committed script, or null when the selected objects' scripts differ, which shows as
        /// empty text.
        /// </summary>
        private string oldValue;
        #endregion

        #region Constructors
        public StiEventPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.oldValue = GetActualValue();

            SetViewText(oldValue);

            this.textBox.KeyDown += TextBox_KeyDown;
            this.textBox.TextChanged += TextBox_TextChanged;
            this.textBox.LostFocus += TextBox_LostFocus;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handles three cases. Null or empty gives an editable empty box. A script beginning with
        /// the Blockly XML root shows the localized Blocks placeholder and locks the box so the XML
        /// cannot be typed over. Any other script is shown as is.
        /// </summary>
        private void SetViewText(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                this.textBox.IsReadOnly = false;
                this.textBox.Text = string.Empty;
            }
            else if(value.StartsWith("<xml xmlns="))
            {
                this.textBox.IsReadOnly = true;
                this.textBox.Text = "(" + StiLocalization.Get("PropertyMain", "Blocks") + ")";
            }
            else
            {
                this.textBox.IsReadOnly = false;
                this.textBox.Text = value;
            }
        }

        /// <summary>
        /// Reads each object's StiEvent and compares the Script strings with the first, returning
        /// null on the first mismatch; every object must hold a non-null StiEvent in this property.
        /// </summary>
        private string GetActualValue()
        {
            var value = ((StiEvent)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0])).Script;

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    var nextValue = ((StiEvent)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index])).Script;
                    if (value != nextValue) return null;
                }
            }

            return value;
        }

        /// <summary>
        /// The script is assigned on the existing StiEvent instance of each object rather than
        /// replacing the event.
        /// </summary>
        private void ApplyNewValue(string newValue)
        {
            if (oldValue == newValue) return;

            foreach (var control in objs)
            {
                var stiEvent = (StiEvent)control.GetType().GetProperty(property.Name).GetValue(control);
                stiEvent.Script = newValue;
            }

            propertyState.Shell.UpdateReport(this.propertyState);

            this.propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newValue);
            this.oldValue = newValue;

            // Redrawing the text raises TextChanged, which sets IsChanged, so the flag is cleared
            // afterwards to mark the box as matching the stored value.
            SetViewText(newValue);
            this.textBox.IsChanged = false;
        }

        /// <summary>
        /// Returns true only when the Blockly dialog is confirmed, and then its Xml becomes the new
        /// script. blocklyEditorNotFound is set when no editor window could be created, which lets
        /// callers fall back to the code editor. The dialog is built from the first selected
        /// object's event.
        /// </summary>
        private bool EditBlocklyEvent(out bool blocklyEditorNotFound)
        {
            #region Open Blockly editor
            blocklyEditorNotFound = false;
            var report = propertyState.Shell.designerControl.Report;
            var type = objs[0].GetType();
            var pi = type.GetProperty(property.Name);
            var value = (StiEvent)pi.GetValue(objs[0], null);
            // Main window handle of the current process, used as the owner of the dialog.
            var hwnd = Process.GetCurrentProcess().MainWindowHandle;
            // The listed event types make GetBlocklyEditorWindow receive isGetExpression as true.
            var isGetExpression =
                value is StiGetDataUrlEvent ||
                value is StiGetImageURLEvent ||
                value is StiGetExcelSheetEvent ||
                value is StiGetExcelValueEvent ||
                value is StiGetValueEvent ||
                value is Stimulsoft.Report.Gauge.Events.StiGetTextEvent;
            var blocksEditorWindow = StiBlocklyEditorCreator.GetBlocklyEditorWindow(value.Script, report, value, isGetExpression);
            if (blocksEditorWindow == null)
            {
                blocklyEditorNotFound = true;
                return false;
            }

            // Switching to code from the Blockly window clears the edited event's script and opens
            // the code editor with that empty text.
            blocksEditorWindow.SwitchToCode += (a, b) =>
            {
                var val = blocksEditorWindow.EventValue as StiEvent;
                val.Script = string.Empty;

                EditCodeEvent(val.Script);
            };

            var result = blocksEditorWindow.ShowDialog(hwnd);
            if (result == true)
            {
                ApplyNewValue(blocksEditorWindow.Xml);
            }
            return result == true;
            #endregion
        }

        /// <summary>
        /// Opens the text editor for the designer's report with the given script; the edited text
        /// comes back through TextEditorWindow_Closed.
        /// </summary>
        private void EditCodeEvent(string script)
        {
            #region Open Code editor
            StiModalDialogLauncher.RunTextEditorWindow(
                propertyState.Shell.designerControl,
                propertyState.Shell.designerControl.Report,
                script,
                StiCodeEditorMode.EditorCode,
                null,
                TextEditorWindow_Closed,
                null);
            #endregion
        }

        /// <summary>
        /// False whenever the Blockly assembly is not loaded. An empty script defers to the
        /// designer's script mode, and a non-empty one qualifies only when it starts with the
        /// Blockly XML root element.
        /// </summary>
        private static bool IsAlowScriptsBlocklyEditor(Stimulsoft.Report.StiReport report, string script)
        {
            if(StiBlocklyEditorCreator.IsAssemblyLoaded)
            {
                if (string.IsNullOrEmpty(script))
                    return AlowScriptsUsedBlocksScript(report);

                return script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">");
            }

            return false;
        }

        /// <summary>
        /// In CodeAutomatically mode the whole report is serialized and searched for the Blockly
        /// root element in its escaped form, since scripts sit as text inside the saved report.
        /// BlocksScript mode always qualifies and any other mode never does.
        /// </summary>
        private static bool AlowScriptsUsedBlocksScript(Stimulsoft.Report.StiReport report)
        {
            if (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.CodeAutomatically)
            {
                string saveStr = report.SaveToString();
                return saveStr.Contains ("<xml xmlns=\"https://developers.google.com/blockly/xml\">".Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
            }
            else if (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.BlocksScript)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same prefix test as IsAlowScriptsBlocklyEditor, but an empty script is judged by
        /// report.UsedBlocksScript instead of the script mode.
        /// </summary>
        private static bool IsBlocklyEditor(Stimulsoft.Report.StiReport report, string script)
        {
            if (StiBlocklyEditorCreator.IsAssemblyLoaded)
            {
                if (!string.IsNullOrEmpty(script))
                    return (script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">"));
                else
                    return report.UsedBlocksScript();
            }

            return false;
        }
        #endregion

        #region Handlers
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textBox.IsChanged = true;
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;

                // A read-only box holds only the placeholder, so Enter clears the flag rather than
                // saving the placeholder as script.
                if (this.textBox.IsReadOnly)
                {
                    this.textBox.IsChanged = false;
                    return;
                }

                if (this.textBox.IsChanged)
                    ApplyNewValue(this.textBox.Text);
            }
            else
            {
                // Other keys mark the box changed only when its text differs from the committed
                // script, with null compared as empty.
                if (!this.textBox.IsReadOnly && this.textBox.Text != (this.oldValue ?? string.Empty))
                    this.textBox.IsChanged = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Nothing is committed when focus leaves an unchanged box.
            if (this.textBox.IsChanged == false) return;
            e.Handled = true;

            if (this.textBox.IsChanged)
                ApplyNewValue(this.textBox.Text);
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            var report = propertyState.Shell.designerControl.Report;
            // A read-only box shows the placeholder, so the stored script is handed to the editor
            // instead.
            var eventString = this.textBox.IsReadOnly ? this.oldValue : this.textBox.Text;

            // With scripts allowed to run, CSharpOrVBNetScript mode uses the code editor.
            // CodeAutomatically mode also does, unless the script or the report points to Blockly.
            if (report.IsAllowScriptsToRun())
            {
                if (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.CSharpOrVBNetScript ||
                    (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.CodeAutomatically && !IsAlowScriptsBlocklyEditor(report, eventString)))
                {
                    EditCodeEvent(eventString);
                    return;
                }
            }

            // With the Blockly assembly loaded and a script beginning with the Blockly root
            // element, the Blockly editor opens when the report uses blocks script. The code
            // editor is used when the report does not, or when no Blockly window can be created.
            if (IsBlocklyEditor(report, eventString))
            {
                if (report.UsedBlocksScript())
                {
                    bool blocklyEditorNotFound;
                    EditBlocklyEvent(out blocklyEditorNotFound);
                    if (!blocklyEditorNotFound) return;
                }

                EditCodeEvent(eventString);
            }
            else
            {
                EditCodeEvent(eventString);
            }
        }

        private void TextEditorWindow_Closed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;

            // Switching to blocks first commits an empty script and then opens the Blockly editor.
            // Otherwise the editor's text is committed, and ApplyNewValue drops it when it is
            // unchanged.
            if (window.SwitchToBlocks)
            {
                ApplyNewValue(string.Empty);

                bool blocklyEditorNotFound;
                EditBlocklyEvent(out blocklyEditorNotFound);
            }
            else
            {
                ApplyNewValue(window.TextValue);
            }
        }
        #endregion
    }
}
