/*
 * Renders one event row in the property grid, with a localized event name, a read-only text box
 * summarising the event's script and a "..." button that opens an editor. The constructor stores
 * the shell, the selected objects and the event property name, then Initialize builds the row and
 * reads the current script through reflection. The button chooses between the Blockly editor and
 * the code editor from the script content and the designer options. Each editor's accepted result
 * goes through SetNewValue, which refreshes the text box and writes the script into every selected
 * object.
 */
#region Using directives
using Stimulsoft.Base;
using Stimulsoft.Base.Blocks;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge.Events;
using System;
using System.Diagnostics;
using Stimulsoft.Base.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using ObtaFen.Editors;
#endregion

namespace ObtaFen.PropertyGrid
{
    internal class StiPropertyGridEvent : ContentControl
    {
        #region Fields
        /// <summary>
        /// Held as the concrete shell type because its designerControl supplies the report and the
        /// owner control for the editors.
        /// </summary>
        PropertyGridV2Shell shell;
        /// <summary>
        /// Objects currently selected in the grid; all of them receive edits, but only the first
        /// one is read when an editor opens.
        /// </summary>
        object[] objs;
        /// <summary>
        /// Name of the StiEvent property, resolved by reflection on each object's runtime type.
        /// </summary>
        string eventName;
        StiTextBox textBox;
        #endregion

        #region Properties
        /// <summary>
        /// Cached script text that drives the button's choice of editor; it stays null when several
        /// objects are selected because UpdateExample returns early.
        /// </summary>
        string script;
        #endregion

        #region Methods
        /// <summary>
        /// Displays Blockly XML as a bold localized "(Blocks)" placeholder instead of raw XML, then
        /// pushes the script to the selected objects.
        /// </summary>
        void SetNewValue(object value)
        {
            this.script = (string)value;

            if (string.IsNullOrEmpty(script))
            {
                this.textBox.FontWeight = FontWeights.Normal;
                this.textBox.Text = string.Empty;
            }
            else if (script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">"))
            {
                this.textBox.FontWeight = FontWeights.SemiBold;
                this.textBox.Text = "(" + Stimulsoft.Base.Localization.Loc.Get("PropertyMain", "Blocks") + ")";
            }
            else
            {
                this.textBox.FontWeight = FontWeights.Normal;
                this.textBox.Text = script;
            }

            // Reads the event, changes its Script and assigns it back so that each object's
            // property setter runs, not only the event instance.
            for (int index = 0; index < this.objs.Length; index++)
            {
                PropertyInfo propInfo = this.objs[index].GetType().GetProperty(eventName);
                StiEvent eventObj = (StiEvent)propInfo.GetValue(objs[index], null);
                eventObj.Script = script;
                propInfo.SetValue(objs[index], eventObj, null);
            }
        }

