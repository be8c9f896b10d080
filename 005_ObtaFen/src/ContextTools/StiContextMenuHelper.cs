/*
 * Builds and opens the designer's context menu for the current selection. It asks the designer for
 * the context services of the first selected component and splits them by AllowTopPanel into a
 * button strip and ordinary menu items, grouped by category. It then appends checkable items for
 * the boolean properties marked with StiShowInContextMenuAttribute that all selected components
 * share. Everything is disabled when any selected component lacks the AllowChange restriction
 * flag, unless the designer option ignores that flag. The designer is kept in a static field that
 * both click handlers read later.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Engine;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.ContextTools
{
    internal static class StiContextMenuHelper
    {
        #region Fields

        /// <summary>
        /// Name of the one property handled differently when its value is driven by an app
        /// expression.
        /// </summary>
        private const string EnabledPropertyName = "Enabled";

        /// <summary>
        /// Shared static state: set by each ShowContextMenu call and read by the click handlers.
        /// They therefore act on the designer that opened the most recent menu.
        /// </summary>
        private static StiDesignerControl designerControl;

        #endregion

        #region Methods

        public static void ShowContextMenu(StiDesignerControl designer)
        {
            designerControl = designer;
            StiComponentsCollection selectedComponents = designer.GetSelected();

            bool ignoreAllowChange = StiOptions.Designer.Restrictions.IgnoreAllowChange;
            bool enabled = true;

            foreach (StiComponent component in selectedComponents)
            {
                // Restrictions is a flag set, so the bitwise test checks the AllowChange bit. One
                // locked component in a selection of three disables the items for the whole
                // selection.
                if (!(((int)component.Restrictions & (int)StiRestrictionFlags.AllowChange) > 0 || ignoreAllowChange))
                {
                    enabled = false;
                    break;
                }
            }

            // Services come from the first selected component only. If it has none, the method
            // returns before the property items are built, so no menu opens at all.
            var services = designer.GetComponentsContextServices(selectedComponents[0]);
            if (services.Count == 0)
                return;

            // Services are bucketed by GroupCategory so that each category can be separated from
            // the next. Top-panel services and menu services are kept apart.
            var allCommands = new Dictionary<StiCTServiceID, List<StiCTService>>();
            var topCommands = new Dictionary<StiCTServiceID, List<StiCTService>>();

            var contextMenu = new OfficeContextMenu();

            foreach (var service in services)
            {
                if (service.AllowTopPanel)
                {
                    List<StiCTService> group;
                    if (topCommands.ContainsKey(service.GroupCategory))
                        group = topCommands[service.GroupCategory];
                    else
                    {
                        group = new List<StiCTService>();
                        topCommands.Add(service.GroupCategory, group);
                    }
                    group.Add(service);
                }
                else
                {
                    List<StiCTService> group;
                    if (allCommands.ContainsKey(service.GroupCategory))
                        group = allCommands[service.GroupCategory];
                    else
                    {
                        group = new List<StiCTService>();
                        allCommands.Add(service.GroupCategory, group);
                    }
                    group.Add(service);
                }
            }

            #region Top panel

            if (topCommands.Count > 0)
            {
                var wrapPanel = new WrapPanel();
                contextMenu.TopContent = wrapPanel;

                foreach (var key in topCommands.Keys)
                {
                    bool firstGroupCommand = true;
                    foreach (var service in topCommands[key])
                    {
                        var button = service.CreateTopMenuButton(designer);
                        if (button != null)
                        {
                            // The Tag carries the menu so that a button's click handler can reach
                            // it. The clear-content button uses it to close the menu.
                            button.Tag = contextMenu;
                            // A separator goes only before the first button of a category, and
                            // never before the very first button in the strip.
                            if (firstGroupCommand && wrapPanel.Children.Count > 0)
                                wrapPanel.Children.Add(new StiVerticalSeparator() { Margin = new Thickness(2) });

                            // This can only turn a button off. A button that its service created
                            // disabled stays disabled even when the selection is editable.
                            if (button.IsEnabled)
                                button.IsEnabled = enabled;

                            wrapPanel.Children.Add(button);
                            firstGroupCommand = false;
                        }
                    }
                }

                topCommands.Clear();
            }

            #endregion

            topCommands = null;

            foreach (var key in allCommands.Keys)
            {
                bool firstGroupCommand = true;
                foreach (var service in allCommands[key])
                {
                    var item = service.CreateMenuItem(designer);
                    if (item != null)
                    {
                        // Same grouping rule as the top panel, applied to ordinary menu items: one
                        // separator per new category, none at the top.
                        if (firstGroupCommand && contextMenu.Items.Count > 0)
                            contextMenu.Items.Add(new StiMenuItemSeparator());

                        if (item.IsEnabled)
                            item.IsEnabled = enabled;

                        contextMenu.Items.Add(item);
                        firstGroupCommand = false;
                    }
                }
            }

            allCommands.Clear();
            allCommands = null;

            #region Options

            Hashtable hashtable = new Hashtable();

            int index = 0;
            foreach (StiComponent component in selectedComponents)
            {
                // Reflection over the public instance properties of each component's runtime type
                // collects the candidates for toggle items.
                PropertyInfo[] info = component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);

                System.Collections.Hashtable hashtable1 = new System.Collections.Hashtable();

                foreach (PropertyInfo property in info)
                {
                    StiShowInContextMenuAttribute[] atts = property.GetCustomAttributes(typeof(StiShowInContextMenuAttribute), false) as StiShowInContextMenuAttribute[];
                    if (atts != null && atts.Length > 0)
                    {
                        StiEngineAttribute[] atts1 = property.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];

                        // A property with an engine-version attribute is kept only if that version
                        // matches the report's engine or is All. Untagged properties always
                        // qualify. The value is cast to bool, so marked properties must be
                        // boolean.
                        if (atts1 == null || atts1.Length == 0 || atts1[0].Version == designer.Report.EngineVersion || atts1[0].Version == StiEngineVersion.All)
                            hashtable1[property.Name] = (bool)property.GetValue(component);
                    }

                }

                // The first component seeds the set. Each later component keeps only the names
                // found in both, using the earlier value; the Hashtable indexer gives null for a
                // missing key. Example: A {X:true, Y:false} and B {X:false} leave {X:true}, so the
                // check mark follows the first component.
                if (index == 0)
                    hashtable = hashtable1;
                else
                {
                    var hashtable3 = new System.Collections.Hashtable();

                    foreach (string str in hashtable.Keys)
                    {
                        if (hashtable[str] != null && hashtable1[str] != null)
                        {
                            if (hashtable[str] != null)
                                hashtable3[str] = hashtable[str];

                            else if (hashtable1[str] != null)
                                hashtable3[str] = hashtable1[str];
                        }
                    }

                    hashtable = hashtable3;
                }

                index++;
            }

            object[] objForSort = new object[hashtable.Keys.Count];
            hashtable.Keys.CopyTo(objForSort, 0);
            // Property names are sorted so the option items appear alphabetically, whatever order
            // reflection returned them in.
            Array.Sort(objForSort);


            int count = 0;
            foreach (string property in objForSort)
            {
                // When several components are selected and all drive Enabled by an expression, the
                // Enabled item is left out, since one toggle cannot edit several expressions.
                bool isSingleEnabledExpressionItem = property == EnabledPropertyName && selectedComponents.Count > 1 && selectedComponents.Cast<StiComponent>().All(component => StiAppExpressionHelper.IsExpressionSpecified(component, EnabledPropertyName));
                // With exactly one selected component whose Enabled is an expression, the item
                // opens the expression editor instead of toggling.
                bool isEnabledExpressionItem = property == EnabledPropertyName && selectedComponents.Count == 1 && StiAppExpressionHelper.IsExpressionSpecified(selectedComponents[0], EnabledPropertyName);

                if (!isSingleEnabledExpressionItem)
                {
                    var item = new StiMenuItem()
                    {
                        IsEnabled = enabled,
                        Tag = property
                    };

                    // Falls back to the raw property name when no localized text exists.
                    string localizedResult = StiLocalization.Get("PropertyMain", property, false);
                    if (localizedResult == null)
                        localizedResult = property;

                    if (isEnabledExpressionItem)
                    {
                        string localizedExpressionResult = StiLocalization.Get("PropertyMain", "Expression", false);
                        if (localizedExpressionResult == null)
                            localizedExpressionResult = "Expression";

                        item.Header = localizedResult + " (" + localizedExpressionResult + ") ...";
                        item.IsChecked = false;
                        // The menu closes on click because a modal editor window opens next.
                        item.StaysOpenOnClick = false;

                        item.Click += ItemForSingleEnabledExpression_Click;
                    }
                    else
                    {
                        item.Header = localizedResult;
                        item.IsChecked = (bool)hashtable[property];
                        // The menu stays open so that several properties can be toggled in one
                        // visit.
                        item.StaysOpenOnClick = true;

                        item.Click += Item_Click;
                    }

                    // A single separator is placed before the first property item, and only if the
                    // menu already holds service items.
                    if (count == 0 && contextMenu.Items.Count > 0)
                        contextMenu.Items.Add(new StiMenuItemSeparator());

                    contextMenu.Items.Add(item);
                    count++;
                }
            }

            #endregion

            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            contextMenu.PlacementTarget = (UIElement)designer;
            // The menu opens on the designer; the handlers rely on the static designer field set
            // at the top.
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Toggles a boolean property value for all selected components.
        /// </summary>
        /// <param name="sender">The menu item that was clicked.</param>
        /// <param name="e">Routed event arguments.</param>
        private static void Item_Click(object sender, RoutedEventArgs e)
        {
            var item = (StiMenuItem)sender;

            var components = designerControl.GetSelected();
            var Item = sender as StiMenuItem;
            // The check state flips first, and that new value is what gets written to every
            // selected component.
            Item.IsChecked = !Item.IsChecked;

            // The undo snapshot is taken before any component changes and is labelled with the
            // item's header.
            designerControl.UndoRedoSave(item.Header as string, true);

            foreach (StiComponent component in components)
            {
                try
                {
                    var propertyName = (item.Tag as string);

                    // A component whose Enabled comes from an expression keeps it. Only components
                    // with a plain Enabled value are toggled.
                    if (propertyName == EnabledPropertyName && StiAppExpressionHelper.IsExpressionSpecified(component, EnabledPropertyName))
                        continue;
                    
                    PropertyInfo propInfo = component.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                    // An exception on one component is swallowed by the empty catch, so the
                    // remaining components are still processed.
                    propInfo.SetValue(component, Item.IsChecked, null);
                }
                catch { }
            }

            // Tells the designer the selected objects changed, so views that show their properties
            // can refresh.
            designerControl.InvokeSelectedObjectsChanged();
        }

        private static void ItemForSingleEnabledExpression_Click(object sender, RoutedEventArgs e)
        {
            var item = (StiMenuItem)sender;

            var components = designerControl.GetSelected();
            // The selection is checked again because it may have changed since the menu was built.
            if (components.Count != 1)
                return;
      
            var component = components[0];

            if (!StiAppExpressionHelper.IsExpressionSpecified(component, EnabledPropertyName))
                return;
            
            var exp = StiAppExpressionHelper.GetExpressionValue(component, EnabledPropertyName);

            // Opens a modal editor on the current expression. The string array supplies sample
            // expressions shown to the user.
            var window = new StiTextEditorWindow(designerControl, designerControl.Report, exp, StiCodeEditorMode.EditorAppExpression, true, new[] { "True", "false", "MyVariable", "MyData.MyColumn > 15", "MyVariable == 5" })
            {
                Owner = designerControl.Parameters.GetRootWindow()
            };

            window.ShowDialog();
            // Nothing changes on cancel or when the text is unchanged, so no empty undo step is
            // recorded.
            if (!window.ResDialogResult)
                return;

            var textValue = window.TextValue;
            if (exp == textValue)
                return;

            designerControl.UndoRedoSave(item.Header as string, true);

            StiAppExpressionHelper.SetExpression(component, EnabledPropertyName, textValue);
            // After the new expression is stored, the component's expressions are processed again
            // so the change takes effect.
            StiAppParser.ProcessExpressions(component, false);

            designerControl.InvokeSelectedObjectsChanged();
        }

        #endregion
    }
}
