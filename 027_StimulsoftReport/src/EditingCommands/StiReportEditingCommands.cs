using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.EditingCommands
{
    /// <summary>
    /// The commands that the AI assistant sends to edit the report open in the designer, grouped as the
    /// wrapper applies them: the report and its dictionary (ReportBase), and the components of the current
    /// page (Page). Each is read from the assistant's JSON by its CommandId; its properties carry the names
    /// and values the wrapper reads (values as text, which the wrapper converts to the property's type).
    /// </summary>
    public static class StiReportEditingCommands
    {
        /// <summary>
        /// The commands on the report, its pages and its dictionary.
        /// </summary>
        public abstract class ReportBase : StiReportEditingCommand
        {
            public override StiReportEditingCommandGroup? Group => StiReportEditingCommandGroup.ReportBase;

            public class SelectPage : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_SelectPage;

                public string PageName { get; set; }
            }

            public class DeletePage : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeletePage;

                public string PageName { get; set; }
            }

            public class NewPage : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewPage;

                public string PageName { get; set; }

                public string InsertAfter { get; set; }
            }

            public class NewDashboard : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewDashboard;

                public string DashboardName { get; set; }

                public string InsertAfter { get; set; }
            }

            public class SelectComponents : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_SelectComponent;

                public Design.DraleBex.StiSelectionMode SelectionMode { get; set; }

                public string[] ComponentNames { get; set; }
            }

            public class DeleteComponents : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeleteComponents;

                public string[] ComponentNames { get; set; }
            }

            public class SetValue : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_SetValue;

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class RunDictionaryEditor : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_RunDictionaryEditor;

                public string ElementName { get; set; }

                public StiDictionaryEditorType EditorType { get; set; }
            }

            public class RunReportOptionsEditor : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_RunReportOptionsEditor;
            }

            public class RunStyleDesigner : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_RunStyleDesigner;
            }

            public class NewVariable : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewVariable;

                public string VariableName { get; set; }

                public string VariableType { get; set; }
            }

            public class VariableSetValue : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_VariableSetValue;

                public string VariableName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class VariableSetType : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_VariableSetType;

                public string VariableName { get; set; }

                public string NewType { get; set; }
            }

            public class DeleteVariable : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeleteVariable;

                public string VariableName { get; set; }
            }

            public class NewResource : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewResource;

                public string ResourceName { get; set; }

                public StiResourceType ResourceType { get; set; }
            }

            public class ResourceSetValue : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_ResourceSetValue;

                public string ResourceName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class DeleteResource : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeleteResource;

                public string ResourceName { get; set; }
            }

            public class NewRelation : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewRelation;

                public string RelationName { get; set; }

                public string NameInSource { get; set; }

                public string ParentSourceName { get; set; }

                public string ChildSourceName { get; set; }

                public string[] ParentColumns { get; set; }

                public string[] ChildColumns { get; set; }
            }

            public class DeleteRelation : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeleteRelation;

                public string NameInSource { get; set; }
            }

            public class RelationSetValue : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_RelationSetValue;

                public string NameInSource { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class NewDataSourceParameter : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewDataSourceParameter;

                public string DataSourceName { get; set; }

                public string ParameterName { get; set; }

                public string Expression { get; set; }

                public int Type { get; set; }

                public int Size { get; set; }
            }

            public class DeleteDataSourceParameter : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeleteDataSourceParameter;

                public string DataSourceName { get; set; }

                public string ParameterName { get; set; }
            }

            public class DataSourceParameterSetValue : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DataSourceParameterSetValue;

                public string DataSourceName { get; set; }

                public string ParameterName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class GenerateDataExample : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_GenerateDataExample;

                public string DataSourceName { get; set; }

                public string CsvFileData { get; set; }
            }

            public class NewVariableCategory : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_NewVariableCategory;

                public string CategoryName { get; set; }
            }

            public class RenameVariableCategory : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_RenameVariableCategory;

                public string CategoryName { get; set; }

                public string NewName { get; set; }
            }

            public class DeleteVariableCategory : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_DeleteVariableCategory;

                public string CategoryName { get; set; }

                public bool DeleteIncludedVariables { get; set; }
            }

            public class MoveVariableToCategory : ReportBase
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.ReportBase_MoveVariableToCategory;

                public string VariableName { get; set; }

                public string CategoryName { get; set; }
            }
        }

        /// <summary>
        /// The commands on the components of the current page.
        /// </summary>
        public abstract class Page : StiReportEditingCommand
        {
            public override StiReportEditingCommandGroup? Group => StiReportEditingCommandGroup.Page;

            public class NewBand : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_NewBand;

                public string BandType { get; set; }

                public string BandName { get; set; }

                public double BandSize { get; set; }

                public string ParentContainerName { get; set; }
            }

            public class NewComponent : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_NewComponent;

                public string ComponentType { get; set; }

                public string ComponentName { get; set; }

                public string ComponentRect { get; set; }

                public string ParentContainerName { get; set; }
            }

            public class NewSubReport : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_NewSubReport;

                public string ComponentName { get; set; }

                public string ComponentRect { get; set; }

                public string ParentContainerName { get; set; }

                public bool AddNewPage { get; set; }
            }

            public class SetValue : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetValue;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class SetComponentClientRectangle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetComponentClientRectangle;

                public string ComponentName { get; set; }

                public string NewRect { get; set; }

                public string NewParentContainerName { get; set; }
            }

            public class SetBandSize : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetBandSize;

                public string ComponentName { get; set; }

                public double NewNewSize { get; set; }

                public string NewParentContainerName { get; set; }
            }

            public class SetFont : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetFont;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class SetBarCodeType : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetBarCodeType;

                public string ComponentName { get; set; }

                public string NewType { get; set; }
            }

            public class BarCodeTypeSetValue : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_BarCodeTypeSetValue;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class SetCloneContainer : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetCloneContainer;

                public string ComponentName { get; set; }

                public string SourcePageName { get; set; }

                public string SourceContainerName { get; set; }
            }

            public class SetBorder : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetBorder;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string NewValue { get; set; }
            }

            public class AddParameterToSubReport : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_AddParameterToSubReport;

                public string ComponentName { get; set; }

                public string ParameterName { get; set; }

                public string ParameterValue { get; set; }
            }

            public class DeleteParameterFromSubReport : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_DeleteParameterFromSubReport;

                public string ComponentName { get; set; }

                public string ParameterName { get; set; }
            }

            public class RunComponentEditor : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_RunComponentEditor;

                public string ComponentName { get; set; }
            }

            public class SetImageToStiImage : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetImageToStiImage;

                public string ComponentName { get; set; }

                public string NewValue { get; set; }
            }

            public class CrossTabAddColumn : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_AddColumn;

                public string ComponentName { get; set; }

                public string DataColumnName { get; set; }
            }

            public class CrossTabAddRow : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_AddRow;

                public string ComponentName { get; set; }

                public string DataColumnName { get; set; }
            }

            public class CrossTabAddSummary : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_AddSummary;

                public string ComponentName { get; set; }

                public string DataColumnName { get; set; }
            }

            public class CrossTabDeleteColumn : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_DeleteColumn;

                public string ComponentName { get; set; }

                public string ColumnName { get; set; }
            }

            public class CrossTabDeleteRow : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_DeleteRow;

                public string ComponentName { get; set; }

                public string RowName { get; set; }
            }

            public class CrossTabDeleteSummary : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_DeleteSummary;

                public string ComponentName { get; set; }

                public string SummaryName { get; set; }
            }

            public class CrossTabDeleteAllColumns : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_DeleteAllColumns;

                public string ComponentName { get; set; }
            }

            public class CrossTabDeleteAllRows : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_DeleteAllRows;

                public string ComponentName { get; set; }
            }

            public class CrossTabDeleteAllSummaries : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_DeleteAllSummaries;

                public string ComponentName { get; set; }
            }

            public class CrossTabSwapRowsColumns : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_CrossTab_SwapRowsColumns;

                public string ComponentName { get; set; }
            }

            public class SetChartStyle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetChartStyle;

                public string ComponentName { get; set; }

                public string StyleName { get; set; }

                public StiSlyleType SlyleType { get; set; }
            }

            public class SetTableStyle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetTableStyle;

                public string ComponentName { get; set; }

                public string StyleName { get; set; }

                public StiSlyleType SlyleType { get; set; }
            }

            public class SetGaugeStyle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetGaugeStyle;

                public string ComponentName { get; set; }

                public string StyleName { get; set; }

                public StiSlyleType SlyleType { get; set; }
            }

            public class SetMapStyle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetMapStyle;

                public string ComponentName { get; set; }

                public string StyleName { get; set; }

                public StiSlyleType SlyleType { get; set; }
            }

            public class SetComponentStyle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetComponentStyle;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string StyleName { get; set; }
            }

            public class ResetComponentStyle : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_ResetComponentStyle;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }
            }

            public class InteractionSetValue : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_Interaction_SetValue;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class InteractionSetSortingColumn : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_Interaction_SetSortingColumn;

                public string ComponentName { get; set; }

                public string Value { get; set; }
            }

            public class InteractionSetDrillDownParameter : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_Interaction_SetDrillDownParameter;

                public string ComponentName { get; set; }

                public string ParameterName { get; set; }

                public string NewName { get; set; }

                public string NewExpression { get; set; }
            }

            public class InteractionClearDrillDownParameter : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_Interaction_ClearDrillDownParameter;

                public string ComponentName { get; set; }

                public string ParameterName { get; set; }
            }

            public class RunInteractionEditor : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_Interaction_RunInteractionEditor;
            }

            public class RunConditionsEditor : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_Interaction_RunConditionsEditor;
            }

            public class RunPageSetupEditor : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_RunPageSetupEditor;
            }

            public class SetComponentSort : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetComponentSort;

                public string ComponentName { get; set; }

                public string[] Value { get; set; }
            }

            public class NewComponentFilter : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_NewComponentFilter;

                public string ComponentName { get; set; }

                public StiFilterItem Item { get; set; }

                public string Column { get; set; }

                public StiFilterCondition Condition { get; set; }

                public string Value1 { get; set; }

                public string Value2 { get; set; }

                public StiFilterDataType DataType { get; set; }

                public string Expression { get; set; }
            }

            public class DeleteComponentFilter : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_DeleteComponentFilter;

                public string ComponentName { get; set; }

                public int FilterNumber { get; set; }
            }

            public class WatermarkSetValue : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_WatermarkSetValue;

                public string PageName { get; set; }

                public string PropertyName { get; set; }

                public string Value { get; set; }
            }

            public class WatermarkSetFont : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_WatermarkSetFont;

                public string PageName { get; set; }

                public string Value { get; set; }
            }

            public class WatermarkSetImage : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_WatermarkSetImage;

                public string PageName { get; set; }

                public string Value { get; set; }
            }

            public class SetShapeType : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_SetShapeType;

                public string ComponentName { get; set; }

                public string NewType { get; set; }
            }

            public class ElectronicSignatureSubPropertySetValue : Page
            {
                public override StiReportEditingCommandType? CommandId => StiReportEditingCommandType.Page_ElectronicSignature_SubProperty_SetValue;

                public string ComponentName { get; set; }

                public string PropertyName { get; set; }

                public string SubPropertyName { get; set; }

                public string NewValue { get; set; }
            }
        }
    }
}