        /// <summary>
        /// Loads the script from the single selected object into the cache and the text box.
        /// </summary>
        void UpdateExample()
        {
            // With a mixed selection nothing is read, the box shows empty, and the cache is left
            // unchanged.
            if (objs.Length > 1)
            {
                this.textBox.FontWeight = FontWeights.Normal;
                this.textBox.Text = string.Empty;

                return;
            }

            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(eventName);
            StiEvent eventObj = (StiEvent)pi.GetValue(objs[0], null);

            script = eventObj.Script;

            if (string.IsNullOrEmpty(script))
            {
                this.textBox.FontWeight = FontWeights.Normal;
                this.textBox.Text = string.Empty;
            }
            else if (script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">"))
            {
                this.textBox.FontWeight = FontWeights.SemiBold;
                this.textBox.Text = "(" + Stimulsoft.Base.Localization.Loc.Get("PropertyMain", "Blocks") + ")";
            }
            else
            {
                this.textBox.FontWeight = FontWeights.Normal;
                this.textBox.Text = script;
            }
        }

        /// <summary>
        /// Sets the row height and builds a two-column grid: a fixed 120-pixel label column and a
        /// second column that takes the remaining width. The grid becomes this control's Content.
        /// </summary>
        Grid CreateGrid()
        {
            this.Height = 30;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            StiLabel label = new StiLabel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = PropertyGridV2Helper.GetLocalizeEvent(eventName)
            };

            grid.Children.Add(label);

            this.Content = grid;
            return grid;
        }

        /// <summary>
        /// The text box must exist before UpdateExample writes to it, and it is added to the grid
        /// only after CreateGrid returns.
        /// </summary>
        void Initialize()
        {
            StiButton3 button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += new RoutedEventHandler(ButtonEdit_Click);

            this.textBox = new StiTextBox
            {
                Margin = new Thickness(0, 3, 0, 3),
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);

            this.UpdateExample();

            Grid grid = this.CreateGrid();
            grid.Children.Add(textBox);
        }

        /// <summary>
        /// Opens the Blockly editor for the first object's event. It returns true only if the user
        /// accepts the dialog, and sets blocklyEditorNotFound when the creator returns no window.
        /// </summary>
        bool EditBlocklyEvent(out bool blocklyEditorNotFound)
        {
            blocklyEditorNotFound = false;

            StiReport report = this.shell.designerControl.Report;
            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(eventName);
            StiEvent eventObj = (StiEvent)pi.GetValue(objs[0], null);

            // The current process's main window handle is used as the dialog owner.
            var owner = Process.GetCurrentProcess().MainWindowHandle;

            // Marks the five event types whose script yields a value, so the Blockly editor is
            // created in converter mode.
            bool codePropertyIsValueConverter =
                eventObj is StiGetDataUrlEvent ||
                eventObj is StiGetExcelSheetEvent ||
                eventObj is StiGetExcelValueEvent ||
                eventObj is StiGetValueEvent ||
                eventObj is StiGetTextEvent;

            var window = StiBlocklyEditorCreator.GetBlocklyEditorWindow(eventObj.Script, report, eventObj, codePropertyIsValueConverter);

            if (window == null)
            {
                blocklyEditorNotFound = true;
                return false;
            }

            // Switching to code opens the code editor with an empty script, not with the blocks.
            window.SwitchToCode += (s, _) =>
            {
                var curEventObj = window.EventValue as StiEvent;
                curEventObj.Script = string.Empty;

                EditCodeEvent(curEventObj.Script);
            };

            // An accepted dialog stores the generated XML and applies it to all selected objects;
            // a cancel changes nothing.
            bool dialogResult = window.ShowDialog(owner) == true;
            if (dialogResult)
            {
                this.script = window.Xml;
                this.SetNewValue(window.Xml);
            }

            return dialogResult;
        }

        /// <summary>
        /// The code editor reports back through TextEditorWindow_Closed, which decides whether the
        /// text is applied.
        /// </summary>
        void EditCodeEvent(string script)
        {
            StiModalDialogLauncher.RunTextEditorWindow(this.shell.designerControl, this.shell.designerControl.Report, script,
                StiCodeEditorMode.EditorCode, null, TextEditorWindow_Closed, null, Visibility.Visible);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// For an empty script, Blockly is tried first only when blocks are the default or the
        /// report runs in interpretation mode. For a stored script, Blockly is tried only when the
        /// script is Blockly XML.
        /// </summary>
        void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.script))
            {
                var report = this.shell.designerControl.Report;
                if (StiOptions.Designer.Editors.ScriptEditor.BlocksScriptEditorByDefault || 
                    report.CalculationMode == StiCalculationMode.Interpretation)
                {
                    bool blocklyEditorNotFound = false;

                    EditBlocklyEvent(out blocklyEditorNotFound);

                    // Once the Blockly window has been shown, the method returns whether the user
                    // accepted it or not. Only a missing editor falls through to the code editor,
                    // which then receives the raw script.
                    if (!blocklyEditorNotFound)
                        return;
                }

                EditCodeEvent(textBox.Text);
            }
            else
            {
                if (script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">"))
                {
                    bool blocklyEditorNotFound = false;

                    EditBlocklyEvent(out blocklyEditorNotFound);

                    if (!blocklyEditorNotFound)
                        return;
                }
                
                EditCodeEvent(script);
            }
        }

        /// <summary>
        /// Applies the code editor's text to all selected objects, unless the user chose to switch
        /// to blocks or did not accept the editor.
        /// </summary>
        private void TextEditorWindow_Closed(object sender, EventArgs e)
        {
            var w = (StiTextEditorWindow)sender;

            // Clearing the script on every object first lets EditBlocklyEvent, which reads
            // objects[0], open with an empty workspace.
            if (w.SwitchToBlocks)
            {
                this.SetNewValue(string.Empty);

                bool blocklyEditorNotFound = false;

                EditBlocklyEvent(out blocklyEditorNotFound);

                return;
            }

            // If the user did not accept the code editor, the objects keep their previous script.
            if (w.ResDialogResult) this.SetNewValue(w.TextValue);
        }

        /// <summary>
        /// Opens the Blockly editor without checking whether a window was found or what the user
        /// chose.
        /// </summary>
        private void SwitchToBlocklyEvent(object sender, EventArgs e)
        {
            bool blocklyEditorNotFound = false;

            EditBlocklyEvent(out blocklyEditorNotFound);
        }
        #endregion

        /// <summary>
        /// The cast throws InvalidCastException for any other IPropertyGridV2Shell implementation.
        /// The fields must be set before Initialize, because it reads objs and eventName.
        /// </summary>
        public StiPropertyGridEvent(IPropertyGridV2Shell shell, object[] objs, string eventName)
        {
            this.shell = (PropertyGridV2Shell)shell;
            this.objs = objs;
            this.eventName = eventName;
            this.Initialize();
        }
    }
}
