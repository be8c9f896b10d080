/*
 * Builds the designer's property grid content for the current selection, showing either properties
 * or events grouped into numbered, collapsible categories. BuildPropertyGrid picks a single-object
 * or multi-object builder, which reads each object's category table through static caches keyed by
 * ComponentId. Components of the same kind therefore share one table. For a multi-selection, only
 * the entries present under the same category in every object are shown. Each category becomes an
 * expander whose rows are built only on its first ExpandedChanged, and expansion state is stored
 * so that it can be restored on later builds.
 */
#region Using

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Window = System.Windows.Window;
using TextBox = System.Windows.Controls.TextBox;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Drawing;
using System.Windows.Threading;

#endregion

namespace ObtaFen.PropertyGrid
{
    internal static partial class StiPropertyGridHelper
    {
        #region PropertyCollection Cache
        /// <summary>
        /// Table содержит все родителевские коллекции свойств
        /// </summary>
        internal static Dictionary<StiComponentId, StiPropertyCollection> TableProperties =
            new Dictionary<StiComponentId, StiPropertyCollection>();

        /// <summary>
        /// Удалить свойство у компонента из кэша
        /// </summary>
        /// <param name="id">Идентификатор компонента</param>
        internal static void RemovePropery(StiComponentId id)
        {
            // Only this method removes an entry, so a property table stays cached for its
            // ComponentId until it is called for that id.
            if (TableProperties.ContainsKey(id))
                TableProperties.Remove(id);
        }
        #endregion

        /// <summary>
        /// Построить PropertyGrid
        /// </summary>
        /// <param name="propertyGrid"></param>
        public static void BuildPropertyGrid(StiPropertyGrid propertyGrid)
        {
            // The first selected object decides which builder runs, and later objects are assumed
            // to be of a compatible kind.
            object[] objs = propertyGrid.SelectedObjects;
            // With no selection the method returns early and leaves the grid's current Content
            // unchanged.
            if (objs == null || objs.Length == 0) return;
            // IsBuildProperties switches the grid between the properties view and the events view.
            if (propertyGrid.IsBuildProperties)
            {
                var stiComponent = objs[0] as StiComponent;
                if (stiComponent != null)
                {
                    // One component uses its own cached table. Several components go to
                    // CreateProperties, which shows only the entries they all share.
                    if (objs.Length == 1)
                        CreateSimpleProperties(propertyGrid, stiComponent, objs, false);
                    else
                        CreateProperties(propertyGrid, objs);
                    return;
                }
                // Non-component grid objects always go through the single-object path, with
                // isOpenExpander set, even when several are selected.
                var obj = objs[0] as IStiPropertyGridObject;
                if (obj != null) CreateSimpleProperties(propertyGrid, obj, objs, true);
            }
            else
            {
                var comp = objs[0] as StiComponent;
                if (comp != null)
                {
                    if (objs.Length == 1)
                        CreateSimpleEvents(propertyGrid, comp, objs);
                    else
                        CreateEvents(propertyGrid, objs);
                    return;
                }
                // As with properties, non-component objects use the single-object event builder
                // for any number of selected objects.
                var obj = objs[0] as IStiPropertyGridObject;
                if (obj != null) CreateSimpleEvents(propertyGrid, obj, objs);
            }
        }

        #region Methods.Texts
        private static string GetTextCategories(StiPropertyCategories category)
        {
            // The lookup key is the enum member's name followed by "Category", looked up in the
            // PropertyCategory group.
            string key = category + "Category";
            string res = StiLocalization.Get("PropertyCategory", key, false);
            // When no localized text is returned, the raw enum name is used as the header text.
            if (res == null) res = category.ToString();
            return res;
        }
        #endregion

        #region Methods.Helper
        /// <summary>
        /// Returns the visibility level of the property on the PropertyGrid.
        /// </summary>
        private static StiLevel GetLevel()
        {
            // The designer option overrides the level when it is set. Otherwise the grid shows
            // properties at the Professional level.
            if (Stimulsoft.Report.StiOptions.Designer.PropertyGrid.PropertyLevel != null)
                return (StiLevel)Stimulsoft.Report.StiOptions.Designer.PropertyGrid.PropertyLevel;

            return StiLevel.Professional;
        }
        #endregion

