/*
 * Keeps at most one open editor window of each kind for the report designer and opens each one
 * modelessly. Every Run method follows the same path. If its static slot already holds a window,
 * that window is activated and nothing else happens. Otherwise a window is built with the given
 * owner, or with the designer's root window when none is given. A Closed handler is attached that
 * empties the slot and reactivates the root window, then the caller's optional handler is
 * attached, and the window is shown. CloseAllWindows closes what the slots hold, and ShowAsync
 * turns a Show call into an awaitable task.
 */
using Stimulsoft.Base.RecentFiles;
using ObtaFen.Chart;
using ObtaFen.Components;
using ObtaFen.CrossTab;
using ObtaFen.Dictionary;
using ObtaFen.Editors;
using ObtaFen.Styles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace ObtaFen
{
    public static class StiModalDialogLauncher
    {
        #region Fields
        /// <summary>
        /// Each slot is null while no window of its kind is open. A Run method fills it, and that
        /// window's own Closed handler sets it back to null, which lets the next Run call create a
        /// fresh window instead of activating the old one.
        /// </summary>
        private static StiChartWindow chartWindow = null;
        private static StiStyleDesignerWindow styleDesigner = null;
        private static StiCrossTabDesignerWindow crossTabDesigner = null;
        private static StiGaugeDesignerWindow gaugeDesigner = null;

        private static StiGaugeV2DesignerWindow gaugeV2Designer = null;
        private static StiBarCodeEditorWindow barcodeDesigner = null;
        private static StiCloudImageEditorWindow imageEditorWindow = null;
        private static StiSubReportPageSelectWindow subReportEditorWindow = null;
        private static StiConditionEditorWindow conditionEditorWindow = null;
        private static StiTextEditorWindow textEditorWindow = null;
        private static StiSystemTextEditorWindow systemTextEditorWindow = null;
        private static StiMapDesignerWindow mapEditorWindow = null;
        private static StiBusinessObjectEditWindow businessObjectEditWindow = null;
        private static StiDataStoreSourceEditWindow dataStoreSourceEditWindow = null;
        #endregion

        /// <summary>
        /// Shows the window modelessly and completes when it closes. Each call awaits its own
        /// completion (the cloud windows are V2 windows, the others V3: both are a Window).
        /// </summary>
        public static async Task ShowAsync(this Window window)
        {
            // The completion source is what the awaiting caller is suspended on; it is completed
            // from the Closed handler below.
            var completion = new TaskCompletionSource<string>();
            // Declared as null first so the lambda assigned next can refer to itself when it
            // unsubscribes.
            EventHandler closed = null;
            closed = (sender, e) =>
            {
                // The handler unsubscribes itself so each Closed raise completes the task once.
                window.Closed -= closed;
                // The string is only a signal: this method returns a plain Task, so the value
                // never reaches the caller.
                completion.SetResult("close");
            };
            window.Closed += closed;

            // Show returns at once rather than running a dialog loop, so the await below keeps the
            // caller suspended until Closed completes the task.
            window.Show();
            await completion.Task;
        }

        /// <summary>
        /// Calling Close raises each window's Closed event, whose handlers set the matching slot
        /// back to null. The null-conditional calls skip kinds that have no open window.
        /// </summary>
        internal static void CloseAllWindows()
        {
            chartWindow?.Close();
            styleDesigner?.Close();
            crossTabDesigner?.Close();
            gaugeDesigner?.Close();
            barcodeDesigner?.Close();
            imageEditorWindow?.Close();
            subReportEditorWindow?.Close();
            conditionEditorWindow?.Close();
            textEditorWindow?.Close();
            systemTextEditorWindow?.Close();
            mapEditorWindow?.Close();
            businessObjectEditWindow?.Close();
            dataStoreSourceEditWindow?.Close();
        }

        /// <summary>
        /// The chart window is always owned by the designer's root window, as this method takes no
        /// owner parameter.
        /// </summary>
        public static void RunChartWindow(
            StiDesignerControl designerControl,
            StiChart chart,
            EventHandler closedHandler = null)
        {
            // A second call while the window is open only brings it to the front. The chart passed
            // in is not shown and closedHandler is not attached, so that handler never runs for
            // this call.
            if (chartWindow != null)
            {
                chartWindow.Activate();
                return;
            }

            chartWindow = new StiChartWindow(
                designerControl,
                chart)
            {
                Owner = designerControl.Parameters.GetRootWindow()
            };

            // Emptying the slot and then activating the root window hands focus back to the
            // designer after the editor closes.
            chartWindow.Closed += (s, e) =>
            {
                chartWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            // This handler is attached after the internal one, and a multicast delegate runs its
            // handlers in subscription order. By the time closedHandler runs the slot is already
            // null, so that handler can open a new chart window.
            if (closedHandler != null)
            {
                chartWindow.Closed += closedHandler;
            }

            chartWindow.Show();
        }

        /// <summary>
        /// The same pattern as the chart window, except that the caller may choose the owner.
        /// </summary>
        public static void RunStyleDesignerWindow(
            StiDesignerControl designerControl,
            Window owner,
            EventHandler closedHandler = null) 
        {
            if (styleDesigner != null)
            {
                styleDesigner.Activate();
                return;
            }

            // A null owner falls back to the designer's root window. Either way, the root window
            // is the one reactivated on close.
            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            styleDesigner = new StiStyleDesignerWindow(designerControl)
            {
                Owner = ownerWindow
            };

            styleDesigner.Closed += (s, e) =>
            {
                styleDesigner = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                styleDesigner.Closed += closedHandler;
            }

            styleDesigner.Show();
        }

        /// <summary>
        /// The cross-tab passed in reaches the window only when no cross-tab designer is open;
        /// otherwise it is ignored.
        /// </summary>
        public static void RunCrossTabDesignerWindow(
            StiDesignerControl designerControl,
            StiCrossTab crossTab,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (crossTabDesigner != null)
            {
                crossTabDesigner.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            crossTabDesigner = new StiCrossTabDesignerWindow(designerControl, crossTab)
            {
                Owner = ownerWindow
            };

            crossTabDesigner.Closed += (s, e) =>
            {
                crossTabDesigner = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                crossTabDesigner.Closed += closedHandler;
            }

            crossTabDesigner.Show();
        }

        /// <summary>
        /// Unlike the other Run methods, this one takes no closed handler. Only the internal
        /// handler runs on close, emptying the slot and reactivating the root window.
        /// </summary>
        public static void RunGaugeDesignerWindow(
            StiDesignerControl designerControl,
            StiGauge gauge,
            Window owner)
        {
            if (gaugeDesigner != null)
            {
                gaugeDesigner.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            gaugeDesigner = new StiGaugeDesignerWindow(designerControl, gauge)
            {
                Owner = ownerWindow
            };

            gaugeDesigner.Closed += (s, e) =>
            {
                gaugeDesigner = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            gaugeDesigner.Show();
        }

        /// <summary>
        /// Uses its own slot, separate from the other gauge designer's, so one window of each gauge
        /// designer kind can be open at the same time.
        /// </summary>
        public static void RunGaugeV2DesignerWindow(
            StiDesignerControl designerControl,
            StiGauge gauge,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (gaugeV2Designer != null)
            {
                gaugeV2Designer.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            gaugeV2Designer = new StiGaugeV2DesignerWindow(designerControl, gauge)
            {
                Owner = ownerWindow
            };

            gaugeV2Designer.Closed += (s, e) =>
            {
                gaugeV2Designer = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                gaugeV2Designer.Closed += closedHandler;
            }

            gaugeV2Designer.Show();
        }

        /// <summary>
        /// The bar code is handed to the window constructor unchanged; while an editor is open,
        /// further calls only activate it.
        /// </summary>
        public static void RunBarCodeDesignerWindow(
            StiDesignerControl designerControl,
            StiBarCode barCode,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (barcodeDesigner != null)
            {
                barcodeDesigner.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            barcodeDesigner = new StiBarCodeEditorWindow(designerControl, barCode)
            {
                Owner = ownerWindow
            };

            barcodeDesigner.Closed += (s, e) =>
            {
                barcodeDesigner = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                barcodeDesigner.Closed += closedHandler;
            }

            barcodeDesigner.Show();
        }

        /// <summary>
        /// startTab is passed straight to the window constructor and is None when omitted.
        /// </summary>
        public static void RunImageEditorWindow(
            StiDesignerControl designerControl,
            StiImage image,
            Window owner,
            EventHandler closedHandler = null,
            StiCloudImageEditorWindow.StartTab startTab = StiCloudImageEditorWindow.StartTab.None)
        {
            if (imageEditorWindow != null)
            {
                imageEditorWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            // The chosen start tab is applied only when the window is created. Activating an
            // already open editor keeps whatever tab it shows.
            imageEditorWindow = new StiCloudImageEditorWindow(designerControl, image, startTab)
            {
                Owner = ownerWindow
            };

            imageEditorWindow.Closed += (s, e) =>
            {
                imageEditorWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                imageEditorWindow.Closed += closedHandler;
            }

            imageEditorWindow.Show();
        }

        /// <summary>
        /// The sub-report is given to the page select window; the slot keeps a second one from
        /// opening until the first closes.
        /// </summary>
        public static void RunSubReportEditorWindow(
            StiDesignerControl designerControl,
            StiSubReport subReport,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (subReportEditorWindow != null)
            {
                subReportEditorWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            subReportEditorWindow = new StiSubReportPageSelectWindow(designerControl, subReport)
            {
                Owner = ownerWindow
            };

            subReportEditorWindow.Closed += (s, e) =>
            {
                subReportEditorWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                subReportEditorWindow.Closed += closedHandler;
            }

            subReportEditorWindow.Show();
        }

        /// <summary>
        /// The group header band and start tab are passed to the window as they are. A call made
        /// while the window is open ignores both.
        /// </summary>
        public static void RunConditionEditorWindow(
            StiDesignerControl designerControl,
            StiGroupHeaderBand group,
            StiConditionEditorWindow.StartTab startTab,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (conditionEditorWindow != null)
            {
                conditionEditorWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            conditionEditorWindow = new StiConditionEditorWindow(designerControl, group, startTab)
            {
                Owner = ownerWindow
            };

            conditionEditorWindow.Closed += (s, e) =>
            {
                conditionEditorWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                conditionEditorWindow.Closed += closedHandler;
            }

            conditionEditorWindow.Show();
        }

        /// <summary>
        /// Returns the newly shown window, or null when a text editor is already open, so callers
        /// must check the result before using it.
        /// </summary>
        public static Window RunTextEditorWindow(
            StiDesignerControl designerControl,
            StiReport report,
            string text,
            StiCodeEditorMode editorMode,
            Window owner,
            EventHandler closedHandler,
            object tag = null,
            Visibility? showSwitchToBlocksButton = Visibility.Collapsed)
        {
            if (textEditorWindow != null)
            {
                textEditorWindow.Activate();
                return null;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            // Tag carries the caller's object on the window. Because a Window raises Closed with
            // itself as sender, closedHandler can read the object back from there.
            textEditorWindow = new StiTextEditorWindow(designerControl, report, text, editorMode, true)
            {
                Tag = tag,
                Owner = ownerWindow
            };
            // A null visibility falls back to Collapsed, the same as the default, so the
            // switch-to-blocks button appears only when the caller asks for it.
            textEditorWindow.buttonSwitchToBlocks.Visibility = showSwitchToBlocksButton ?? Visibility.Collapsed;

            textEditorWindow.Closed += (s, e) =>
            {
                textEditorWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                textEditorWindow.Closed += closedHandler;
            }

            textEditorWindow.Show();

            // The returned instance is the one held in the slot, and it stays there until the
            // window closes.
            return textEditorWindow;
        }

        /// <summary>
        /// The report and the system text component are passed to the window unchanged; the slot
        /// limits this editor to one instance.
        /// </summary>
        public static void RunSystemTextEditorWindow(
            StiDesignerControl designerControl,
            StiReport report,
            StiText systemText,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (systemTextEditorWindow != null)
            {
                systemTextEditorWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            systemTextEditorWindow = new StiSystemTextEditorWindow(designerControl, report, systemText)
            {
                Owner = ownerWindow
            };

            systemTextEditorWindow.Closed += (s, e) =>
            {
                systemTextEditorWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                systemTextEditorWindow.Closed += closedHandler;
            }

            systemTextEditorWindow.Show();
        }

        /// <summary>
        /// The map is handed to the designer window only when none is open; otherwise the open one
        /// is activated.
        /// </summary>
        public static void RunMapEditorWindow(
            StiDesignerControl designerControl,
            StiMap map,
            Window owner,
            EventHandler closedHandler = null)
        {
            if (mapEditorWindow != null)
            {
                mapEditorWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            mapEditorWindow = new StiMapDesignerWindow(designerControl, map)
            {
                Owner = ownerWindow
            };

            mapEditorWindow.Closed += (s, e) =>
            {
                mapEditorWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                mapEditorWindow.Closed += closedHandler;
            }

            mapEditorWindow.Show();
        }

        /// <summary>
        /// newForm and tag must be supplied here, but closedHandler may still be null and is then
        /// skipped.
        /// </summary>
        public static void RunBusinessObjectEditWindow(
            StiDesignerControl designerControl,
            StiBusinessObject businessObject,
            bool newForm,
            Window owner,
            EventHandler closedHandler,
            object tag)
        {
            if (businessObjectEditWindow != null)
            {
                businessObjectEditWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            // Tag is set alongside Owner, so the caller's object is on the window before any
            // Closed handler can see it.
            businessObjectEditWindow = new StiBusinessObjectEditWindow(designerControl, businessObject, newForm)
            {
                Tag = tag,
                Owner = ownerWindow
            };

            businessObjectEditWindow.Closed += (s, e) =>
            {
                businessObjectEditWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                businessObjectEditWindow.Closed += closedHandler;
            }

            businessObjectEditWindow.Show();
        }

        /// <summary>
        /// The dictionary, adapter, data source and newForm flag are passed to the window
        /// unchanged. Tag is stored on it for the closed handler to read.
        /// </summary>
        public static void RunDataStoreSourceEditWindow(
            StiDesignerControl designerControl,
            StiDictionary dictionary,
            StiDataAdapterService adapter,
            StiDataStoreSource dataSource,
            bool newForm,
            Window owner,
            EventHandler closedHandler,
            object tag)
        {
            if (dataStoreSourceEditWindow != null)
            {
                dataStoreSourceEditWindow.Activate();
                return;
            }

            var ownerWindow = owner == null ? designerControl.Parameters.GetRootWindow() : owner;

            dataStoreSourceEditWindow = new StiDataStoreSourceEditWindow(designerControl, dictionary, adapter, dataSource, newForm)
            {
                Tag = tag,
                Owner = ownerWindow
            };

            dataStoreSourceEditWindow.Closed += (s, e) =>
            {
                dataStoreSourceEditWindow = null;
                designerControl.Parameters.GetRootWindow().Activate();
            };

            if (closedHandler != null)
            {
                dataStoreSourceEditWindow.Closed += closedHandler;
            }

            dataStoreSourceEditWindow.Show();
        }
    }
}
