/*
 * Holds static dashboard settings: a list of prototype element instances, built once and sorted by
 * toolbox position, plus two data-related options. One lock object in the outer class guards
 * creation of that list.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;

namespace Stimulsoft.Dashboard.Options
{
    public sealed class StiDashboardOptions
    {
        #region Classes.Services
        public sealed class Services
        {
            #region Fields
            /// <summary>
            /// Stays null until Elements is first read, and is then reused for every later read.
            /// </summary>
            private static List<StiComponent> elements;
            #endregion

            #region Properties
            public static List<StiComponent> Elements
            {
                get 
                {
                    // The lock makes sure only one thread builds the list. It covers creation
                    // only, not later use of the returned list.
                    lock (lockObject)
                    {
                        // The ??= operator builds the list only while the field is null. OrderBy
                        // is a stable sort, so elements with equal ToolboxPosition keep the order
                        // written here. Every caller gets the same list instance, so changes one
                        // caller makes are seen by all later callers.
                        return elements ??= new List<StiComponent>(new StiComponent[]
                        {
                            new StiDashboard(),

                            new StiChartElement(),
                            new StiGaugeElement(),
                            new StiIndicatorElement(),

                            new StiPivotTableElement(),
                            new StiTableElement(),

                            new StiRegionMapElement(),
                            new StiOnlineMapElement(),

                            new StiProgressElement(),
                            new StiCardsElement(),

                            new StiImageElement(),
                            new DorlaRelContentElement(),
                            new StiShapeElement(),
                            new StiTextElement(),
                            new StiPanelElement(),

                            new StiDatePickerElement(),
                            new StiNumberBoxElement(),
                            new StiComboBoxElement(),
                            new StiListBoxElement(),
                            new StiTreeViewElement(),
                            new StiTreeViewBoxElement(),

                            new StiButtonElement()
                        }).OrderBy(f => f.ToolboxPosition).ToList();
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Classes.Data
        public sealed class Data
        {
            #region Properties
            /// <summary>
            /// A public mutable static field whose initial value is false.
            /// </summary>
            public static bool AllowNulls = false;
            #endregion

            #region Fields
            /// <summary>
            /// Starts as Invalidate, and any code can reassign it at runtime.
            /// </summary>
            public static StiDashboardProgressRefreshType ProgressRefreshType = StiDashboardProgressRefreshType.Invalidate;
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// The nested Services class reaches this private static field directly, which C# allows
        /// for nested types. It is initialized before Elements can first lock on it.
        /// </summary>
        private static object lockObject = new object();
        #endregion
    }
}