        #region Methods.Additional
        internal static System.Windows.Controls.Image GetAdditionalImage(StiPropertyGrid propertyGrid,
            StiPropertyGridImage id)
        {
            // The image is not hit-testable, so clicks pass through it. With Stretch.None it is
            // drawn at its own size inside a fixed 19 by 18 box.
            var image = new System.Windows.Controls.Image
            {
                IsHitTestVisible = false,
                Margin = new Thickness(4, 0, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                Stretch = Stretch.None,
                Width = 19,
                Height = 18,
                Source = (ImageSource)propertyGrid.GetImage(id)
            };
            // Places the image in column 1 of the Grid that hosts it.
            image.SetValue(Grid.ColumnProperty, 1);
            return image;
        }
        #endregion

        #region Methods.Events

        private static void CreateSimpleEvents(StiPropertyGrid propertyGrid, IStiPropertyGridObject compId, object[] objs)
        {
            #region GetEvents
            // compId and objs[0] are used together: the cache key comes from compId, and the
            // events are read from objs[0] only on a cache miss.
            StiEventCollection table = GetTableEventsForObject(propertyGrid, compId.ComponentId, (IStiPropertyGridObject)objs[0]);
            #endregion
            // A null table is cached like any other result, so later builds for the same
            // ComponentId also return here.
            if (table == null) return;

            //build property grid
            #region Panel_Build
            var panel = new StackPanel();
            // Category headers are numbered from 1 in the order of the table's keys, for example
            // "1. " followed by the localized name.
            byte num = 1;
            foreach (StiPropertyCategories categ in table.Keys)
            {
                var expander = new PropertyGridExpander
                {
                    Margin = new Thickness(0, 2, 0, 2),
                    Header = num++ + ". " + GetTextCategories(categ),
                    Objs = objs,
                    PropertyGrid = propertyGrid,
                    BuildEvents = table[categ],
                    Tag = categ
                };
                // Rows are not built here. ExpanderEventExpandedChanged fills the expander on its
                // first expansion, from BuildEvents.
                expander.ExpandedChanged += ExpanderEventExpandedChanged;
                // Restores the expansion state that ExpanderEventExpandedChanged saved under
                // "PropGrid_Events" for this category name, defaulting to collapsed.
                expander.IsExpanded = StiSettings.GetBool("PropGrid_Events", categ.ToString(), false);

                panel.Children.Add(expander);
            }
            propertyGrid.Content = panel;
            #endregion
        }

        private static StiEventCollection GetTableEventsForObject(StiPropertyGrid propertyGrid, StiComponentId componentId, IStiPropertyGridObject obj)
        {
            // Events are cached per ComponentId, so every object sharing an id gets the event
            // table of whichever object was asked first.
            if (!TableEvents.ContainsKey(componentId))
            {
                StiEventCollection list = obj.GetEvents(propertyGrid);
                TableEvents.Add(componentId, list);
                return list;
            }
            else
            {
                return TableEvents[componentId];
            }
        }

        private static void CreateEvents(StiPropertyGrid propertyGrid, object[] objs)
        {
            #region GetEvents
            // Each selected object is cast to StiComponent, so this path expects only components
            // in the selection.
            StiEventCollection[] tableEvents = new StiEventCollection[objs.Length];
            int index = -1;
            while (++index < objs.Length)
            {
                var comp = (StiComponent)objs[index];
                tableEvents[index] = GetTableEventsForObject(propertyGrid, comp.ComponentId, comp);
            }
            #endregion

            #region Compare
            var newTable = new StiEventCollection();
            bool isError = false;
            // Every other selected object is compared with the first, so an event is kept when it
            // occurs under the same category of each of them.
            foreach (StiPropertyCategories categTable1 in tableEvents[0].Keys)
            {
                var lst = new List<StiPropertyEventId>();
                foreach (StiPropertyEventId objTable1 in tableEvents[0][categTable1])
                {
                    bool isEqual = true;
                    for (index = 1; isEqual && index < tableEvents.Length; index++)
                    {
                        // When another object lacks this category, the loop stops and the whole
                        // category is skipped, as if no event matched.
                        if (!tableEvents[index].ContainsKey(categTable1))
                        {
                            isError = true;
                            break;
                        }
                        #region Compare.InventCategory

                        StiPropertyEventId[] t = tableEvents[index][categTable1];
                        isEqual = false;
                        int v = -1;
                        while (++v < t.Length)
                        {
                            // Example: if A has events [e1, e2] in a category and B has only [e2]
                            // there, then e1 fails this match and only e2 is kept.
                            if (objTable1 == t[v])
                            {
                                isEqual = true;
                                break;
                            }
                        }
                        #endregion
                    }
                    if (isError) break;
                    if (isEqual)
                        lst.Add(objTable1);
                }
                // Resetting isError lets the next category be checked afresh. A category with no
                // common events is left out entirely.
                if (isError || lst.Count == 0)
                {
                    isError = false;
                    continue;
                }

                newTable.Add(categTable1, lst.ToArray());
            }
            #endregion

            #region Panel_Build
            var panel = new StackPanel();
            index = 1;
            // Unlike the single-object builder, no saved expansion state is restored here, so
            // every shared category starts collapsed.
            foreach (StiPropertyCategories categ in newTable.Keys)
            {
                var expander = new PropertyGridExpander
                {
                    Tag = categ,
                    Margin = new Thickness(0, 2, 0, 2),
                    Header = index++ + ". " + GetTextCategories(categ),
                    Objs = objs,
                    PropertyGrid = propertyGrid,
                    BuildEvents = newTable[categ],
                    BorderThickness = new Thickness(0, 1, 0, 1)
                };
                expander.ExpandedChanged += ExpanderEventExpandedChanged;

                panel.Children.Add(expander);
            }
            propertyGrid.Content = panel;
            #endregion
        }

        private static void ExpanderEventExpandedChanged(object sender, RoutedEventArgs e)
        {
            var exp = (PropertyGridExpander)sender;
            var categ = (StiPropertyCategories)exp.Tag;
            // The new expanded or collapsed state is saved on every toggle, before the check for
            // whether rows were already built.
            StiSettings.Set("PropGrid_Events", categ.ToString(), exp.IsExpanded);

            // Rows are built once, on the first expansion. Collapsing, or expanding again after
            // the build, only stores the state.
            if (!exp.IsExpanded || exp.IsBuild) return;

            exp.IsBuild = true;
            var panel = new StackPanel();

            // Each event id becomes one row, and the row receives the id's ToString() text as its
            // event name.
            foreach (StiPropertyGridEvent propElement in exp.BuildEvents.Select(propId => new StiPropertyGridEvent(exp.PropertyGrid, exp.Objs, propId.ToString())))
                panel.Children.Add(propElement);

            exp.Content = panel;

            // After the build the expander drops its grid and selection references. The IsBuild
            // flag then keeps this method from needing them again.
            exp.BuildProperties = null;
            exp.PropertyGrid = null;
            exp.Objs = null;
        }
        #endregion

        #region Methods.Properties
        private static void CreateSimpleProperties(StiPropertyGrid propertyGrid, IStiPropertyGridObject comp,
                                                   object[] objs, bool isOpenExpander)
        {
            #region GetProperties
            // Populates the shared cache on first use at the current level. Later calls reuse the
            // stored table even if the level option has changed since.
            if (!TableProperties.ContainsKey(comp.ComponentId))
                TableProperties.Add(comp.ComponentId, comp.GetProperties(propertyGrid, GetLevel()));
            var table = TableProperties[comp.ComponentId];
            #endregion
            if (table == null) return;

            #region Panel_Build
            var panel = new StackPanel();
            byte ind = 1;
            // The key list is copied before the loop, so the table is not enumerated directly
            // while expanders are built.
            foreach (StiPropertyCategories categ in table.Keys.ToList())
            {
                // ReadOnly properties are built at once into an unnumbered PropertyGridExpanderEx.
                // They do not consume a header number and are not loaded lazily.
                if (categ == StiPropertyCategories.ReadOnly)
                {
                    var expanderEx = new PropertyGridExpanderEx();
                    var pExpsPanelPropEx = new StackPanel();
                    foreach (var obj in table[categ])
                    {
                        var element = obj.GetProperty(propertyGrid, objs) as UIElement;
                        if (element != null) pExpsPanelPropEx.Children.Add(element);
                    }
                    expanderEx.Content = pExpsPanelPropEx;
                    panel.Children.Add(expanderEx);
                }
                else
                {
                    var expander = new PropertyGridExpander
                    {
                        Tag = categ,
                        Margin = new Thickness(0, 2, 0, 2),
                        Header = ind++ + ". " + GetTextCategories(categ),
                        Objs = objs,
                        PropertyGrid = propertyGrid,
                        BuildProperties = table[categ],
                        BorderThickness = new Thickness(0, 1, 0, 1)
                    };
                    // The handler is attached before IsExpanded is set below, so restoring an open
                    // category goes through the same lazy-build path.
                    expander.ExpandedChanged += ExpanderExpandedChanged;
                    panel.Children.Add(expander);

                    // Crossing this with isOpenExpander: for component selections a StiCrossTab
                    // never auto-expands, while other objects use the stored state.
                    bool compCat4 = comp.ComponentId == StiComponentId.StiCrossTab;
                    if (isOpenExpander)
                    {
                        // ind has already been incremented for this header, so it is 2 for the
                        // first numbered category and higher afterwards. The default passed to
                        // GetValue is therefore true only for the first one, and here ind < 3 and
                        // ind == 2 give the same result.
                        if (StiExpandedPropertyHelper.GetValue(categ, ind < 3))
                            expander.IsExpanded = true;
                    }
                    else if (!compCat4 && StiExpandedPropertyHelper.GetValue(categ, ind == 2))
                        expander.IsExpanded = true;
                }
            }

            propertyGrid.Content = panel;
            #endregion
        }

        private static void CreateProperties(StiPropertyGrid propertyGrid, object[] objs)
        {
            #region GetProperties
            var tableProperties = new StiPropertyCollection[objs.Length];
            int index = -1;

            while (++index < objs.Length)
            {
                // Every selected object is cast to IStiPropertyGridObject and its table cached by
                // ComponentId, so two objects of one kind share a single table.
                var comp = (IStiPropertyGridObject)objs[index];
                if (!TableProperties.ContainsKey(comp.ComponentId))
                    TableProperties.Add(comp.ComponentId, comp.GetProperties(propertyGrid, GetLevel()));

                tableProperties[index] = TableProperties[comp.ComponentId];
            }
            #endregion

            #region Compare
            var newTable = new StiPropertyCollection();
            bool isError = false;
            // Every other selected object is checked, so a property is kept when its ObjectId
            // occurs under the same category of each of them.
            foreach (StiPropertyCategories categ0 in tableProperties[0].Keys)
            {
                var lst = new List<StiPropertyObject>();
                foreach (StiPropertyObject prop0 in tableProperties[0][categ0])
                {
                    bool isEqual = true;
                    for (index = 1; isEqual && index < tableProperties.Length; index++)
                    {
                        // When another object lacks this category, the loop stops and the whole
                        // category is skipped.
                        if (!tableProperties[index].ContainsKey(categ0))
                        {
                            isError = true;
                            break;
                        }
                        #region Compare.InventCategory

                        StiPropertyObject[] t = tableProperties[index][categ0];
                        isEqual = false;
                        int v = -1;

                        while (++v < t.Length)
                        {
                            // Properties are matched by ObjectId, not by reference. The element
                            // kept is the first object's StiPropertyObject, which is later built
                            // against all selected objects.
                            if (prop0.ObjectId == t[v].ObjectId)
                            {
                                isEqual = true;
                                break;
                            }
                        }
                        #endregion
                    }
                    if (isError) break;
                    if (isEqual)
                        lst.Add(prop0);
                }
                // Clearing isError lets the next category be compared normally. An empty shared
                // list drops the category.
                if (isError || lst.Count == 0)
                {
                    isError = false;
                    continue;
                }

                newTable.Add(categ0, lst.ToArray());
            }
            #endregion

            #region Panel_Build
            var panel = new StackPanel();
            index = 1;
            foreach (StiPropertyCategories categ in newTable.Keys)
            {
                var expander = new PropertyGridExpander
                {
                    Tag = categ,
                    Margin = new Thickness(0, 2, 0, 2),
                    Header = index++ + ". " + GetTextCategories(categ),
                    Objs = objs,
                    PropertyGrid = propertyGrid,
                    BuildProperties = newTable[categ],
                    BorderThickness = new Thickness(0, 1, 0, 1)
                };
                expander.ExpandedChanged += ExpanderExpandedChanged;
                panel.Children.Add(expander);
                // For a multi-selection the default passed to GetValue is false, so a category
                // opens only when its stored state says so.
                if (StiExpandedPropertyHelper.GetValue(categ, false))
                    expander.IsExpanded = true;
            }
            propertyGrid.Content = panel;
            #endregion
        }

        private static void ExpanderExpandedChanged(object sender, RoutedEventArgs e)
        {
            var exp = (PropertyGridExpander)sender;
            // The Tag is null-checked before being cast to a category, and only then is the state
            // saved.
            if (exp.Tag != null) StiExpandedPropertyHelper.SetValue((StiPropertyCategories)exp.Tag, exp.IsExpanded);

            // There is no IsExpanded check, so the rows are built on the first ExpandedChanged
            // whether that change opened or closed the expander.
            if (exp.IsBuild) return;
            exp.IsBuild = true;

            var panel = new StackPanel();
            foreach (StiPropertyObject propObj in exp.BuildProperties)
            {
                // Each StiPropertyObject creates its own editor for the stored grid and selection.
                // Results that are not UIElements are skipped.
                var element = propObj.GetProperty(exp.PropertyGrid, exp.Objs) as UIElement;
                if (element != null) panel.Children.Add(element);
            }
            // After this the expander keeps only the built content. Its grid, selection and
            // property list are released just below.
            exp.Content = panel;

            exp.BuildProperties = null;
            exp.PropertyGrid = null;
            exp.Objs = null;
        }
        #endregion

        #region Methods.Localization
        internal static string GetLocalizeProperty(string propertyName)
        {
            // When localization is turned off the name comes back as is. Otherwise it is looked up
            // in PropertyMain, falling back to the name when no text is found.
            return IsLocalizePropertyGrid ? StiLocalization.Get("PropertyMain", propertyName, false) ?? propertyName : propertyName;
        }

        internal static string GetLocalizeEvent(string propertyName)
        {
            // Same as GetLocalizeProperty, but names are looked up in the PropertyEvents group.
            return IsLocalizePropertyGrid ? StiLocalization.Get("PropertyEvents", propertyName, false) ?? propertyName : propertyName;
        }
        #endregion

        #region Properties.Tables
        /// <summary>
        /// Table содержит таблицы событий объектов
        /// </summary>
        static Dictionary<StiComponentId, StiEventCollection> TableEvents =
            new Dictionary<StiComponentId, StiEventCollection>();

        /// <summary>
        /// A static switch shared by both localization helpers.
        /// </summary>
        internal static bool IsLocalizePropertyGrid = true;
        #endregion
    }

    /// <summary>
    /// Holds a value together with the name of the property it belongs to, both set through the
    /// constructor.
    /// </summary>
    public sealed class StiPropTooltipInfo
    {
        public object Value { get; set; }
        public string PropName { get; set; }

        public StiPropTooltipInfo(object value, string propName)
        {
            Value = value;
            PropName = propName;
        }
    }
}
