#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the report designer.
        /// </summary>
        public static class Designer
        {
            /// <summary>
            /// Gets or sets which expressions of dashboard elements the designer checks.
            /// </summary>
            [DefaultValue(StiDashboardExpressionCheckMode.Expressions)]
            [StiSerializable]
            public static StiDashboardExpressionCheckMode CheckDashboardExpressions { get; set; } = StiDashboardExpressionCheckMode.Expressions;

            /// <summary>
            /// Gets or sets a value which sorts the items of the dictionary by their aliases
            /// instead of their names.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool SortDictionaryByAliases { get; set; }
        }

        public static partial class Engine
        {
            /// <summary>
            /// The events that the report designer raises; the sender is the designer control.
            /// </summary>
            public static partial class GlobalEvents
            {
                public static event EventHandler LoadingDesigner;
                public static event EventHandler LoadedDesigner;
                public static event CancelEventHandler ClosingDesigner;
                public static event EventHandler ClosedDesigner;
                public static event StiSavingObjectEventHandler SavingReportInDesigner;
                public static event EventHandler SavedReportInDesigner;
                public static event StiLoadingObjectEventHandler LoadingReportInDesigner;
                public static event EventHandler LoadedReportInDesigner;
                public static event StiCreatingObjectEventHandler CreatingReportInDesigner;
                public static event EventHandler CreatedReportInDesigner;
                public static event EventHandler SavingPageInDesigner;
                public static event EventHandler LoadingPageInDesigner;
                public static event EventHandler PreviewingReportInDesigner;
                public static event EventHandler ReportChangedInDesigner;
                public static event EventHandler SavingConfigurationInDesigner;
                public static event EventHandler SavedConfigurationInDesigner;
                public static event EventHandler LoadingConfigurationInDesigner;
                public static event EventHandler LoadedConfigurationInDesigner;
                public static event EventHandler WizardStart;
                public static event EventHandler WizardFinish;
                public static event DragEventHandler DragDropToPageInDesigner;
                public static event DragEventHandler DragEnterToPageInDesigner;
                public static event EventHandler DragLeaveFromPageInDesigner;
                public static event DragEventHandler DragOverPageInDesigner;
                public static event QueryContinueDragEventHandler QueryContinueDragOverPageInDesigner;

                public static void InvokeLoadingDesigner(object sender, EventArgs e) => LoadingDesigner?.Invoke(sender, e);
                public static void InvokeLoadedDesigner(object sender, EventArgs e) => LoadedDesigner?.Invoke(sender, e);
                public static void InvokeClosingDesigner(object sender, CancelEventArgs e) => ClosingDesigner?.Invoke(sender, e);
                public static void InvokeClosedDesigner(object sender, EventArgs e) => ClosedDesigner?.Invoke(sender, e);

                /// <summary>
                /// Raises SavingReportInDesigner; returns true when a handler saved the report itself.
                /// </summary>
                public static bool InvokeSavingReportInDesigner(object sender, bool saveAs, StiSaveEventSource eventSource)
                {
                    var e = new StiSavingObjectEventArgs(saveAs, eventSource);
                    SavingReportInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokeSavedReportInDesigner(object sender) => SavedReportInDesigner?.Invoke(sender, EventArgs.Empty);

                /// <summary>
                /// Raises LoadingReportInDesigner; returns true when a handler loaded the report itself.
                /// </summary>
                public static bool InvokeLoadingReportInDesigner(object sender)
                {
                    var e = new StiLoadingObjectEventArgs();
                    LoadingReportInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokeLoadedReportInDesigner(object sender) => LoadedReportInDesigner?.Invoke(sender, EventArgs.Empty);

                /// <summary>
                /// Raises CreatingReportInDesigner; returns true when a handler created the report itself.
                /// </summary>
                public static bool InvokeCreatingReportInDesigner(object sender)
                {
                    var e = new StiCreatingObjectEventArgs();
                    CreatingReportInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokeCreatedReportInDesigner(object sender) => CreatedReportInDesigner?.Invoke(sender, EventArgs.Empty);
                public static void InvokeSavingPageInDesigner(object sender, EventArgs e) => SavingPageInDesigner?.Invoke(sender, e);
                public static void InvokeLoadingPageInDesigner(object sender, EventArgs e) => LoadingPageInDesigner?.Invoke(sender, e);
                public static void InvokePreviewingReportInDesigner(object sender) => PreviewingReportInDesigner?.Invoke(sender, EventArgs.Empty);
                public static void InvokeReportChangedInDesigner(object sender, EventArgs e) => ReportChangedInDesigner?.Invoke(sender, e);
                public static void InvokeSavingConfigurationInDesigner(object sender, EventArgs e) => SavingConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeSavedConfigurationInDesigner(object sender, EventArgs e) => SavedConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeLoadingConfigurationInDesigner(object sender, EventArgs e) => LoadingConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeLoadedConfigurationInDesigner(object sender, EventArgs e) => LoadedConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeWizardStart(object sender, EventArgs e) => WizardStart?.Invoke(sender, e);
                public static void InvokeWizardFinish(object sender, EventArgs e) => WizardFinish?.Invoke(sender, e);
                public static void InvokeDragDropToPageInDesigner(object sender, DragEventArgs e) => DragDropToPageInDesigner?.Invoke(sender, e);
                public static void InvokeDragEnterToPageInDesigner(object sender, DragEventArgs e) => DragEnterToPageInDesigner?.Invoke(sender, e);
                public static void InvokeDragLeaveFromPageInDesigner(object sender, EventArgs e) => DragLeaveFromPageInDesigner?.Invoke(sender, e);
                public static void InvokeDragOverPageInDesigner(object sender, DragEventArgs e) => DragOverPageInDesigner?.Invoke(sender, e);
                public static void InvokeQueryContinueDragOverPageInDesigner(object sender, QueryContinueDragEventArgs e) => QueryContinueDragOverPageInDesigner?.Invoke(sender, e);
            }
        }
    }
}
