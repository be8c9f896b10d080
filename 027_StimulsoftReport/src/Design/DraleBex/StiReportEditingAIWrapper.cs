/*
 * Applies a batch of report-editing commands, received as JSON, to the report open in a
 * StiDesignerControl. ApplyCommands deserializes the list and calls UndoRedoSave once before the
 * first command. It then dispatches each command by its CommandId to a private handler, which
 * finds its target (page, component, dictionary element or nested object) by name, usually reads
 * and writes the property through reflection, and appends a StateItem describing the step. The
 * shared stateItems list is cleared at the start of every batch and read once all commands have
 * run: its first entry names the undo entry, its length adds a "+N more" suffix, and its latest
 * selection request decides what the property grid shows. A handler that throws is abandoned while
 * the remaining commands still run, and the rectangle, font and border parsers switch the thread
 * culture to en-US while they read numbers and restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.EditingCommands;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Gauge.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.DraleBex.Helpers;
using System.Windows.Forms;
using Stimulsoft.Report.Maps;


namespace Stimulsoft.Report.Design.DraleBex
{
    /// <summary>
    /// Holds the single designer passed to the constructor, and every handler works on
    /// designer.Report and on that designer's tabs, dictionary tree and undo stack. Handlers assume
    /// a batch is in progress: they write into stateItems, which only ApplyCommands clears and
    /// reads.
    /// </summary>
    internal sealed class StiReportEditingAIWrapper : IStiReportEditingEditorDraleBex
    {
        #region Helpers

        /// <summary>
        /// One entry in the batch log: the text that may become the undo entry name, plus an
        /// optional request to show a component or the report in the property grid once the batch
        /// is done. Values are fixed by the constructor.
        /// </summary>
        private class StateItem
        {
            #region Properties
            public string UndoName { get; }

            /// <summary>
            /// Component to show in the property grid after the batch, or null when this step does
            /// not ask for a component.
            /// </summary>
            public StiComponent SelectComponentInPropertyGrid { get; }

            /// <summary>
            /// When true the report object is shown in the grid. ApplyCommands tests this before
            /// the component request of the same entry, so it wins if both are set.
            /// </summary>
            public bool SelectReportInPropertyGrid { get; }
            #endregion

            #region Methods
            public StateItem(string undoName, StiComponent selectComponentInPropertyGrid = null, bool selectReportInPropertyGrid = false)
            {
                this.UndoName = undoName;
                this.SelectComponentInPropertyGrid = selectComponentInPropertyGrid;
                this.SelectReportInPropertyGrid = selectReportInPropertyGrid;
            }
            #endregion
        }

        /// <summary>
        /// The batch log. Entries are kept in the order the commands ran, and ApplyCommands depends
        /// on that order: the first entry names the undo entry, and the last entry carrying a
        /// selection request decides the property grid.
        /// </summary>
        private class StateItemCollection : List<StateItem>
        {
            #region Methods
            /// <summary>
            /// Records a step under a name that is already final, such as a localized caption or a
            /// fixed phrase like "Select Page".
            /// </summary>
            public void Add(string undoName,
                StiComponent selectComponentInPropertyGrid = null,
                bool selectReportInPropertyGrid = false)
            {
                this.Add(new StateItem(undoName, selectComponentInPropertyGrid, selectReportInPropertyGrid));
            }

            /// <summary>
            /// Records a property edit. The name is the localized FormDesigner.PropertyChange
            /// format string, with the display form of the property name as its argument. Example:
            /// for "ClientRectangle" with no localized entry, GetPropertyName returns "Client
            /// Rectangle", and that fills the format placeholder.
            /// </summary>
            public void AddPropertyChange(string propertyName,
                StiComponent selectComponentInPropertyGrid = null,
                bool selectReportInPropertyGrid = false)
            {
                string name = string.Format(StiLocalization.Get("FormDesigner", "PropertyChange"), GetPropertyName(propertyName));
                this.Add(new StateItem(name, selectComponentInPropertyGrid, selectReportInPropertyGrid));
            }
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// Log of the current batch, cleared at the start of each ApplyCommands call and filled by
        /// the handlers in execution order.
        /// </summary>
        StateItemCollection stateItems = new();
        /// <summary>
        /// The designer whose report, tabs, dictionary panel and undo stack the handlers change;
        /// assigned once in the constructor.
        /// </summary>
        StiDesignerControl designer;
        /// <summary>
        /// Static name-to-type map shared by every instance. It stays null until InitVariableTypes
        /// builds it on first use.
        /// </summary>
        static Dictionary<string, Type> variableTypes;
        #endregion

        #region Methods
        /// <summary>
        /// Runs one batch. The JSON is expected to be an array of commands, and a null entry in it
        /// is skipped. Any exception outside the per-command try, for instance from invalid JSON,
        /// is swallowed by the outer catch. Commands run in array order, so a later command sees
        /// what earlier ones did; for example, a component created by Page_NewComponent can be
        /// edited by a following Page_SetValue.
        /// </summary>
        public void ApplyCommands(string commandsJson)
        {
            try
            {
                // Cleared first so that the undo name and the final selection come only from this
                // batch.
                this.stateItems.Clear();
                var lstCommands = JsonConvert.DeserializeObject<List<StiReportEditingCommand>>(commandsJson);
                // True only when no non-null command belongs to the ReportBase group. For example,
                // a batch of Page_SetValue commands gives true, while the same batch with one
                // SelectPage added gives false. The flag is the second argument to UndoRedoSave.
                var saveState = lstCommands.FirstOrDefault(x => x != null && x.Group == StiReportEditingCommandGroup.ReportBase) == null;
                // The undo point is taken before any command runs, so the state it records is the
                // one from before the batch.
                designer.UndoRedoSave("Changes using DraleBex", saveState);
                // The entry is fetched right after it was pushed and is renamed after the loop.
                // Peeking again later could return a different entry, because
                // Page_RunComponentEditor pushes its own undo entry during the batch.
                var undoStackPeek = designer.UndoRedo.UndoStack.Peek();
                foreach (var command in lstCommands)
                {
                    if (command == null)
                        continue;
                    // Per-command isolation: any exception from a handler is swallowed, including
                    // a failed cast below or an Enum.Parse on an unknown name, and the loop goes
                    // on with the next command. Whatever the handler changed before throwing stays
                    // in effect, and so does any StateItem it added.
                    try
                    {
                        // Each case casts the command to the class that matches its CommandId. If
                        // the deserialized object is not of that class, the cast throws and the
                        // catch skips the command. A CommandId with no case falls through the
                        // switch and does nothing.
                        switch (command.CommandId)
                        {
                            // ReportBase_ cases act on the report, its page list and its
                            // dictionary.
                            case StiReportEditingCommandType.ReportBase_SelectPage:
                                {
                                    ReportBase_SelectPage((StiReportEditingCommands.ReportBase.SelectPage)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeletePage:
                                {
                                    ReportBase_DeletePage((StiReportEditingCommands.ReportBase.DeletePage)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewPage:
                                {
                                    ReportBase_NewPage((StiReportEditingCommands.ReportBase.NewPage)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewDashboard:
                                {
                                    ReportBase_NewDashboard((StiReportEditingCommands.ReportBase.NewDashboard)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_SelectComponent:
                                {
                                    ReportBase_SelectComponent((StiReportEditingCommands.ReportBase.SelectComponents)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeleteComponents:
                                {
                                    ReportBase_DeleteComponents((StiReportEditingCommands.ReportBase.DeleteComponents)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_SetValue:
                                {
                                    ReportBase_SetValue((StiReportEditingCommands.ReportBase.SetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_RunDictionaryEditor:
                                {
                                    ReportBase_RunDictionaryEditor((StiReportEditingCommands.ReportBase.RunDictionaryEditor)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_RunReportOptionsEditor:
                                {
                                    ReportBase_RunReportOptionsEditor((StiReportEditingCommands.ReportBase.RunReportOptionsEditor)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_RunStyleDesigner:
                                {
                                    ReportBase_RunStyleDesigner((StiReportEditingCommands.ReportBase.RunStyleDesigner)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewVariable:
                                {
                                    ReportBase_NewVariable((StiReportEditingCommands.ReportBase.NewVariable)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_VariableSetValue:
                                {
                                    ReportBase_VariableSetValue((StiReportEditingCommands.ReportBase.VariableSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_VariableSetType:
                                {
                                    ReportBase_VariableSetType((StiReportEditingCommands.ReportBase.VariableSetType)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeleteVariable:
                                {
                                    ReportBase_DeleteVariable((StiReportEditingCommands.ReportBase.DeleteVariable)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewResource:
                                {
                                    ReportBase_NewResource((StiReportEditingCommands.ReportBase.NewResource)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_ResourceSetValue:
                                {
                                    ReportBase_ResourceSetValue((StiReportEditingCommands.ReportBase.ResourceSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeleteResource:
                                {
                                    ReportBase_DeleteResource((StiReportEditingCommands.ReportBase.DeleteResource)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewRelation:
                                {
                                    ReportBase_NewRelation((StiReportEditingCommands.ReportBase.NewRelation)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeleteRelation:
                                {
                                    ReportBase_DeleteRelation((StiReportEditingCommands.ReportBase.DeleteRelation)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_RelationSetValue:
                                {
                                    ReportBase_RelationSetValue((StiReportEditingCommands.ReportBase.RelationSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewDataSourceParameter:
                                {
                                    ReportBase_NewDataSourceParameter((StiReportEditingCommands.ReportBase.NewDataSourceParameter)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeleteDataSourceParameter:
                                {
                                    ReprotBase_DeleteDataSourceParameter((StiReportEditingCommands.ReportBase.DeleteDataSourceParameter)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DataSourceParameterSetValue:
                                {
                                    ReportBase_DataSourceParameterSetValue((StiReportEditingCommands.ReportBase.DataSourceParameterSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_GenerateDataExample:
                                {
                                    ReportBase_GenerateDataExample((StiReportEditingCommands.ReportBase.GenerateDataExample)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_NewVariableCategory:
                                {
                                    ReportBase_NewVariableCategory((StiReportEditingCommands.ReportBase.NewVariableCategory)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_RenameVariableCategory:
                                {
                                    ReportBase_RenameVariableCategory((StiReportEditingCommands.ReportBase.RenameVariableCategory)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_DeleteVariableCategory:
                                {
                                    ReportBase_DeleteVariableCategory((StiReportEditingCommands.ReportBase.DeleteVariableCategory)command);
                                    break;
                                }
                            case StiReportEditingCommandType.ReportBase_MoveVariableToCategory:
                                {
                                    ReportBase_MoveVariableToCategory((StiReportEditingCommands.ReportBase.MoveVariableToCategory)command);
                                    break;
                                }
                            // Page_ cases act on components. Most of their handlers look
                            // components up on the report's current page only.
                            case StiReportEditingCommandType.Page_NewBand:
                                {
                                    Page_NewBand((StiReportEditingCommands.Page.NewBand)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_NewComponent:
                                {
                                    Page_NewComponent((StiReportEditingCommands.Page.NewComponent)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_NewSubReport:
                                {
                                    Page_NewSubReport((StiReportEditingCommands.Page.NewSubReport)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetValue:
                                {
                                    Page_SetValue((StiReportEditingCommands.Page.SetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetComponentClientRectangle:
                                {
                                    Page_SetComponentClientRectangle((StiReportEditingCommands.Page.SetComponentClientRectangle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetBandSize:
                                {
                                    Page_SetBandSize((StiReportEditingCommands.Page.SetBandSize)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetFont:
                                {
                                    Page_SetFont((StiReportEditingCommands.Page.SetFont)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetBarCodeType:
                                {
                                    Page_SetBarCodeType((StiReportEditingCommands.Page.SetBarCodeType)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_BarCodeTypeSetValue:
                                {
                                    Page_BarCodeTypeSetValue((StiReportEditingCommands.Page.BarCodeTypeSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetCloneContainer:
                                {
                                    Page_SetCloneContainer((StiReportEditingCommands.Page.SetCloneContainer)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetBorder:
                                {
                                    Page_SetBorder((StiReportEditingCommands.Page.SetBorder)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_AddParameterToSubReport:
                                {
                                    Page_AddParameterToSubReport((StiReportEditingCommands.Page.AddParameterToSubReport)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_DeleteParameterFromSubReport:
                                {
                                    Page_DeleteParameterFromSubReport((StiReportEditingCommands.Page.DeleteParameterFromSubReport)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_RunComponentEditor:
                                {
                                    Page_RunComponentEditor((StiReportEditingCommands.Page.RunComponentEditor)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetImageToStiImage:
                                {
                                    Page_SetImageToStiImage((StiReportEditingCommands.Page.SetImageToStiImage)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_AddColumn:
                                {
                                    Page_CrossTabAddColumn((StiReportEditingCommands.Page.CrossTabAddColumn)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_AddRow:
                                {
                                    Page_CrossTabAddRow((StiReportEditingCommands.Page.CrossTabAddRow)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_AddSummary:
                                {
                                    Page_CrossTabAddSummary((StiReportEditingCommands.Page.CrossTabAddSummary)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_DeleteColumn:
                                {
                                    Page_CrossTabDeleteColumn((StiReportEditingCommands.Page.CrossTabDeleteColumn)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_DeleteRow:
                                {
                                    Page_CrossTabDeleteRow((StiReportEditingCommands.Page.CrossTabDeleteRow)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_DeleteSummary:
                                {
                                    Page_CrossTabDeleteSummary((StiReportEditingCommands.Page.CrossTabDeleteSummary)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_DeleteAllColumns:
                                {
                                    Page_CrossTabDeleteAllColumns((StiReportEditingCommands.Page.CrossTabDeleteAllColumns)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_DeleteAllRows:
                                {
                                    Page_CrossTabDeleteAllRows((StiReportEditingCommands.Page.CrossTabDeleteAllRows)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_DeleteAllSummaries:
                                {
                                    Page_CrossTabDeleteAllSummaries((StiReportEditingCommands.Page.CrossTabDeleteAllSummaries)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_CrossTab_SwapRowsColumns:
                                {
                                    Page_CrossTabSwapRowsColumns((StiReportEditingCommands.Page.CrossTabSwapRowsColumns)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetChartStyle:
                                {
                                    Page_SetChartStyle((StiReportEditingCommands.Page.SetChartStyle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetTableStyle:
                                {
                                    Page_SetTableStyle((StiReportEditingCommands.Page.SetTableStyle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetGaugeStyle:
                                {
                                    Page_SetGaugeStyle((StiReportEditingCommands.Page.SetGaugeStyle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetMapStyle:
                                {
                                    Page_SetMapStyle((StiReportEditingCommands.Page.SetMapStyle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetComponentStyle:
                                {
                                    Page_SetComponentStyle((StiReportEditingCommands.Page.SetComponentStyle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_ResetComponentStyle:
                                {
                                    Page_ResetComponentStyle((StiReportEditingCommands.Page.ResetComponentStyle)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_Interaction_SetValue:
                                {
                                    Page_InteractionSetValue((StiReportEditingCommands.Page.InteractionSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_Interaction_SetSortingColumn:
                                {
                                    Page_InteractionSetSortingColumn((StiReportEditingCommands.Page.InteractionSetSortingColumn)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_Interaction_SetDrillDownParameter:
                                {
                                    Page_InteractionSetDrillDownParameter((StiReportEditingCommands.Page.InteractionSetDrillDownParameter)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_Interaction_ClearDrillDownParameter:
                                {
                                    Page_InteractionClearDrillDownParameter((StiReportEditingCommands.Page.InteractionClearDrillDownParameter)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_Interaction_RunInteractionEditor:
                                {
                                    Page_RunInteractionEditor((StiReportEditingCommands.Page.RunInteractionEditor)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_Interaction_RunConditionsEditor:
                                {
                                    Page_RunConditionsEditor((StiReportEditingCommands.Page.RunConditionsEditor)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_RunPageSetupEditor:
                                {
                                    Page_RunPageSetupEditor((StiReportEditingCommands.Page.RunPageSetupEditor)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetComponentSort:
                                {
                                    Page_SetComponentSort((StiReportEditingCommands.Page.SetComponentSort)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_NewComponentFilter:
                                {
                                    Page_NewComponentFilter((StiReportEditingCommands.Page.NewComponentFilter)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_DeleteComponentFilter:
                                {
                                    Page_DeleteComponentFilter((StiReportEditingCommands.Page.DeleteComponentFilter)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_WatermarkSetValue:
                                {
                                    Page_WatermarkSetValue((StiReportEditingCommands.Page.WatermarkSetValue)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_WatermarkSetFont:
                                {
                                    Page_WatermarkSetFont((StiReportEditingCommands.Page.WatermarkSetFont)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_WatermarkSetImage:
                                {
                                    Page_WatermarkSetImage((StiReportEditingCommands.Page.WatermarkSetImage)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_SetShapeType:
                                {
                                    Page_SetShapeType((StiReportEditingCommands.Page.SetShapeType)command);
                                    break;
                                }
                            case StiReportEditingCommandType.Page_ElectronicSignature_SubProperty_SetValue:
                                {
                                    Page_ElectronicSignatureSubPropertySetValue((StiReportEditingCommands.Page.ElectronicSignatureSubPropertySetValue)command);
                                    break;
                                }
                        }
                    }
                    catch (Exception) { }
                }

                // Only a batch that recorded at least one step renames the undo entry and raises
                // the report-changed event. If every command returned early, the entry keeps the
                // name given to UndoRedoSave and no event is raised.
                if (this.stateItems.Count > 0)
                {
                    // Example: three recorded steps, the first named "Select Page", give "AI:
                    // Select Page, +2 more"; a single step gives just "AI: Select Page".
                    undoStackPeek.Name = "AI: " + this.stateItems[0].UndoName;

                    if (this.stateItems.Count > 1)
                    {
                        undoStackPeek.Name += $", +{this.stateItems.Count - 1} more";
                    }

                    // Raised once per batch, after all handlers ran, not once per command.
                    StiOptions.Engine.GlobalEvents.InvokeReportChangedInDesigner(designer, EventArgs.Empty);
                }

                // Scans from the newest step backwards and applies only the first selection
                // request it meets, so the most recent command that asked for a selection wins.
                // Steps without a request are passed over; if none has one, the property grid is
                // left as the handlers left it.
                for (int i = this.stateItems.Count - 1; i >= 0; i--)
                {
                    var item = this.stateItems[i];
                    if (item.SelectReportInPropertyGrid)
                    {
                        SelectReportInPropertyGrid();
                        break;
                    }
                    if (item.SelectComponentInPropertyGrid != null)
                    {
                        SelectComponentInPropertyGrid(item.SelectComponentInPropertyGrid);
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills variableTypes once; every later call returns at the null check. Keys are matched
        /// case-sensitively by the default dictionary comparer.
        /// </summary>
        private static void InitVariableTypes()
        {
            if (variableTypes != null)
                return;

            // Keys are the spellings accepted in commands: C# keywords such as "int", CLR names
            // such as "DateTime", "text" as another word for string, list and range type names,
            // and "?" forms. The "?" forms of the numeric, date, time, bool and char types map to
            // Nullable<T>.
            variableTypes = new Dictionary<string, Type>
            {
                { "string", typeof(string) },
                { "float", typeof(float) },
                { "double", typeof(double) },
                { "decimal", typeof(decimal) },
                { "DateTime", typeof(DateTime) },
                { "DateTimeOffset", typeof(DateTimeOffset) },
                { "DateOnly", typeof(DateOnly) },
                { "TimeSpan", typeof(TimeSpan) },
                { "TimeOnly", typeof(TimeOnly) },
                { "sbyte", typeof(sbyte) },
                { "byte", typeof(byte) },
                { "byte[]", typeof(byte[]) },
                { "short", typeof(short) },
                { "ushort", typeof(ushort) },
                { "int", typeof(int) },
                { "uint", typeof(uint) },
                { "long", typeof(long) },
                { "ulong", typeof(ulong) },
                { "bool", typeof(bool) },
                { "char", typeof(char) },
                { "Guid", typeof(Guid) },
                { "object", typeof(object) },
                { "text", typeof(string) },
                { "Image", typeof(System.Drawing.Image) },
                { "string?", typeof(string) },
                { "float?", typeof(float?) },
                { "double?", typeof(double?) },
                { "decimal?", typeof(decimal?) },
                { "DateTime?", typeof(DateTime?) },
                { "DateTimeOffset?", typeof(DateTimeOffset?) },
                { "DateOnly?", typeof(DateOnly?) },
                { "TimeSpan?", typeof(TimeSpan?) },
                { "TimeOnly?", typeof(TimeOnly?) },
                { "sbyte?", typeof(sbyte?) },
                { "byte?", typeof(byte?) },
                { "short?", typeof(short?) },
                { "ushort?", typeof(ushort?) },
                { "int?", typeof(int?) },
                { "uint?", typeof(uint?) },
                { "long?", typeof(long?) },
                { "ulong?", typeof(ulong?) },
                { "bool?", typeof(bool?) },
                { "char?", typeof(char?) },
                { "Guid?", typeof(Guid) },
                { "text?", typeof(string) },
                { "StringList", typeof(StringList) },
                { "FloatList", typeof(FloatList) },
                { "DoubleList", typeof(DoubleList) },
                { "DecimalList", typeof(DecimalList) },
                { "DateTimeList", typeof(DateTimeList) },
                { "TimeSpanList", typeof(TimeSpanList) },
                { "ByteList", typeof(ByteList) },
                { "ShortList", typeof(ShortList) },
                { "IntList", typeof(IntList) },
                { "LongList", typeof(LongList) },
                { "BoolList", typeof(BoolList) },
                { "CharList", typeof(CharList) },
                { "GuidList", typeof(GuidList) },
                { "StringRange", typeof(StringRange) },
                { "FloatRange", typeof(FloatRange) },
                { "DoubleRange", typeof(DoubleRange) },
                { "DecimalRange", typeof(DecimalRange) },
                { "DateTimeRange", typeof(DateTimeRange) },
                { "TimeSpanRange", typeof(TimeSpanRange) },
                { "ByteRange", typeof(ByteRange) },
                { "ShortRange", typeof(ShortRange) },
                { "IntRange", typeof(IntRange) },
                { "LongRange", typeof(LongRange) },
                { "CharRange", typeof(CharRange) },
                { "GuidRange", typeof(GuidRange) },
            };
        }

        /// <summary>
        /// Returns the mapped type, or typeof(string) for any name not in the map; matching is
        /// case-sensitive, so "Int" or "datetime" also become string. Callers reject null and empty
        /// names first, since a null key makes TryGetValue throw.
        /// </summary>
        private static Type GetVariableType(string typeName)
        {
            InitVariableTypes();
            if (variableTypes.TryGetValue(typeName, out var type))
                return type;
            return typeof(string);
        }

        /// <summary>
        /// Shows the report itself in the property grid. It clears the component selection, selects
        /// the report, brings the properties panel forward, fills the grid from the selection and
        /// repaints. The selection is set before AddSelectedToPropertyGrid because that call reads
        /// it.
        /// </summary>
        private void SelectReportInPropertyGrid()
        {
            designer.Report.ResetSelection();
            designer.Report.Select();
            StiDockingPanelSelector.PropertiesPanelSelect(designer);
            designer.AddSelectedToPropertyGrid();
            designer.Refresh();
        }

        /// <summary>
        /// Same steps for one component, except that the properties panel is not brought forward.
        /// </summary>
        private void SelectComponentInPropertyGrid(StiComponent comp)
        {
            designer.Report.ResetSelection();
            comp.Select();
            designer.AddSelectedToPropertyGrid();
            designer.Refresh();
        }

        /// <summary>
        /// Parses "left,top,width,height" into a RectangleD. It returns RectangleD.Empty for null
        /// or empty text, a field count other than four, any field that does not parse, or a zero
        /// or negative width or height; callers read Empty as "use the default" or "leave
        /// unchanged". Example: "10,20,100,50" gives left 10, top 20, width 100, height 50, while
        /// "10,20,0,50" gives Empty. The decimal separator must be a point, since the comma already
        /// separates fields.
        /// </summary>
        private RectangleD ParseComponentRect(string componentRect)
        {
            if (string.IsNullOrEmpty(componentRect))
                return RectangleD.Empty;
            var arr = componentRect.Split(',');
            if (arr.Length != 4)
                return RectangleD.Empty;

            // The culture is switched so "12.5" parses as twelve and a half on any machine. The
            // finally block restores the previous culture on every exit, including each early
            // return.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                if (!double.TryParse(arr[0], out double left))
                    return RectangleD.Empty;
                if (!double.TryParse(arr[1], out double top))
                    return RectangleD.Empty;
                if (!double.TryParse(arr[2], out double width))
                    return RectangleD.Empty;
                if (!double.TryParse(arr[3], out double height))
                    return RectangleD.Empty;

                if (width <= 0 || height <= 0)
                    return RectangleD.Empty;
                return new RectangleD(left, top, width, height);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Text starting with "#" goes through ColorTranslator.FromHtml, so "#FF0000" is red; any
        /// other text goes through Color.FromName, as with "Red". Null, empty, or text whose
        /// conversion throws yields Color.Black, so this method does not throw.
        /// </summary>
        private Color ParseColor(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    if (value.StartsWithInvariant("#"))
                        return ColorTranslator.FromHtml(value);
                    return Color.FromName(value);
                }
                catch
                {
                }
            }

            return Color.Black;
        }

        /// <summary>
        /// Parses "family,size,bold,italic,strikeout,underline". Example:
        /// "Arial,10.5,true,false,false,true" gives Arial at size 10.5 with Bold and Underline. Any
        /// field count other than six, or a size or flag that does not parse, returns null and
        /// callers leave the font unchanged. The family is taken as is and cannot contain a comma.
        /// Null input throws at Split, so callers check for it first.
        /// </summary>
        private Font ParseFont(string value)
        {
            var arr = value.Split(',');
            if (arr.Length != 6)
                return null;

            // Culture switched so the size reads with a decimal point; restored in finally on
            // every exit.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                if (!float.TryParse(arr[1], out float size))
                    return null;
                if (!bool.TryParse(arr[2], out bool bold))
                    return null;
                if (!bool.TryParse(arr[3], out bool italic))
                    return null;
                if (!bool.TryParse(arr[4], out bool strikeout))
                    return null;
                if (!bool.TryParse(arr[5], out bool underline))
                    return null;

                // Flags are OR-ed onto Regular, so four false flags give a regular font.
                var style = FontStyle.Regular;
                if (bold)
                    style |= FontStyle.Bold;
                if (italic)
                    style |= FontStyle.Italic;
                if (strikeout)
                    style |= FontStyle.Strikeout;
                if (underline)
                    style |= FontStyle.Underline;
                return new Font(arr[0], size, style);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Parses "color,size,penStyle,left,top,right,bottom". The color goes through ParseColor,
        /// and the pen style must be a StiPenStyle member name, matched case-sensitively, or a
        /// number; the four flags choose the sides. Example: a color, "1", a pen style, then
        /// "true,false,true,false" gives a border of size 1 on the left and right only. A different
        /// field count, or any field that does not parse, returns null.
        /// </summary>
        private StiBorder ParseBorder(string value)
        {
            var arr = value.Split(',');
            if (arr.Length != 7)
                return null;

            // The color is read before the culture switch. Since ParseColor does not fail, a bad
            // color gives a black border rather than null.
            var color = ParseColor(arr[0]);
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                if (!double.TryParse(arr[1], out double size))
                    return null;
                if (!Enum.TryParse(arr[2], out StiPenStyle borderStyle))
                    return null;
                if (!bool.TryParse(arr[3], out bool bLeft))
                    return null;
                if (!bool.TryParse(arr[4], out bool bTop))
                    return null;
                if (!bool.TryParse(arr[5], out bool bRight))
                    return null;
                if (!bool.TryParse(arr[6], out bool bBottom))
                    return null;

                // Sides start at None, so four false flags still produce a border object, with
                // StiBorderSides.None.
                var side = StiBorderSides.None;
                if (bLeft)
                    side |= StiBorderSides.Left;
                if (bTop)
                    side |= StiBorderSides.Top;
                if (bRight)
                    side |= StiBorderSides.Right;
                if (bBottom)
                    side |= StiBorderSides.Bottom;
                return new StiBorder(side, color, size, borderStyle);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Instantiates a bar-code type by class name inside Stimulsoft.Report.BarCodes, so the
        /// command must pass the exact class name. Anything that is not a StiBarCodeTypeService
        /// comes back as null, and the caller then leaves the bar code unchanged.
        /// </summary>
        private StiBarCodeTypeService ParseBarCodeType(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            return StiActivator.CreateObject("Stimulsoft.Report.BarCodes." + value) as StiBarCodeTypeService;
        }

        /// <summary>
        /// Builds the class name as "Sti" + value + "ShapeType" in the ShapeTypes namespace; for
        /// example, "Rectangle" asks for
        /// Stimulsoft.Report.Components.ShapeTypes.StiRectangleShapeType. A result that is not a
        /// StiShapeTypeService comes back as null.
        /// </summary>
        private StiShapeTypeService ParseShapeType(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            return StiActivator.CreateObject("Stimulsoft.Report.Components.ShapeTypes.Sti" + value + "ShapeType") as StiShapeTypeService;
        }

        /// <summary>
        /// Decodes Base64 and returns null instead of throwing for malformed or null input, so
        /// callers can treat null as "keep the current image".
        /// </summary>
        private byte[] Base64ToByteArray(string value)
        {
            try
            {
                return Convert.FromBase64String(value);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Follows BaseType up the class chain and returns true when type equals baseType or
        /// inherits from it; interfaces are not checked. Page_SetValue uses it so that properties
        /// typed as a StiExpression subclass still take the expression branch.
        /// </summary>
        private static bool IsTypeOrBaseType(Type type, Type baseType)
        {
            while (type != null)
            {
                if (type == baseType)
                    return true;
                type = type.BaseType;
            }
            return false;
        }

        /// <summary>
        /// Finds a display name for undo text. It tries the PropertyMain section first and falls
        /// back to Export only when PropertyMain returns null. An empty or null result then falls
        /// back to the camel-case split of UpdateDisplayName.
        /// </summary>
        private static string GetPropertyName(string propertyName)
        {
            var name = StiLocalization.Get("PropertyMain", propertyName, false);
            if (name == null)
                name = StiLocalization.Get("Export", propertyName, false);

            if (string.IsNullOrEmpty(name))
                name = UpdateDisplayName(propertyName);

            return name;
        }

        /// <summary>
        /// Turns a PascalCase name into words. A space goes before each capital that follows a
        /// lowercase letter, then the words To, Of, On, In and Per are lowercased. Example:
        /// "PrintOnAllPages" becomes "Print on All Pages". Runs of capitals stay joined, so
        /// "URLText" is unchanged. Null, empty or white-space input is returned as it came.
        /// </summary>
        private static string UpdateDisplayName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return name;

            var chars = new List<char>();
            for (int i = 0; i < name.Length; i++)
            {
                char current = name[i];

                // If this is a capital letter or the start of a new word
                if (i > 0 && char.IsUpper(current))
                {
                    char previous = name[i - 1];

                    // Only add space if:
                    // - Previous char is lowercase (new word start)
                    if (char.IsLower(previous))
                    {
                        chars.Add(' ');
                    }
                }

                chars.Add(current);
            }

            var s = new string(chars.ToArray());
            // Splitting on spaces with RemoveEmptyEntries also collapses spaces already in the
            // input before the words are rejoined with single spaces.
            return string.Join(" ", s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(word => (word == "To" || word == "Of" || word == "On" || word == "In" || word == "Per") ? word.ToLowerInvariant() : word));
        }

        /// <summary>
        /// The step is recorded before the builder runs, so it counts in the undo name whatever the
        /// builder then does with the name.
        /// </summary>
        private void ReportBase_SelectPage(StiReportEditingCommands.ReportBase.SelectPage command)
        {
            stateItems.Add("Select Page");
            designer.Builder.SelectPage(command.PageName);
        }

        /// <summary>
        /// Deletes a page by name and keeps the designer's page tabs in step with the page list.
        /// Unknown or empty names return before anything is recorded.
        /// </summary>
        private void ReportBase_DeletePage(StiReportEditingCommands.ReportBase.DeletePage command)
        {
            if (string.IsNullOrEmpty(command.PageName))
                return;

            var page = designer.Report.Pages[command.PageName];
            if (page == null)
                return;

            int pageIndex = designer.Report.Pages.IndexOf(page);

            var selectedPage = designer.Report.GetCurrentPage();

            stateItems.Add(StiLocalization.Get("FormViewer", "PageDelete"));
            try
            {
                // Removing the page first makes Pages.Count the new count, which bounds the
                // renumbering loop below.
                designer.Report.Pages.RemoveAt(pageIndex);

                // Each remaining tab's Tag is renumbered to its page's new index, with index1
                // stepping over the deleted page's tab; only then is that tab removed. Example:
                // pages A, B, C with B deleted leave two pages. Tab 0 gets NewPage(0), tab 2 gets
                // NewPage(1), tab 1 is removed, and the surviving tabs carry 0 and 1 in order.
                int index = 0;
                int index1 = 0;
                while (index < designer.Report.Pages.Count)
                {
                    if (index == pageIndex) index1++;
                    designer.TabControl.Controls[index1].Tag = StiBuilder.TabDesc.NewPage(index);
                    index++;
                    index1++;
                }
                designer.TabControl.Controls.RemoveAt(pageIndex);

                // When no current page resolves after the removal, the first page becomes current.
                if (designer.Report.GetCurrentPage() == null)
                {
                    designer.Report.CurrentPage = 0;
                }

                // Rebuilding the report view and the toolbox after the tab changes lets them
                // reflect the shortened page list.
                designer.Builder.BuildReport(true);
                designer.InvokeBuidingToolbox();
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Inserts a page just after the page named InsertAfter when that page exists, otherwise at
        /// CurrentPrintPage + 1. Example: with pages P0, P1, P2, InsertAfter "P1" gives index 2,
        /// and an unknown or empty name falls back to the print-page rule. The page name is passed
        /// to InvokePageNew as given.
        /// </summary>
        private void ReportBase_NewPage(StiReportEditingCommands.ReportBase.NewPage command)
        {
            if (string.IsNullOrEmpty(command.PageName))
                return;

            int index = -1;
            if (!string.IsNullOrEmpty(command.InsertAfter))
            {
                var page = designer.Report.Pages[command.InsertAfter];
                if (page != null)
                {
                    index = designer.Report.Pages.IndexOf(page) + 1;
                }
            }
            // -1 still means no anchor page was found, so the fallback applies.
            if (index == -1)
            {
                index = designer.Report.CurrentPrintPage + 1;
            }

            stateItems.Add(StiLocalization.Get("FormViewer", "PageNew"));
            StiActions.MainMenu.InvokePageNew(designer, index, command.PageName, true);
        }

        /// <summary>
        /// Same placement rule as ReportBase_NewPage, for a dashboard created through
        /// InvokeDashboardNew.
        /// </summary>
        private void ReportBase_NewDashboard(StiReportEditingCommands.ReportBase.NewDashboard command)
        {
            if (string.IsNullOrEmpty(command.DashboardName))
                return;

            int index = -1;
            if (!string.IsNullOrEmpty(command.InsertAfter))
            {
                var page = designer.Report.Pages[command.InsertAfter];
                if (page != null)
                {
                    index = designer.Report.Pages.IndexOf(page) + 1;
                }
            }
            if (index == -1)
            {
                index = designer.Report.CurrentPrintPage + 1;
            }

            stateItems.Add(StiLocalization.Get("MainMenu", "menuFileDashboardNew"));
            StiActions.MainMenu.InvokeDashboardNew(designer, index, command.DashboardName);
        }

        /// <summary>
        /// Selects components by name on the current page. Assing mode clears the existing
        /// selection first, while any other mode adds to it. Names that match nothing are skipped,
        /// and if the page ends up with no selected component, the page itself is selected.
        /// </summary>
        private void ReportBase_SelectComponent(StiReportEditingCommands.ReportBase.SelectComponents command)
        {
            bool isSelected = false;

            // In Assing mode isSelected starts true, so the refresh below runs even if no name
            // matches.
            if (command.SelectionMode == StiSelectionMode.Assing)
            {
                isSelected = true;
                // The reset happens before the current page is checked, so with no current page
                // the selection is still cleared and nothing else happens.
                designer.Report.ResetSelection();
            }

            var currPage = designer.Report.GetCurrentPage();
            if (currPage == null)
                return;

            // The step carries no selection request; the selection made here is already live in
            // the designer.
            stateItems.Add("SelectComponent");

            if (command.ComponentNames != null)
            {
                // The component list is fetched once and searched per name; when two components
                // share a name, only the first is selected.
                var components = currPage.GetComponentsList();
                foreach (string compName in command.ComponentNames)
                {
                    var comp = components.FirstOrDefault(x => x.Name == compName);
                    if (comp != null)
                    {
                        isSelected = true;
                        comp.Select();
                    }
                }
            }

            // Fallback so the designer is not left with an empty selection.
            if (currPage.GetSelectedComponents().Count == 0)
            {
                isSelected = true;
                currPage.Select();
            }

            // The refresh is skipped only when the mode is not Assing, no name matched, and the
            // page already had a selected component.
            if (isSelected)
            {
                designer.Refresh();

                // The lock flag is cleared before SelectedObjectsChanged is raised, so adding the
                // selection to the property grid is not held back.
                designer.LockAddSelectedToPropertyGrid = false;
                designer.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// Deletes components by name from the current page. Each one is removed through its own
        /// Parent, so a component inside a band or panel leaves that container, not the page.
        /// </summary>
        private void ReportBase_DeleteComponents(StiReportEditingCommands.ReportBase.DeleteComponents command)
        {
            bool isSelected = false;
            var currPage = designer.Report.GetCurrentPage();
            if (currPage == null)
                return;

            if (command.ComponentNames != null)
            {
                var components = currPage.GetComponentsList();
                foreach (string compName in command.ComponentNames)
                {
                    var comp = components.FirstOrDefault(x => x.Name == compName);
                    if (comp != null)
                    {
                        // Deleting a selected component forces the refresh and selection event
                        // below, so the designer stops showing it as selected.
                        if (comp.IsSelected)
                            isSelected = true;
                        comp.Parent.Components.Remove(comp);
                    }
                }
            }

            // Recorded even when no name matched.
            stateItems.Add(Loc.Get("MainMenu", "menuEditDelete") + " " + Loc.Get("Report", "Components"));

            // With the selection emptied, the page is selected instead, which also triggers the
            // refresh.
            if (currPage.GetSelectedComponents().Count == 0)
            {
                isSelected = true;
                currPage.Select();
            }

            if (isSelected)
            {
                designer.Refresh();

                designer.LockAddSelectedToPropertyGrid = false;
                designer.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// Sets a report property by name through reflection, and the lookup is case-sensitive.
        /// Only string, bool, enum and int properties are handled; other types are ignored. Every
        /// recorded change asks for the report to be shown in the property grid.
        /// </summary>
        private void ReportBase_SetValue(StiReportEditingCommands.ReportBase.SetValue command)
        {
            var property = designer.Report.GetType().GetProperty(command.PropertyName);
            if (property == null)
                return;

            if (property.PropertyType == typeof(string))
            {
                // Null clears the string to empty, and nothing is set or recorded when the value
                // is already equal.
                var newValue = command.Value ?? string.Empty;
                string oldValue = property.GetValue(designer.Report) as string;
                if (oldValue != newValue)
                {
                    property.SetValue(designer.Report, newValue);
                    stateItems.AddPropertyChange(command.PropertyName, null, true);
                }
                return;
            }
            else if (property.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    // bool.TryParse accepts "true" or "false" in any case; any other text leaves
                    // the property untouched.
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)property.GetValue(designer.Report);
                    if (oldValue != newValue)
                    {
                        property.SetValue(designer.Report, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, null, true);
                    }
                }
                return;
            }
            else if (property.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    // Enum.Parse matches member names case-sensitively and also accepts numeric
                    // text. An unknown name throws, ending this command in the catch of
                    // ApplyCommands.
                    var newValue = Enum.Parse(property.PropertyType, command.Value);
                    var oldValue = property.GetValue(designer.Report);
                    if (oldValue != newValue)
                    {
                        property.SetValue(designer.Report, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, null, true);
                    }
                }
                return;
            }
            else if (property.PropertyType == typeof(int))
            {
                if (command.Value != null)
                {
                    // int.TryParse reads with the thread's current culture.
                    if (!int.TryParse(command.Value, out var newValue))
                        return;
                    int oldValue = (int)property.GetValue(designer.Report);
                    if (oldValue != newValue)
                    {
                        property.SetValue(designer.Report, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, null, true);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Opens the edit dialog for a variable, user function or resource found by ElementName.
        /// The step is recorded before the dialog opens, so it counts whatever the user then does
        /// there. Other editor types do nothing.
        /// </summary>
        private void ReportBase_RunDictionaryEditor(StiReportEditingCommands.ReportBase.RunDictionaryEditor command)
        {
            if (string.IsNullOrEmpty(command.ElementName))
                return;

            switch (command.EditorType)
            {
                case StiDictionaryEditorType.Variable:
                    {
                        stateItems.Add(Loc.Get("FormDictionaryDesigner", "VariableEdit"));
                        var element = designer.Report.Dictionary.Variables[command.ElementName];
                        StiActions.Dictionary.InvokeVariableEdit(designer.GetDictionaryService(), element, designer);
                        break;
                    }
                case StiDictionaryEditorType.UserFunction:
                    {
                        stateItems.Add(Loc.Get("UserFunctionEditor", "UserFunctionEdit"));
                        var element = designer.Report.Dictionary.UserFunctions[command.ElementName];
                        StiActions.Dictionary.InvokeUserFunctionEdit(designer.GetDictionaryService(), element, designer);
                        break;
                    }
                case StiDictionaryEditorType.Resource:
                    {
                        stateItems.Add(Loc.Get("FormDictionaryDesigner", "ResourceEdit"));
                        var element = designer.Report.Dictionary.Resources[command.ElementName];
                        StiActions.Dictionary.InvokeResourceEdit(designer.GetDictionaryService(), element, designer);
                        break;
                    }
            }
        }

        /// <summary>
        /// Opens the report options dialog; the step is recorded before it opens.
        /// </summary>
        private void ReportBase_RunReportOptionsEditor(StiReportEditingCommands.ReportBase.RunReportOptionsEditor command)
        {
            stateItems.Add(Loc.Get("FormReportSetup", "title"));
            StiActions.MainMenu.InvokeReportSetup(designer);
        }

        /// <summary>
        /// Opens the style designer; the step is recorded before it opens.
        /// </summary>
        private void ReportBase_RunStyleDesigner(StiReportEditingCommands.ReportBase.RunStyleDesigner command)
        {
            stateItems.Add(Loc.Get("FormStyleDesigner", "title"));
            StiActions.Style.InvokeStyleDesigner(designer);
        }

        /// <summary>
        /// Adds a variable with the given name and the type resolved by GetVariableType, so an
        /// unknown type name gives a string variable. Both name and type are required.
        /// </summary>
        private void ReportBase_NewVariable(StiReportEditingCommands.ReportBase.NewVariable command)
        {
            if (string.IsNullOrEmpty(command.VariableName))
                return;
            if (string.IsNullOrEmpty(command.VariableType))
                return;

            stateItems.Add(Loc.Get("FormDictionaryDesigner", "VariableNew"));
            var variable = new StiVariable
            {
                Name = command.VariableName,
                Type = GetVariableType(command.VariableType),
            };
            designer.Report.Dictionary.Variables.Add(variable);

            // The dictionary tree is rebuilt and the Variables root is selected unless a variable
            // node is already selected. That node is expanded, and finally the new variable's node
            // is selected.
            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            if (dictionaryService.DictionaryControl.tvData.SelectedNode == null || !(dictionaryService.DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                dictionaryService.DictionaryControl.SelectNodeByTag("Variables");
            dictionaryService.DictionaryControl.ExpandTreeNode(dictionaryService.DictionaryControl.tvData.SelectedNode);
            dictionaryService.DictionaryControl.SelectNodeByTag(variable);            
        }

        /// <summary>
        /// Sets one property of a variable. Names from three fixed lists go to the variable's
        /// DialogInfo object (enum, string and bool settings), and any other name goes to the
        /// variable itself. In the DialogInfo branches the step is recorded before the value is
        /// compared, so repeating the current value still counts in the undo name.
        /// </summary>
        private void ReportBase_VariableSetValue(StiReportEditingCommands.ReportBase.VariableSetValue command)
        {
            if (string.IsNullOrEmpty(command.VariableName))
                return;
            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var variable = designer.Report.Dictionary.Variables[command.VariableName];
            if (variable == null)
                return;

            var dictionaryService = designer.GetDictionaryService();

            // Enum settings of DialogInfo. The value is parsed by name, and a property of that
            // name that is not an enum is ignored.
            if (command.PropertyName == "DateTimeType" || 
                command.PropertyName == "SortDirection" || 
                command.PropertyName == "SortField" || 
                command.PropertyName == "ItemsInitializationType")
            {
                var prop = variable.DialogInfo.GetType().GetProperty(command.PropertyName);
                if (prop == null)
                    return;

                if (prop.PropertyType.IsEnum)
                {
                    if (command.Value != null)
                    {
                        stateItems.AddPropertyChange(command.PropertyName);
                        var newValue = Enum.Parse(prop.PropertyType, command.Value);
                        var oldValue = prop.GetValue(variable.DialogInfo);
                        if (oldValue != newValue)
                            prop.SetValue(variable.DialogInfo, newValue);
                    }
                }

                return;
            }
            else if (command.PropertyName == "KeysColumn" ||
                command.PropertyName == "ValuesColumn" ||
                command.PropertyName == "FilterExpression" ||
                command.PropertyName == "CheckedColumn" ||
                command.PropertyName == "BindingVariable" ||
                command.PropertyName == "BindingValuesColumn" ||
                command.PropertyName == "Mask" ||
                command.PropertyName == "Validation")
            {
                // String settings of DialogInfo; a null value clears the setting to empty.
                var prop = variable.DialogInfo.GetType().GetProperty(command.PropertyName);
                if (prop == null)
                    return;

                if (prop.PropertyType == typeof(string))
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    var newValue = command.Value ?? string.Empty;
                    var oldValue = prop.GetValue(variable.DialogInfo) as string;
                    if (oldValue != newValue)
                        prop.SetValue(variable.DialogInfo, newValue);
                }

                return;
            }
            else if (command.PropertyName == "AllowUserValues" ||
                     command.PropertyName == "RememberSelection" ||
                     command.PropertyName == "BindingValue")
            {
                // Bool settings of DialogInfo. The step is recorded after the null check but
                // before parsing, so text other than true/false still counts while the setting
                // stays unchanged.
                var prop = variable.DialogInfo.GetType().GetProperty(command.PropertyName);
                if (prop == null)
                    return;

                if (prop.PropertyType == typeof(bool))
                {
                    if (command.Value == null)
                        return;

                    stateItems.AddPropertyChange(command.PropertyName);
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    var oldValue = (bool)prop.GetValue(variable.DialogInfo);
                    if (oldValue != newValue)
                        prop.SetValue(variable.DialogInfo, newValue);
                }

                return;
            }

            // Any other name refers to a property of the variable itself, looked up
            // case-sensitively.
            var prop2 = variable.GetType().GetProperty(command.PropertyName);
            if (prop2 == null)
                return;

            // A rename assigns the value as given and rebuilds the dictionary tree. It then
            // selects the node by the variable's Key, since the name has just changed, and clears
            // the report's caches through StiCacheCleaner.
            if (command.PropertyName == "Name")
            {
                stateItems.AddPropertyChange(command.PropertyName);
                variable.Name = command.Value;
                dictionaryService.BuildDictionary();
                dictionaryService.DictionaryControl.SelectNodeByKey(variable.Key);
                StiCacheCleaner.Clean(designer.Report);

                return;
            }

            // The remaining property types follow the usual rules: null clears a string, text that
            // does not parse leaves a bool unchanged, and an unknown enum name throws. Other
            // property types are ignored.
            if (prop2.PropertyType == typeof(string))
            {
                stateItems.AddPropertyChange(command.PropertyName);
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop2.GetValue(variable) as string;
                if (oldValue != newValue)
                    prop2.SetValue(variable, newValue);
            }
            else if (prop2.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop2.GetValue(variable);
                    if (oldValue != newValue)
                        prop2.SetValue(variable, newValue);
                }
            }
            else if (prop2.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    var newValue = Enum.Parse(prop2.PropertyType, command.Value);
                    var oldValue = prop2.GetValue(variable);
                    if (oldValue != newValue)
                        prop2.SetValue(variable, newValue);
                }
            }
        }

        /// <summary>
        /// Changes a variable's type with GetVariableType, so an unknown name makes the variable a
        /// string. Only Type is assigned; afterwards the tree is rebuilt, the node reselected by
        /// Key, and the caches cleared, as after a rename.
        /// </summary>
        private void ReportBase_VariableSetType(StiReportEditingCommands.ReportBase.VariableSetType command)
        {
            if (string.IsNullOrEmpty(command.VariableName))
                return;
            if (string.IsNullOrEmpty(command.NewType))
                return;

            var variable = designer.Report.Dictionary.Variables[command.VariableName];
            if (variable == null)
                return;

            stateItems.AddPropertyChange("Type");
            variable.Type = GetVariableType(command.NewType);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            dictionaryService.DictionaryControl.SelectNodeByKey(variable.Key);
            StiCacheCleaner.Clean(designer.Report);
        }

        /// <summary>
        /// Removes a variable by name and rebuilds the dictionary tree; an unknown name returns
        /// before anything is recorded.
        /// </summary>
        private void ReportBase_DeleteVariable(StiReportEditingCommands.ReportBase.DeleteVariable command)
        {
            if (string.IsNullOrEmpty(command.VariableName))
                return;

            var variable = designer.Report.Dictionary.Variables[command.VariableName];
            if (variable == null)
                return;

            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("PropertyMain", "Variable"));

            designer.Report.Dictionary.Variables.Remove(variable);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
        }

        /// <summary>
        /// Adds a resource whose name and alias are both ResourceName, with the command's
        /// ResourceType and null content. The tree is then rebuilt, and the new node selected the
        /// same way as for new variables.
        /// </summary>
        private void ReportBase_NewResource(StiReportEditingCommands.ReportBase.NewResource command)
        {
            if (string.IsNullOrEmpty(command.ResourceName))
                return;

            stateItems.Add(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));
            var resource = new StiResource(command.ResourceName, command.ResourceName, command.ResourceType, null, false);
            designer.Report.Dictionary.Resources.Add(resource);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            if (dictionaryService.DictionaryControl.tvData.SelectedNode == null || !(dictionaryService.DictionaryControl.tvData.SelectedNode.Tag is StiResource))
                dictionaryService.DictionaryControl.SelectNodeByTag("Resources");
            dictionaryService.DictionaryControl.ExpandTreeNode(dictionaryService.DictionaryControl.tvData.SelectedNode);
            dictionaryService.DictionaryControl.SelectNodeByTag(resource);
        }

        /// <summary>
        /// Sets one property of a resource found by name. A rename follows the variable rules.
        /// Other string, bool and enum properties are set, and only then recorded, when the value
        /// differs, unlike VariableSetValue, which records first.
        /// </summary>
        private void ReportBase_ResourceSetValue(StiReportEditingCommands.ReportBase.ResourceSetValue command)
        {
            if (string.IsNullOrEmpty(command.ResourceName))
                return;
            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var resource = designer.Report.Dictionary.Resources[command.ResourceName];
            if (resource == null)
                return;

            var prop = resource.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            var dictionaryService = designer.GetDictionaryService();

            if (command.PropertyName == "Name")
            {
                stateItems.AddPropertyChange(command.PropertyName);
                resource.Name = command.Value;
                dictionaryService.BuildDictionary();
                dictionaryService.DictionaryControl.SelectNodeByKey(resource.Key);
                StiCacheCleaner.Clean(designer.Report);

                return;
            }

            if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(resource) as string;
                if (oldValue != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    prop.SetValue(resource, newValue);
                }
            }
            else if (prop.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop.GetValue(resource);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName);
                        prop.SetValue(resource, newValue);
                    }
                }
            }
            else if (prop.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    var newValue = Enum.Parse(prop.PropertyType, command.Value);
                    var oldValue = prop.GetValue(resource);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName);
                        prop.SetValue(resource, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a resource by name and rebuilds the dictionary tree.
        /// </summary>
        private void ReportBase_DeleteResource(StiReportEditingCommands.ReportBase.DeleteResource command)
        {
            if (string.IsNullOrEmpty(command.ResourceName))
                return;

            var resource = designer.Report.Dictionary.Resources[command.ResourceName];
            if (resource == null)
                return;

            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("PropertyMain", "Resource"));

            designer.Report.Dictionary.Resources.Remove(resource);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
        }

        /// <summary>
        /// Creates a data relation between two data sources found by name in the dictionary, and
        /// all six inputs are required. ParentColumns and ChildColumns are passed as given,
        /// RelationName fills the two constructor slots after NameInSource, and the join type is
        /// Left. DeleteRelation and RelationSetValue later find relations by NameInSource.
        /// </summary>
        private void ReportBase_NewRelation(StiReportEditingCommands.ReportBase.NewRelation command)
        {
            if (string.IsNullOrEmpty(command.RelationName))
                return;
            if (string.IsNullOrEmpty(command.NameInSource))
                return;
            if (string.IsNullOrEmpty(command.ParentSourceName))
                return;
            if (string.IsNullOrEmpty(command.ChildSourceName))
                return;
            if (command.ParentColumns == null || command.ParentColumns.Length == 0)
                return;
            if (command.ChildColumns == null || command.ChildColumns.Length == 0)
                return;

            var dict = designer.Report.Dictionary;
            var parentSource = dict.DataSources[command.ParentSourceName];
            var childSource = dict.DataSources[command.ChildSourceName];
            if (parentSource == null)
                return;
            if (childSource == null)
                return;

            stateItems.Add(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));
            var relation = new StiDataRelation(command.NameInSource, command.RelationName, command.RelationName,
                                parentSource, childSource, command.ParentColumns, command.ChildColumns, false, StiDataJoinType.Left);
            dict.Relations.Add(relation);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            // After the rebuild, the child source's node is selected and expanded. Its children
            // are then searched for the node tagged with the new relation, which becomes the
            // selected node.
            dictionaryService.DictionaryControl.SelectNodeByTag(relation.ChildSource);
            dictionaryService.DictionaryControl.tvData.SelectedNode.Expand();
            if (dictionaryService.DictionaryControl.tvData.SelectedNode != null)
            {
                foreach (TreeNode node in dictionaryService.DictionaryControl.tvData.SelectedNode.Nodes)
                {
                    if (node.Tag == relation)
                    {
                        dictionaryService.DictionaryControl.tvData.SelectedNode = node;
                        break;
                    }
                }
            }
            StiCacheCleaner.Clean(designer.Report);
        }

        /// <summary>
        /// Deletes a relation found by NameInSource, not by its display name, then rebuilds the
        /// tree.
        /// </summary>
        private void ReportBase_DeleteRelation(StiReportEditingCommands.ReportBase.DeleteRelation command)
        {
            if (string.IsNullOrEmpty(command.NameInSource))
                return;

            var relation = designer.Report.Dictionary.Relations[command.NameInSource];
            if (relation == null)
                return;

            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("PropertyMain", "DataRelation"));

            designer.Report.Dictionary.Relations.Remove(relation);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
        }

        /// <summary>
        /// Sets one property of a relation found by NameInSource. A rename rebuilds the tree and
        /// clears caches but reselects no node; string, bool and enum properties are set and
        /// recorded only when they change.
        /// </summary>
        private void ReportBase_RelationSetValue(StiReportEditingCommands.ReportBase.RelationSetValue command)
        {
            if (string.IsNullOrEmpty(command.NameInSource))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var relation = designer.Report.Dictionary.Relations[command.NameInSource];
            if (relation == null)
                return;

            var prop = relation.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            var dictionaryService = designer.GetDictionaryService();

            if (command.PropertyName == "Name")
            {
                stateItems.AddPropertyChange(command.PropertyName);
                relation.Name = command.Value;
                dictionaryService.BuildDictionary();
                StiCacheCleaner.Clean(designer.Report);

                return;
            }

            if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(relation) as string;
                if (oldValue != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    prop.SetValue(relation, newValue);
                }
            }
            else if (prop.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop.GetValue(relation);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName);
                        prop.SetValue(relation, newValue);
                    }
                }
            }
            else if (prop.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    var newValue = Enum.Parse(prop.PropertyType, command.Value);
                    var oldValue = prop.GetValue(relation);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName);
                        prop.SetValue(relation, newValue);
                    }
                }
            }
            else if (prop.PropertyType == typeof(string[]))
            {
                // Comma-separated text becomes a string array without trimming, so "Id,Year" gives
                // ["Id", "Year"] and "Id, Year" keeps a leading space on " Year". A null value
                // sets the property to null.
                var newValue = command.Value?.Split(',');
                var oldValue = prop.GetValue(relation) as string[];
                if (oldValue != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    prop.SetValue(relation, newValue);
                }
            }
        }

        /// <summary>
        /// Adds a parameter to a data source found by name, copying Expression, Type and Size from
        /// the command as they are.
        /// </summary>
        private void ReportBase_NewDataSourceParameter(StiReportEditingCommands.ReportBase.NewDataSourceParameter command)
        {
            if (string.IsNullOrEmpty(command.DataSourceName))
                return;
            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            var dataSource = designer.Report.Dictionary.DataSources[command.DataSourceName];
            if (dataSource == null)
                return;

            stateItems.Add(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));
            var dataParameter = new StiDataParameter
            {
                Name = command.ParameterName,
                Expression = command.Expression,
                Type = command.Type,
                Size = command.Size,
            };
            dataSource.Parameters.Add(dataParameter);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
        }

        /// <summary>
        /// Removes a parameter found by name inside the named data source, then rebuilds the tree.
        /// </summary>
        private void ReprotBase_DeleteDataSourceParameter(StiReportEditingCommands.ReportBase.DeleteDataSourceParameter command)
        {
            if (string.IsNullOrEmpty(command.DataSourceName))
                return;

            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            var dataSource = designer.Report.Dictionary.DataSources[command.DataSourceName];
            if (dataSource == null)
                return;

            var dataParameter = dataSource.Parameters[command.ParameterName];
            if (dataParameter == null)
                return;

            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("PropertyMain", "Parameter"));

            dataSource.Parameters.Remove(dataParameter);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
        }

        /// <summary>
        /// Sets one property of a data-source parameter. A rename assigns the value and rebuilds
        /// the tree, and string properties are set when changed. Int properties change only when
        /// the text parses, so a null or non-numeric value leaves them as they were; other types
        /// are ignored.
        /// </summary>
        private void ReportBase_DataSourceParameterSetValue(StiReportEditingCommands.ReportBase.DataSourceParameterSetValue command)
        {
            if (string.IsNullOrEmpty(command.DataSourceName))
                return;

            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var dataSource = designer.Report.Dictionary.DataSources[command.DataSourceName];
            if (dataSource == null)
                return;

            var dataParameter = dataSource.Parameters[command.ParameterName];
            if (dataParameter == null)
                return;

            var prop = dataParameter.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            var dictionaryService = designer.GetDictionaryService();

            if (command.PropertyName == "Name")
            {
                stateItems.AddPropertyChange(command.PropertyName);
                dataParameter.Name = command.Value;
                dictionaryService.BuildDictionary();

                return;
            }

            if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(dataParameter) as string;
                if (oldValue != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName);
                    prop.SetValue(dataParameter, newValue);
                }
            }
            else if (prop.PropertyType == typeof(int))
            {
                if (int.TryParse(command.Value, out var newValue))
                {
                    int oldValue = (int)prop.GetValue(dataParameter);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName);
                        prop.SetValue(dataParameter, newValue);
                    }
                }
            }
        }

        private void ReportBase_GenerateDataExample(StiReportEditingCommands.ReportBase.GenerateDataExample command)
        {
            if (string.IsNullOrEmpty(command.DataSourceName))
                return;

            if (string.IsNullOrEmpty(command.CsvFileData))
                return;

            stateItems.Add(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));
            var csvDatabase = new StiCsvDatabase();
            var resourceName = StiNameCreation.CreateResourceName(designer.Report, command.DataSourceName);
            var resource = new StiResource(resourceName, resourceName, StiResourceType.File, new System.Text.UTF8Encoding().GetBytes(command.CsvFileData), false);
            designer.Report.Dictionary.Resources.Add(resource);
            csvDatabase.Name = csvDatabase.Alias = command.DataSourceName;
            csvDatabase.PathData = $"resource://{resourceName}";
            designer.Report.Dictionary.Databases.Add(csvDatabase);
            designer.Report.Dictionary.Synchronize();

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            dictionaryService.DictionaryControl.SelectNodeByTag(csvDatabase);
        }

        /// <summary>
        /// A category is a StiVariable built with the one-argument constructor. It is stored in the
        /// same Variables collection as ordinary variables, and IsCategory tells them apart.
        /// </summary>
        private void ReportBase_NewVariableCategory(StiReportEditingCommands.ReportBase.NewVariableCategory command)
        {
            if (string.IsNullOrEmpty(command.CategoryName))
                return;

            stateItems.Add(Loc.Get("FormDictionaryDesigner", "CategoryNew"));
            var variable = new StiVariable(command.CategoryName);
            designer.Report.Dictionary.Variables.Add(variable);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            if (dictionaryService.DictionaryControl.tvData.SelectedNode == null || !(dictionaryService.DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                dictionaryService.DictionaryControl.SelectNodeByTag("Variables");
            dictionaryService.DictionaryControl.ExpandTreeNode(dictionaryService.DictionaryControl.tvData.SelectedNode);
            dictionaryService.DictionaryControl.SelectNodeByTag(variable);
        }

        /// <summary>
        /// Renames a category and moves its members with it. The entry under CategoryName must have
        /// IsCategory set, so an ordinary variable with that name is refused, and equal old and new
        /// names return early. Example: renaming "Filters" to "Params" sets the category's Category
        /// to "Params" and changes every non-category variable whose Category was "Filters" to
        /// "Params".
        /// </summary>
        private void ReportBase_RenameVariableCategory(StiReportEditingCommands.ReportBase.RenameVariableCategory command)
        {
            if (string.IsNullOrEmpty(command.CategoryName))
                return;

            if (string.IsNullOrEmpty(command.NewName))
                return;

            if (command.CategoryName == command.NewName)
                return;

            var category = designer.Report.Dictionary.Variables[command.CategoryName];
            if (category == null)
                return;

            if (!category.IsCategory)
                return;

            stateItems.AddPropertyChange("Category Name");
            category.Category = command.NewName;

            var variables = designer.Report.Dictionary.Variables.ToList().Where(x => !x.IsCategory && x.Category == command.CategoryName);
            foreach (var variable in variables)
            {
                variable.Category = command.NewName;
            }

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            dictionaryService.DictionaryControl.SelectNodeByKey(category.Key);
        }

        /// <summary>
        /// Deletes a category found by IsCategory and a matching Category. Members are removed with
        /// it when DeleteIncludedVariables is set, otherwise kept with an empty Category. The
        /// category is then removed by name and the Variables root selected.
        /// </summary>
        private void ReportBase_DeleteVariableCategory(StiReportEditingCommands.ReportBase.DeleteVariableCategory command)
        {
            if (string.IsNullOrEmpty(command.CategoryName))
                return;

            var category = designer.Report.Dictionary.Variables.ToList().FirstOrDefault(x => x.IsCategory && x.Category == command.CategoryName);
            if (category == null)
                return;

            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("PropertyMain", "Category"));
            // The query runs over a ToList snapshot, so removing variables from the collection
            // inside the loop does not break the enumeration.
            var variables = designer.Report.Dictionary.Variables.ToList().Where(x => !x.IsCategory && x.Category == command.CategoryName);
            foreach (var variable in variables)
            {
                if (command.DeleteIncludedVariables)
                    designer.Report.Dictionary.Variables.Remove(variable);
                else
                    variable.Category = string.Empty;
            }
            designer.Report.Dictionary.Variables.RemoveCategory(category.Category);

            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            dictionaryService.DictionaryControl.SelectNodeByTag("Variables");
        }

        /// <summary>
        /// Moves a variable into a category. A null CategoryName takes it out of any category by
        /// setting Category to empty. A name with no existing category creates that category first,
        /// so the variable's Category always names a category entry.
        /// </summary>
        private void ReportBase_MoveVariableToCategory(StiReportEditingCommands.ReportBase.MoveVariableToCategory command)
        {
            if (string.IsNullOrEmpty(command.VariableName))
                return;

            var variable = designer.Report.Dictionary.Variables[command.VariableName];
            if (variable == null)
                return;

            StiVariable category = null;
            if (command.CategoryName != null)
            {
                category = designer.Report.Dictionary.Variables.ToList().FirstOrDefault(x=> x.IsCategory && x.Category == command.CategoryName);
                if (category == null)
                {
                    category = new StiVariable(command.CategoryName);
                    designer.Report.Dictionary.Variables.Add(category);
                }
            }

            stateItems.Add("Move Variable");

            variable.Category = category == null ? string.Empty : category.Category;
            var dictionaryService = designer.GetDictionaryService();
            dictionaryService.BuildDictionary();
            if (dictionaryService.DictionaryControl.tvData.SelectedNode == null || !(dictionaryService.DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                dictionaryService.DictionaryControl.SelectNodeByTag("Variables");
            dictionaryService.DictionaryControl.ExpandTreeNode(dictionaryService.DictionaryControl.tvData.SelectedNode);
            dictionaryService.DictionaryControl.SelectNodeByTag(variable);
        }

        /// <summary>
        /// Adds a band cloned from the registered prototype whose class name equals BandType
        /// exactly, such as "StiDataBand". It goes into the current page, or into the container
        /// named ParentContainerName when that exists. A band as target container is refused, and
        /// nothing is added.
        /// </summary>
        private void Page_NewBand(StiReportEditingCommands.Page.NewBand command)
        {           
            if (string.IsNullOrEmpty(command.BandType))
                return;

            if (string.IsNullOrEmpty(command.BandName))
                return;

            var comp = StiOptions.Services.Components.FirstOrDefault(x => x.GetType().Name == command.BandType);
            if (comp == null)
                return;
            // Cloning keeps the shared prototype in StiOptions.Services.Components unchanged.
            comp = (StiComponent)comp.Clone();
            comp.Name = command.BandName;

            stateItems.Add(Loc.Get("PropertyMain", "Create") + " " + comp.LocalizedName, comp);

            // A positive BandSize sets Width for cross bands and Height for all others; zero or
            // negative keeps the prototype's size.
            if (command.BandSize > 0)
            {
                if (comp.IsCross)
                    comp.Width = command.BandSize;
                else
                    comp.Height = command.BandSize;
            }

            var currPage = designer.Report.GetCurrentPage();
            // The page is used as a container. A parent name equal to the page's own name, or one
            // that does not resolve to a container, leaves the page as the target.
            var container = (StiContainer)currPage;
            if (!string.IsNullOrEmpty(command.ParentContainerName) && container.Name != command.ParentContainerName)
            {
                var fc = currPage.GetComponentByName(command.ParentContainerName) as StiContainer;
                if (fc != null)
                    container = fc;
            }

            if (container is StiBand)
                return;

            container.Components.Add(comp);
        }

        /// <summary>
        /// Adds a component cloned from the registered prototype whose class name equals
        /// ComponentType. It gets the parsed rectangle or, when none is valid, its default
        /// rectangle converted through the page's Unit and aligned to the grid. The parent rule
        /// matches Page_NewBand, except that tables and cross-tabs are refused as parents.
        /// </summary>
        private void Page_NewComponent(StiReportEditingCommands.Page.NewComponent command)
        {
            if (string.IsNullOrEmpty(command.ComponentType))
                return;
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var comp = StiOptions.Services.Components.FirstOrDefault(x => x.GetType().Name == command.ComponentType);
            if (comp == null)
                return;
            comp = (StiComponent)comp.Clone();
            comp.Name = command.ComponentName;

            stateItems.Add(Loc.Get("PropertyMain", "Create") + " " + comp.LocalizedName, comp);

            // A new chart gets one clustered-column series, colored from the chart's style.
            // PredefinedSeriesType is static on StiChartDesigner, so the value set here persists
            // after this command.
            if (comp is StiChart chart)
            {
                var series = new StiClusteredColumnSeries();
                StiChartDesigner.PredefinedSeriesType = StiChartDesigner.ConvertSeriesToChartSeriesType(series);
                chart.Series.Add(series);
                series.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(series, series.Core?.SeriesColors));
            }

            var currPage = designer.Report.GetCurrentPage();
            var clientRect = ParseComponentRect(command.ComponentRect);
            // Alignment uses the page's grid size and the report's AlignToGrid setting; a
            // rectangle given in the command is used as is, without alignment.
            if (clientRect.IsEmpty)
                comp.ClientRectangle = currPage.Unit.ConvertFromHInches(comp.DefaultClientRectangle).AlignToGrid(currPage.GridSize, designer.Report.Info.AlignToGrid);
            else
                comp.ClientRectangle = clientRect;

            var container = (StiContainer)currPage;
            if (!string.IsNullOrEmpty(command.ParentContainerName) && container.Name != command.ParentContainerName)
            {
                var fc = currPage.GetComponentByName(command.ParentContainerName) as StiContainer;
                if (fc != null)
                    container = fc;
            }

            if (container is StiTable || container is StiCrossTab)
                return;

            container.Components.Add(comp);
        }

        /// <summary>
        /// Adds a sub-report with the parsed or default rectangle, using the same parent rules as
        /// Page_NewComponent. With AddNewPage, a page is inserted at CurrentPrintPage + 1 under a
        /// unique name built from the sub-report's string form plus "Page". The sub-report is
        /// linked to that page through SubReportPageGuid.
        /// </summary>
        private void Page_NewSubReport(StiReportEditingCommands.Page.NewSubReport command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var subReport = new StiSubReport()
            {
                Name = command.ComponentName
            };

            stateItems.Add(Loc.Get("PropertyMain", "Create") + " " + subReport.LocalizedName, subReport);

            var currPage = designer.Report.GetCurrentPage();
            var clientRect = ParseComponentRect(command.ComponentRect);
            if (clientRect.IsEmpty)
                subReport.ClientRectangle = currPage.Unit.ConvertFromHInches(subReport.DefaultClientRectangle).AlignToGrid(currPage.GridSize, designer.Report.Info.AlignToGrid);
            else
                subReport.ClientRectangle = clientRect;

            var container = (StiContainer)currPage;
            if (!string.IsNullOrEmpty(command.ParentContainerName) && container.Name != command.ParentContainerName)
            {
                var fc = currPage.GetComponentByName(command.ParentContainerName) as StiContainer;
                if (fc != null)
                    container = fc;
            }

            if (container is StiTable || container is StiCrossTab)
                return;

            container.Components.Add(subReport);  

            if (command.AddNewPage)
            {                
                string pageName = StiNameCreation.CreateName(designer.Report, $"{subReport}Page");
                int newPageIndex = designer.Report.CurrentPrintPage + 1;
                StiActions.MainMenu.InvokePageNew(designer, newPageIndex, pageName, false);
                // The new page is read back at newPageIndex, which relies on InvokePageNew having
                // inserted it at exactly that index.
                subReport.SubReportPageGuid = designer.Report.Pages[newPageIndex].Guid;
            }
        }
        /// <summary>
        /// Sets one property of a component, looked up first among the current page's components
        /// and then among pages, so a page's own properties can be set by its name. Handled types
        /// are StiExpression and subclasses, string, StiBrush, Color, bool, enum, int, double,
        /// decimal, float and StiBorder; others are ignored. Each recorded change asks for the
        /// component in the property grid.
        /// </summary>
        private void Page_SetValue(StiReportEditingCommands.Page.SetValue command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
            {
                comp = designer.Report.Pages[command.ComponentName];
            }

            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            // Expressions are tested first and edited in place through Value, so the existing
            // expression object and its exact class are kept; a null value clears the text.
            if (IsTypeOrBaseType(prop.PropertyType, typeof(StiExpression)))
            {
                var newValue = command.Value ?? string.Empty;
                StiExpression oldExpression = (StiExpression)prop.GetValue(comp);
                if (oldExpression.Value != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName, comp);
                    oldExpression.Value = newValue;
                }
            }
            else if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(comp) as string;
                if (oldValue != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName, comp);
                    prop.SetValue(comp, newValue);
                }
            }
            else if (prop.PropertyType == typeof(StiBrush))
            {
                // Only a solid brush is replaced, by a new solid brush of the parsed color; a null
                // brush or one of another kind is left as it is. Example: "#0000FF" on a white
                // solid brush gives a blue solid brush, but on a gradient brush it does nothing.
                if (string.IsNullOrEmpty(command.Value))
                    return;

                var newValue = ParseColor(command.Value);
                StiBrush oldValue = prop.GetValue(comp) as StiBrush;
                if (oldValue != null)
                {
                    var oldSolidBrush = oldValue as StiSolidBrush;
                    if (oldSolidBrush != null && oldSolidBrush.Color != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, new StiSolidBrush(newValue));
                    }
                }
            }
            else if (prop.PropertyType == typeof(Color))
            {
                // Colors go through ParseColor, so text that cannot be converted becomes black.
                if (string.IsNullOrEmpty(command.Value))
                    return;

                var newValue = ParseColor(command.Value);
                Color oldValue = (Color)prop.GetValue(comp);
                if (oldValue != newValue)
                {
                    stateItems.AddPropertyChange(command.PropertyName, comp);
                    prop.SetValue(comp, newValue);
                }
            }
            else if (prop.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop.GetValue(comp);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, newValue);
                    }
                }
            }
            else if (prop.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    var newValue = Enum.Parse(prop.PropertyType,command.Value);
                    var oldValue = prop.GetValue(comp);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, newValue);
                    }
                }
            }
            else if (prop.PropertyType == typeof(int))
            {
                if (command.Value != null)
                {
                    if (!int.TryParse(command.Value, out var newValue))
                        return;
                    int oldValue = (int)prop.GetValue(comp);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, newValue);
                    }
                }
            }
            else if (prop.PropertyType == typeof(double))
            {
                if (command.Value != null)
                {
                    // Numbers here are read with the thread's current culture, unlike the
                    // rectangle, font and border parsers, which use en-US.
                    if (!double.TryParse(command.Value, out var newValue))
                        return;
                    double oldValue = (double)prop.GetValue(comp);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, newValue);
                    }
                }
            }
            else if (prop.PropertyType == typeof(decimal))
            {
                if (command.Value != null)
                {
                    if (!decimal.TryParse(command.Value, out var newValue))
                        return;
                    decimal oldValue = (decimal)prop.GetValue(comp);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, newValue);
                    }
                }
            }
            else if (prop.PropertyType == typeof(float))
            {
                if (command.Value != null)
                {
                    if (!float.TryParse(command.Value, out var newValue))
                        return;
                    float oldValue = (float)prop.GetValue(comp);
                    if (oldValue != newValue)
                    {
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                        prop.SetValue(comp, newValue);
                    }
                }
            }
            else if (prop.PropertyType == typeof(StiBorder))
            {
                // A border that parses is assigned and recorded without comparing it with the old
                // one.
                if (command.Value != null)
                {
                    var newValue = ParseBorder(command.Value);
                    if (newValue == null)
                        return;
                    stateItems.AddPropertyChange(command.PropertyName, comp);
                    prop.SetValue(comp, newValue);
                }
            }
        }
        /// <summary>
        /// Moves or resizes a non-band component on the current page. A container named by
        /// NewParentContainerName receives the component, then a valid rectangle is applied. The
        /// step is recorded whenever the checks pass, but asks for grid selection only if something
        /// changed. Bands are refused here and sized through Page_SetBandSize.
        /// </summary>
        private void Page_SetComponentClientRectangle(StiReportEditingCommands.Page.SetComponentClientRectangle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;            

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            if (comp is StiBand)
                return;

            var newRect = ParseComponentRect(command.NewRect);
            bool repaintComp = false;
            if (!string.IsNullOrEmpty(command.NewParentContainerName))
            {
                var container = currPage.GetComponentByName(command.NewParentContainerName) as StiContainer;
                if (container != null && comp.Parent != container)
                {
                    // Removed from the old parent before being added to the new one, so it belongs
                    // to a single Components collection.
                    comp.Parent.Components.Remove(comp);
                    container.Components.Add(comp);
                    repaintComp = true;
                }
            }
            if (!newRect.IsEmpty)
            {
                comp.ClientRectangle = newRect;
                repaintComp = true;
            }

            stateItems.AddPropertyChange("ClientRectangle", repaintComp ? comp : null);
        }
        /// <summary>
        /// Resizes a band and can move it to another container, as Page_SetComponentClientRectangle
        /// does. A size of zero is accepted and negatives are rejected. Cross bands take the size
        /// as Width and others as Height, and the recorded step names that property.
        /// </summary>
        private void Page_SetBandSize(StiReportEditingCommands.Page.SetBandSize command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (command.NewNewSize < 0)
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName) as StiBand;
            if (comp == null)
                return;

            bool isSetChange = false;

            if (!string.IsNullOrEmpty(command.NewParentContainerName))
            {
                var container = currPage.GetComponentByName(command.NewParentContainerName) as StiContainer;
                if (container != null && comp.Parent != container)
                {
                    comp.Parent.Components.Remove(comp);
                    container.Components.Add(comp);
                    isSetChange = true;
                }
            }

            if (comp.IsCross)
            {
                if (comp.Width != command.NewNewSize)
                {
                    comp.Width = command.NewNewSize;
                    isSetChange = true;
                }
            }
            else
            {
                if (comp.Height != command.NewNewSize)
                {
                    comp.Height = command.NewNewSize;
                    isSetChange = true;
                }
            }

            stateItems.AddPropertyChange(comp.IsCross ? "Width" : "Height", isSetChange ? comp : null);
        }
        /// <summary>
        /// Sets a Font-typed property of a component on the current page. The font text is parsed
        /// before any lookup, so a bad string ends the command early. A valid font is assigned
        /// without comparing it with the old one.
        /// </summary>
        private void Page_SetFont(StiReportEditingCommands.Page.SetFont command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (string.IsNullOrEmpty(command.PropertyName))
                return;
            if (string.IsNullOrEmpty(command.Value))
                return;

            var font = ParseFont(command.Value);
            if (font == null)
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            if (prop.PropertyType != typeof(Font))
                return;

            prop.SetValue(comp, font);
            stateItems.AddPropertyChange(command.PropertyName, comp);
        }
        /// <summary>
        /// Replaces the bar code's type object with a new instance of the named class, so settings
        /// of the previous type object are not carried over.
        /// </summary>
        private void Page_SetBarCodeType(StiReportEditingCommands.Page.SetBarCodeType command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (string.IsNullOrEmpty(command.NewType))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var barCode = comp as StiBarCode;
            if (barCode == null)
                return;

            var barCodeType = ParseBarCodeType(command.NewType);
            if (barCodeType == null)
                return;

            barCode.BarCodeType = barCodeType;
            stateItems.AddPropertyChange("BarCodeType", barCode);
        }
        /// <summary>
        /// Sets a property on the bar code's current type object, so the available names depend on
        /// the type chosen, for example through Page_SetBarCodeType. Handled types are string,
        /// float, double, int, bool, enum, StiBrush and Color, with the same rules as
        /// Page_SetValue.
        /// </summary>
        private void Page_BarCodeTypeSetValue(StiReportEditingCommands.Page.BarCodeTypeSetValue command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var barCode = comp as StiBarCode;
            if (barCode == null)
                return;

            var prop = barCode.BarCodeType.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(barCode.BarCodeType) as string;
                if (oldValue != newValue)
                {
                    prop.SetValue(barCode.BarCodeType, newValue);
                    stateItems.AddPropertyChange(command.PropertyName, barCode);
                }
            }
            else if (prop.PropertyType == typeof(float))
            {
                if (command.Value != null)
                {
                    if (!float.TryParse(command.Value, out var newValue))
                        return;
                    float oldValue = (float)prop.GetValue(barCode.BarCodeType);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(barCode.BarCodeType, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, barCode);
                    }
                }
            }
            else if (prop.PropertyType == typeof(double))
            {
                if (command.Value != null)
                {
                    if (!double.TryParse(command.Value, out var newValue))
                        return;
                    double oldValue = (double)prop.GetValue(barCode.BarCodeType);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(barCode.BarCodeType, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, barCode);
                    }
                }
            }
            else if (prop.PropertyType == typeof(int))
            {
                if (command.Value != null)
                {
                    if (!int.TryParse(command.Value, out var newValue))
                        return;
                    int oldValue = (int)prop.GetValue(barCode.BarCodeType);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(barCode.BarCodeType, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, barCode);
                    }
                }
            }
            else if (prop.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop.GetValue(barCode.BarCodeType);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(barCode.BarCodeType, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, barCode);
                    }
                }
            }
            else if (prop.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    var newValue = Enum.Parse(prop.PropertyType, command.Value);
                    var oldValue = prop.GetValue(barCode.BarCodeType);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(barCode.BarCodeType, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, barCode);
                    }
                }
            }
            else if (prop.PropertyType == typeof(StiBrush))
            {
                if (string.IsNullOrEmpty(command.Value))
                    return;

                var newValue = ParseColor(command.Value);
                StiBrush oldValue = prop.GetValue(barCode.BarCodeType) as StiBrush;
                if (oldValue != null)
                {
                    var oldSolidBrush = oldValue as StiSolidBrush;
                    if (oldSolidBrush != null && oldSolidBrush.Color != newValue)
                    {
                        prop.SetValue(barCode.BarCodeType, new StiSolidBrush(newValue));
                        stateItems.AddPropertyChange(command.PropertyName, barCode);
                    }
                }
            }
            else if (prop.PropertyType == typeof(Color))
            {
                if (string.IsNullOrEmpty(command.Value))
                    return;

                var newValue = ParseColor(command.Value);
                Color oldValue = (Color)prop.GetValue(barCode.BarCodeType);
                if (oldValue != newValue)
                {
                    prop.SetValue(barCode.BarCodeType, newValue);
                    stateItems.AddPropertyChange(command.PropertyName, barCode);
                }
            }
        }
        /// <summary>
        /// Sets or clears the container a clone shows. If either source name is missing, the
        /// container is cleared, recording a step only if one was set. Otherwise the source page
        /// must be exactly StiPage and the source container exactly StiPanel; GetType() is
        /// compared, so subclasses of either are refused.
        /// </summary>
        private void Page_SetCloneContainer(StiReportEditingCommands.Page.SetCloneContainer command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var clone = comp as StiClone;
            if (clone == null)
                return;

            if (string.IsNullOrEmpty(command.SourcePageName) || string.IsNullOrEmpty(command.SourceContainerName))
            {
                if (clone.Container != null)
                {
                    clone.Container = null;
                    stateItems.AddPropertyChange("Container", clone);
                }
                return;
            }
            else
            {
                var sourcePage = designer.Report.Pages[command.SourcePageName];
                if (sourcePage == null)
                    return;
                if (sourcePage.GetType() != typeof(StiPage))
                    return;

                var sourceContainer = sourcePage.GetComponentByName(command.SourceContainerName) as StiContainer;
                if (sourceContainer == null)
                    return;
                if (sourceContainer.GetType() != typeof(StiPanel))
                    return;

                clone.Container = sourceContainer;
                stateItems.AddPropertyChange("Container", clone);
            }
        }

        /// <summary>
        /// Assigns a parsed border to a StiBorder-typed property, with the component found as in
        /// Page_SetValue, including the page-name fallback. The border text is read from NewValue,
        /// and a null NewValue makes ParseBorder throw, ending the command.
        /// </summary>
        private void Page_SetBorder(StiReportEditingCommands.Page.SetBorder command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                comp = designer.Report.Pages[command.ComponentName];

            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            if (prop.PropertyType != typeof(StiBorder))
                return;

            var border = ParseBorder(command.NewValue);
            if (border == null)
                return;

            prop.SetValue(comp, border);
            stateItems.AddPropertyChange(command.PropertyName, comp);
        }

        /// <summary>
        /// Adds a parameter to a sub-report on the current page, wrapping the value text in a new
        /// StiExpression. If a parameter with the same name exists, it is left untouched and
        /// nothing is recorded.
        /// </summary>
        private void Page_AddParameterToSubReport(StiReportEditingCommands.Page.AddParameterToSubReport command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var subReport = comp as StiSubReport;
            if (subReport == null)
                return;

            var parameter = subReport.Parameters[command.ParameterName];
            if (parameter != null)
                return;

            parameter = new StiParameter
            {
                Name = command.ParameterName,
                Expression = new StiExpression(command.ParameterValue)
            };

            subReport.Parameters.Add(parameter);
            stateItems.AddPropertyChange("Add Parameter", subReport);
        }

        /// <summary>
        /// Removes a named parameter from a sub-report; a name that is not there does nothing.
        /// </summary>
        private void Page_DeleteParameterFromSubReport(StiReportEditingCommands.Page.DeleteParameterFromSubReport command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;
            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var subReport = comp as StiSubReport;
            if (subReport == null)
                return;

            var parameter = subReport.Parameters[command.ParameterName];
            if (parameter != null)
            {
                subReport.Parameters.Remove(parameter);
                stateItems.AddPropertyChange("Remove Parameter", subReport);
            }
        }

        /// <summary>
        /// Opens the component's designer the way a double-click would, provided one exists and
        /// StiRestrictionsHelper allows changes. It pushes its own undo entry, named after the
        /// component, before the editor runs. That is why ApplyCommands renames the entry it
        /// fetched at the start rather than the top of the stack.
        /// </summary>
        private void Page_RunComponentEditor(StiReportEditingCommands.Page.RunComponentEditor command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var editor = StiComponentDesigner.GetComponentDesigner(designer, comp.GetType());
            if (editor != null && StiRestrictionsHelper.IsAllowChange(comp))
            {
                stateItems.Add("Run Component Editor");
                designer.UndoRedoSave(comp.LocalizedName, true);
                editor.OnDoubleClick(comp);
            }
        }

        /// <summary>
        /// Sets or clears the image bytes of a StiImage. Null clears them, recorded only if bytes
        /// were there; other text is Base64-decoded, and text that does not decode leaves the image
        /// as it was.
        /// </summary>
        private void Page_SetImageToStiImage(StiReportEditingCommands.Page.SetImageToStiImage command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var cimage = currPage.GetComponentByName(command.ComponentName);
            if (cimage == null)
                return;

            var comp = cimage as StiImage;
            if (comp == null)
                return;
         
            if (command.NewValue == null)
            {
                if (comp.ImageBytes != null)
                {
                    comp.ImageBytes = null;
                    stateItems.AddPropertyChange("Image", comp);
                }
            }
            else
            {
                var array = Base64ToByteArray(command.NewValue);
                if (array != null)
                {
                    comp.ImageBytes = array;
                    stateItems.AddPropertyChange("Image", comp);
                }
            }
        }

        /// <summary>
        /// Adds a cross-tab column through StiAICrossTabGenerator. DataColumnName is a
        /// "Source.Column" path: the name passed is the part after the dot when there is exactly
        /// one dot, otherwise the whole text, and the value expression wraps the full path in
        /// braces. Example: "Orders.Country" gives "Country" and "{Orders.Country}", while "A.B.C"
        /// keeps "A.B.C" as the name.
        /// </summary>
        private void Page_CrossTabAddColumn(StiReportEditingCommands.Page.CrossTabAddColumn command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.DataColumnName))
                return;
            
            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var fields = command.DataColumnName.Split('.');
            var columnName = fields.Length == 2 ? fields[1] : command.DataColumnName;
            var valueExpression = "{" + command.DataColumnName + "}";
            var generator = new StiAICrossTabGenerator(component);
            generator.AddColumn(columnName, valueExpression);
            stateItems.Add("Add Column", component);
        }
       
        /// <summary>
        /// Same name and expression rules as Page_CrossTabAddColumn, adding a row instead.
        /// </summary>
        private void Page_CrossTabAddRow(StiReportEditingCommands.Page.CrossTabAddRow command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.DataColumnName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var fields = command.DataColumnName.Split('.');
            var columnName = fields.Length == 2 ? fields[1] : command.DataColumnName;
            var valueExpression = "{" + command.DataColumnName + "}";
            var generator = new StiAICrossTabGenerator(component);
            generator.AddRow(columnName, valueExpression);
            stateItems.Add("Add Row", component);
        }
        /// <summary>
        /// Same rules again, adding a summary.
        /// </summary>
        private void Page_CrossTabAddSummary(StiReportEditingCommands.Page.CrossTabAddSummary command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.DataColumnName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var fields = command.DataColumnName.Split('.');
            var columnName = fields.Length == 2 ? fields[1] : command.DataColumnName;
            var valueExpression = "{" + command.DataColumnName + "}";
            var generator = new StiAICrossTabGenerator(component);
            generator.AddSummary(columnName, valueExpression);
            stateItems.Add("Add Summary", component);
        }
        /// <summary>
        /// Removes a cross-tab column by the given name through the generator; the step is recorded
        /// whether or not a column matched.
        /// </summary>
        private void Page_CrossTabDeleteColumn(StiReportEditingCommands.Page.CrossTabDeleteColumn command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.ColumnName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.RemoveColumn(command.ColumnName);
            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Components", "StiCrossColumn"), component);
        }
        /// <summary>
        /// Row counterpart of Page_CrossTabDeleteColumn; recorded whether or not a row matched.
        /// </summary>
        private void Page_CrossTabDeleteRow(StiReportEditingCommands.Page.CrossTabDeleteRow command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.RowName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.RemoveRow(command.RowName);
            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Components", "StiCrossRow"), component);
        }
        /// <summary>
        /// Summary counterpart of Page_CrossTabDeleteColumn; recorded whether or not a summary
        /// matched.
        /// </summary>
        private void Page_CrossTabDeleteSummary(StiReportEditingCommands.Page.CrossTabDeleteSummary command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.SummaryName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.RemoveSummary(command.SummaryName);
            stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Components", "StiCrossSummary"), component);
        }
        /// <summary>
        /// Clears every column of the cross-tab through the generator.
        /// </summary>
        private void Page_CrossTabDeleteAllColumns(StiReportEditingCommands.Page.CrossTabDeleteAllColumns command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.RemoveAllColumns();
            stateItems.Add("Remove All Columns", component);
        }
        /// <summary>
        /// Clears every row of the cross-tab through the generator.
        /// </summary>
        private void Page_CrossTabDeleteAllRows(StiReportEditingCommands.Page.CrossTabDeleteAllRows command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.RemoveAllRows();
            stateItems.Add("Remove All Rows", component);
        }
        /// <summary>
        /// Clears every summary of the cross-tab through the generator.
        /// </summary>
        private void Page_CrossTabDeleteAllSummaries(StiReportEditingCommands.Page.CrossTabDeleteAllSummaries command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.RemoveAllSummaries();
            stateItems.Add("Remove All Summaries", component);
        }
        /// <summary>
        /// Swaps the cross-tab's rows and columns through the generator.
        /// </summary>
        private void Page_CrossTabSwapRowsColumns(StiReportEditingCommands.Page.CrossTabSwapRowsColumns command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiCrossTab component))
                return;

            var generator = new StiAICrossTabGenerator(component);
            generator.SwapRowsColumns();
            stateItems.Add(StiLocalization.Get("FormCrossTabDesigner", "Swap"), component);
        }
        /// <summary>
        /// Applies a chart style. For ReportStyle, the first registered chart style whose class
        /// name contains StyleName is cloned and applied, and CustomStyleName is cleared. For any
        /// other kind, StyleName must be in the report's Styles collection and is applied as a
        /// StiCustomStyle. The step is recorded even when no style matched.
        /// </summary>
        private void Page_SetChartStyle(StiReportEditingCommands.Page.SetChartStyle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.StyleName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiChart component))
                return;

            if (command.SlyleType == StiSlyleType.ReportStyle)
            {
                // Contains-matching means a short fragment picks whichever matching service is
                // registered first, so a fragment occurring in several class names selects the
                // earliest one.
                var style = StiOptions.Services.ChartStyles.FirstOrDefault(x => x.GetType().Name.Contains(command.StyleName));
                if (style != null)
                {
                    component.CustomStyleName = "";
                    component.Core.ApplyStyle(style.Clone() as IStiChartStyle);
                }
            }
            else if (designer.Report.Styles[command.StyleName] != null)
            {
                component.CustomStyleName = command.StyleName;
                component.Core.ApplyStyle(new StiCustomStyle(command.StyleName));
            }

            stateItems.AddPropertyChange("Style", component);            
        }
        /// <summary>
        /// Applies a table style. For built-in styles every "Style" in StyleName is removed before
        /// the contains-match, so "StyleBlue" and "Blue" search for the same fragment. A match
        /// clears ComponentStyle and sets a clone as TableStyleFX, while a report style sets
        /// ComponentStyle and clears TableStyleFX.
        /// </summary>
        private void Page_SetTableStyle(StiReportEditingCommands.Page.SetTableStyle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.StyleName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiTable component))
                return;

            if (command.SlyleType == StiSlyleType.ReportStyle)
            {
                var style = StiOptions.Services.TableStyles.FirstOrDefault(x => x.GetType().Name.Contains(command.StyleName.Replace("Style", string.Empty)));
                if (style != null)
                {
                    component.ComponentStyle = string.Empty;
                    component.TableStyleFX = (StiTableStyleFX)style.Clone();
                }
            }
            else if (designer.Report.Styles[command.StyleName] != null)
            {
                component.ComponentStyle = command.StyleName;
                component.TableStyleFX = null;
            }

            stateItems.AddPropertyChange("Style", component);
        }
        /// <summary>
        /// Gauge counterpart of Page_SetTableStyle. A built-in match sets Style to a clone and
        /// clears CustomStyleName; a report style only sets CustomStyleName.
        /// </summary>
        private void Page_SetGaugeStyle(StiReportEditingCommands.Page.SetGaugeStyle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.StyleName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiGauge component))
                return;

            if (command.SlyleType == StiSlyleType.ReportStyle)
            {
                var style = StiOptions.Services.GaugeStyles.FirstOrDefault(x => x.GetType().Name.Contains(command.StyleName.Replace("Style", string.Empty)));
                if (style != null)
                {
                    component.Style = (IStiGaugeStyle)style.Clone();
                    component.CustomStyleName = null;
                }
            }
            else if (designer.Report.Styles[command.StyleName] != null)
            {
                component.CustomStyleName = command.StyleName;
            }

            stateItems.AddPropertyChange("Style", component);
        }
        /// <summary>
        /// Map counterpart of Page_SetTableStyle. A built-in match clears both style names and sets
        /// MapStyle to the match's StyleId; a report style clears CustomStyleName and sets
        /// ComponentStyle.
        /// </summary>
        private void Page_SetMapStyle(StiReportEditingCommands.Page.SetMapStyle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.StyleName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var componentObj = currPage.GetComponentByName(command.ComponentName);
            if (componentObj == null)
                return;

            if (!(componentObj is StiMap component))
                return;

            if (command.SlyleType == StiSlyleType.ReportStyle)
            {
                var style = StiOptions.Services.MapStyles.FirstOrDefault(x => x.GetType().Name.Contains(command.StyleName.Replace("Style", string.Empty)));
                if (style != null)
                {
                    component.ComponentStyle = null;
                    component.CustomStyleName = null;
                    component.MapStyle = style.StyleId;
                }
            }
            else if (designer.Report.Styles[command.StyleName] != null)
            {
                component.CustomStyleName = null;
                component.ComponentStyle = command.StyleName;
            }

            stateItems.AddPropertyChange("Style", component);
        }
        /// <summary>
        /// Assigns a report style name to the string property named PropertyName. The style must
        /// exist in the report's Styles collection, otherwise nothing is set or recorded; the value
        /// is assigned without comparing it with the old one.
        /// </summary>
        private void Page_SetComponentStyle(StiReportEditingCommands.Page.SetComponentStyle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            if (string.IsNullOrEmpty(command.StyleName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;
            if (prop.PropertyType != typeof(string))
                return;
            
            if (designer.Report.Styles[command.StyleName] != null)
            {
                prop.SetValue(comp, command.StyleName);
                stateItems.AddPropertyChange("Style", comp);
            }
        }
        /// <summary>
        /// Clears the named string property to empty and records the step even if it was already
        /// empty.
        /// </summary>
        private void Page_ResetComponentStyle(StiReportEditingCommands.Page.ResetComponentStyle command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;
            if (prop.PropertyType != typeof(string))
                return;
            
            prop.SetValue(comp, string.Empty);
            stateItems.AddPropertyChange("Style", comp);
        }
        /// <summary>
        /// Reaches a component's Interaction object by reflection, so it works for any component
        /// exposing a property of that name. It then sets one of that object's bool, string, enum
        /// or int properties by name, recording only when the value differs.
        /// </summary>
        private void Page_InteractionSetValue(StiReportEditingCommands.Page.InteractionSetValue command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var obj = comp.GetType().GetProperty("Interaction")?.GetValue(comp);
            if (obj == null)
                return;
            var prop = obj.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            if (prop.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop.GetValue(obj);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(obj, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                    }
                }
                return;
            }
            else if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(obj) as string;
                if (oldValue != newValue)
                {
                    prop.SetValue(obj, newValue);
                    stateItems.AddPropertyChange(command.PropertyName, comp);
                }
                return;
            }
            else if (prop.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    var newValue = Enum.Parse(prop.PropertyType, command.Value);
                    var oldValue = prop.GetValue(obj);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(obj, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                    }
                }
                return;
            }
            else if (prop.PropertyType == typeof(int))
            {
                if (command.Value != null)
                {
                    if (!int.TryParse(command.Value, out var newValue))
                        return;
                    int oldValue = (int)prop.GetValue(obj);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(obj, newValue);
                        stateItems.AddPropertyChange(command.PropertyName, comp);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Sets Interaction.SortingColumn when it is a string property; null clears it to empty.
        /// </summary>
        private void Page_InteractionSetSortingColumn(StiReportEditingCommands.Page.InteractionSetSortingColumn command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var obj = comp.GetType().GetProperty("Interaction")?.GetValue(comp);
            if (obj == null)
                return;
            var prop = obj.GetType().GetProperty("SortingColumn");
            if (prop == null)
                return;

            if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(obj) as string;
                if (oldValue != newValue)
                {
                    prop.SetValue(obj, newValue);
                    stateItems.AddPropertyChange("SortingColumn", comp);
                }
                return;
            }
        }
        /// <summary>
        /// Overwrites, in place, the name and expression text of the StiDrillDownParameter held in
        /// the Interaction property named ParameterName. A property of any other type is ignored,
        /// and the step carries no selection request.
        /// </summary>
        private void Page_InteractionSetDrillDownParameter(StiReportEditingCommands.Page.InteractionSetDrillDownParameter command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var obj = comp.GetType().GetProperty("Interaction")?.GetValue(comp);
            if (obj == null)
                return;
            var prop = obj.GetType().GetProperty(command.ParameterName);
            if (prop == null)
                return;

            var parameter = prop.GetValue(obj) as StiDrillDownParameter;
            if (parameter != null)
            {
                parameter.Name = command.NewName;
                parameter.Expression.Value = command.NewExpression;
                stateItems.AddPropertyChange("DrillDownParameters");
            }
        }
        /// <summary>
        /// Clears the name and expression text of that drill-down parameter to empty, keeping the
        /// parameter object itself.
        /// </summary>
        private void Page_InteractionClearDrillDownParameter(StiReportEditingCommands.Page.InteractionClearDrillDownParameter command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.ParameterName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var obj = comp.GetType().GetProperty("Interaction")?.GetValue(comp);
            if (obj == null)
                return;
            var prop = obj.GetType().GetProperty(command.ParameterName);
            if (prop == null)
                return;

            var parameter = prop.GetValue(obj) as StiDrillDownParameter;
            if (parameter != null)
            {
                parameter.Name = string.Empty;
                parameter.Expression.Value = string.Empty;
                stateItems.AddPropertyChange("DrillDownParameters");
            }
        }
        /// <summary>
        /// Opens the interaction editor through StiActions.Style; the step is recorded before it
        /// opens.
        /// </summary>
        private void Page_RunInteractionEditor(StiReportEditingCommands.Page.RunInteractionEditor command)
        {
            stateItems.Add("Run Interaction Editor");
            StiActions.Style.InvokeInteraction(designer);
        }

        /// <summary>
        /// Opens the conditions editor; the step is recorded before it opens.
        /// </summary>
        private void Page_RunConditionsEditor(StiReportEditingCommands.Page.RunConditionsEditor command)
        {
            stateItems.Add("Run Conditions Editor");
            StiActions.Style.InvokeConditions(designer);
        }

        /// <summary>
        /// Opens the page setup dialog; the step is recorded before it opens.
        /// </summary>
        private void Page_RunPageSetupEditor(StiReportEditingCommands.Page.RunPageSetupEditor command)
        {
            stateItems.Add("Run Page Setup Editor");
            StiActions.Page.InvokePageSetupDialog(designer);
        }

        /// <summary>
        /// Replaces a component's Sort array as a whole, and a null value becomes an empty array.
        /// The step is recorded even if the new array matches the old one.
        /// </summary>
        private void Page_SetComponentSort(StiReportEditingCommands.Page.SetComponentSort command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty("Sort");
            if (prop == null)
                return;

            if (prop.PropertyType == typeof(string[]))
            {
                var newValue = command.Value ?? Array.Empty<string>();
                var oldValue = prop.GetValue(comp) as string[];

                prop.SetValue(comp, newValue);
                stateItems.AddPropertyChange("Sort", comp);

                return;
            }
        }

        /// <summary>
        /// Adds a filter to a component's Filters collection. Column filters take Column, Value1
        /// and Value2 with an empty expression; any other Item value builds an expression filter
        /// with an empty column and values. Condition and DataType are used in both cases.
        /// </summary>
        private void Page_NewComponentFilter(StiReportEditingCommands.Page.NewComponentFilter command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty("Filters");
            if (prop == null)
                return;

            var filters = prop.GetValue(comp) as StiFiltersCollection;
            if (filters == null)
                return;

            StiFilter filter = null;
            if (command.Item == StiFilterItem.Column)
            {
                filter = new StiFilter(StiFilterItem.Column, command.Column, command.Condition, command.Value1, command.Value2, command.DataType, "");
            }
            else
            {
                filter = new StiFilter(StiFilterItem.Expression, string.Empty, command.Condition, string.Empty, string.Empty, command.DataType, command.Expression);
            }
            filters.Add(filter);

            // Ampersands, the WinForms access-key marker, are removed from the localized caption,
            // so a caption such as "&Add Filter" becomes "Add Filter".
            stateItems.Add(StiLocalization.Get("Chart", "AddFilter").Replace("&", ""));
        }

        /// <summary>
        /// Removes a filter by zero-based FilterNumber. Example: with three filters, 2 removes the
        /// last one and 3 is ignored; negatives return at once.
        /// </summary>
        private void Page_DeleteComponentFilter(StiReportEditingCommands.Page.DeleteComponentFilter command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (command.FilterNumber < 0)
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty("Filters");
            if (prop == null)
                return;

            var filters = prop.GetValue(comp) as StiFiltersCollection;
            if (filters == null)
                return;

            if (filters.Count == 0)
                return;

            if (command.FilterNumber < filters.Count)
            {
                filters.RemoveAt(command.FilterNumber);
                stateItems.Add(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("PropertyMain", "Filter"));
            }
        }
        /// <summary>
        /// Sets the watermark font of the page named PageName, which need not be the current page.
        /// A value that does not parse leaves the font unchanged.
        /// </summary>
        private void Page_WatermarkSetFont(StiReportEditingCommands.Page.WatermarkSetFont command)
        {
            if (string.IsNullOrEmpty(command.PageName))
                return;

            if (string.IsNullOrEmpty(command.Value))
                return;

            var font = ParseFont(command.Value);
            if (font == null)
                return;

            var page = designer.Report.Pages[command.PageName];
            if (page == null)
                return;

            page.Watermark.Font = font;
            stateItems.AddPropertyChange("Font");
        }

        /// <summary>
        /// Sets or clears the watermark image of the named page. Null clears it and, unlike the
        /// StiImage handler, is recorded even when there was no image; undecodable Base64 changes
        /// nothing.
        /// </summary>
        private void Page_WatermarkSetImage(StiReportEditingCommands.Page.WatermarkSetImage command)
        {
            if (string.IsNullOrEmpty(command.PageName))
                return;

            var page = designer.Report.Pages[command.PageName];
            if (page == null)
                return;

            if (command.Value == null)
            {
                page.Watermark.ImageBytes = null;
                stateItems.AddPropertyChange("Image");
            }
            else
            {
                var array = Base64ToByteArray(command.Value);
                if (array != null)
                {
                    page.Watermark.ImageBytes = array;
                    stateItems.AddPropertyChange("Image");
                }
            }
        }

        /// <summary>
        /// Sets one watermark property of the named page; handled types are string, StiBrush, bool,
        /// enum, float and double. Each change refreshes the designer before the step is recorded,
        /// and no step asks for a grid selection.
        /// </summary>
        private void Page_WatermarkSetValue(StiReportEditingCommands.Page.WatermarkSetValue command)
        {
            if (string.IsNullOrEmpty(command.PageName))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            var page = designer.Report.Pages[command.PageName];
            if (page == null)
                return;

            var watermark = page.Watermark;
            var prop = watermark.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            if (prop.PropertyType == typeof(string))
            {
                var newValue = command.Value ?? string.Empty;
                string oldValue = prop.GetValue(watermark) as string;
                if (oldValue != newValue)
                {
                    prop.SetValue(watermark, newValue);
                    designer.Refresh();
                    stateItems.AddPropertyChange(command.PropertyName);
                }
            }
            else if (prop.PropertyType == typeof(StiBrush))
            {
                if (string.IsNullOrEmpty(command.Value))
                    return;

                var newValue = ParseColor(command.Value);
                StiBrush oldValue = prop.GetValue(watermark) as StiBrush;
                if (oldValue != null)
                {
                    var oldSolidBrush = oldValue as StiSolidBrush;
                    if (oldSolidBrush != null && oldSolidBrush.Color != newValue)
                    {
                        prop.SetValue(watermark, new StiSolidBrush(newValue));
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.PropertyName);
                    }
                }
            }
            else if (prop.PropertyType == typeof(bool))
            {
                if (command.Value != null)
                {
                    if (!bool.TryParse(command.Value, out var newValue))
                        return;
                    bool oldValue = (bool)prop.GetValue(watermark);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(watermark, newValue);
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.PropertyName);
                    }
                }
            }
            else if (prop.PropertyType.IsEnum)
            {
                if (command.Value != null)
                {
                    var newValue = Enum.Parse(prop.PropertyType, command.Value);
                    var oldValue = prop.GetValue(watermark);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(watermark, newValue);
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.PropertyName);
                    }
                }
            }
            else if (prop.PropertyType == typeof(float))
            {
                if (command.Value != null)
                {
                    if (!float.TryParse(command.Value, out var newValue))
                        return;
                    float oldValue = (float)prop.GetValue(watermark);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(watermark, newValue);
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.PropertyName);
                    }
                }
            }
            else if (prop.PropertyType == typeof(double))
            {
                if (command.Value != null)
                {
                    if (!double.TryParse(command.Value, out var newValue))
                        return;
                    double oldValue = (double)prop.GetValue(watermark);
                    if (oldValue != newValue)
                    {
                        prop.SetValue(watermark, newValue);
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.PropertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a shape's type with a new instance built by ParseShapeType; a name that does
        /// not resolve leaves the shape as it is.
        /// </summary>
        private void Page_SetShapeType(StiReportEditingCommands.Page.SetShapeType command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.NewType))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var comp = currPage.GetComponentByName(command.ComponentName);
            if (comp == null)
                return;

            var shape = comp as StiShape;
            if (shape == null)
                return;

            var shapeType = ParseShapeType(command.NewType);
            if (shapeType == null)
                return;

            shape.ShapeType = shapeType;
            stateItems.AddPropertyChange("ShapeType", shape);
        }

        /// <summary>
        /// Sets a property two levels down on an electronic-signature component: PropertyName picks
        /// a sub-object and SubPropertyName a property of it. Bool, enum, string and Color values
        /// are set only when they differ, and a Font value that parses is assigned without
        /// comparison.
        /// </summary>
        private void Page_ElectronicSignatureSubPropertySetValue(StiReportEditingCommands.Page.ElectronicSignatureSubPropertySetValue command)
        {
            if (string.IsNullOrEmpty(command.ComponentName))
                return;

            if (string.IsNullOrEmpty(command.PropertyName))
                return;

            if (string.IsNullOrEmpty(command.SubPropertyName))
                return;

            var currPage = designer.Report.GetCurrentPage();
            var compObj = currPage.GetComponentByName(command.ComponentName);
            if (compObj == null)
                return;

            var comp = compObj as StiElectronicSignature;
            if (comp == null)
                return;

            var prop = comp.GetType().GetProperty(command.PropertyName);
            if (prop == null)
                return;

            var propObj = prop.GetValue(comp);
            if (propObj == null)
                return;

            var subProp = propObj.GetType().GetProperty(command.SubPropertyName);
            if (subProp == null)
                return;

            if (subProp.PropertyType == typeof(bool))
            {
                if (command.NewValue != null)
                {
                    if (!bool.TryParse(command.NewValue, out var newValue))
                        return;
                    bool oldValue = (bool)subProp.GetValue(propObj);
                    if (oldValue != newValue)
                    {
                        subProp.SetValue(propObj, newValue);
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.SubPropertyName);
                    }
                }
                return;
            }
            else if (subProp.PropertyType.IsEnum)
            {
                if (command.NewValue != null)
                {
                    var newValue = Enum.Parse(subProp.PropertyType, command.NewValue);
                    var oldValue = subProp.GetValue(propObj);
                    if (oldValue != newValue)
                    {
                        subProp.SetValue(propObj, newValue);
                        designer.Refresh();
                        stateItems.AddPropertyChange(command.SubPropertyName);
                    }
                }
                return;
            }
            else if (subProp.PropertyType == typeof(string))
            {
                var newValue = command.NewValue ?? string.Empty;
                string oldValue = subProp.GetValue(propObj) as string;
                if (oldValue != newValue)
                {
                    subProp.SetValue(propObj, newValue);
                    designer.Refresh();
                    stateItems.AddPropertyChange(command.SubPropertyName);
                }
            }
            else if (subProp.PropertyType == typeof(Font))
            {
                if (command.NewValue == null)
                    return;

                var font = ParseFont(command.NewValue);
                if (font == null)
                    return;

                subProp.SetValue(propObj, font);
                designer.Refresh();
                stateItems.AddPropertyChange(command.SubPropertyName);
            }
            else if (subProp.PropertyType == typeof(Color))
            {
                if (string.IsNullOrEmpty(command.NewValue))
                    return;

                var newValue = ParseColor(command.NewValue);
                Color oldValue = (Color)subProp.GetValue(propObj);
                if (oldValue != newValue)
                {
                    subProp.SetValue(propObj, newValue);
                    stateItems.AddPropertyChange(command.SubPropertyName);
                }
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Stores the designer that every handler uses; commands dereference it directly.
        /// </summary>
        internal StiReportEditingAIWrapper(StiDesignerControl designer)
        {
            this.designer = designer;
        }
        #endregion
    }
}
