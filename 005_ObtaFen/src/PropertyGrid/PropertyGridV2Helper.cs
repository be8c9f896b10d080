/*
 * Builds the contents of a WPF property grid shell from the objects selected in it, showing either
 * their editable properties or their event properties. GetProperties and GetEvents read each
 * distinct runtime type once by reflection, filter members by attributes, the configured level and
 * classic search text, and group them into named categories. When several objects are selected
 * they keep only the members every object shares. The categories are then localized and sorted.
 * ShowProperties and ShowEvents wrap each category in a numbered expander, and ExpandCategory
 * fills an expander with one editor control per member, chosen by a forced editor type or by the
 * member's value type, the first time its expanded state changes. Category names also serve as
 * keys for remembering which expanders were open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Annotations;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using ObtaFen.PropertyGrid.UI;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Text;
using Expander = Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Drawing.Color;

namespace ObtaFen.PropertyGrid
{
    #region PropertyGridV2Helper
    internal static partial class PropertyGridV2Helper
    {
        #region Methods
        /// <summary>
        /// Entry point for a rebuild: reads the shell's current selection and fills the shell with
        /// either the properties view or the events view, chosen by shell.IsBuildProperties.
        /// </summary>
        public static void BuildPropertyGrid(PropertyGridV2Shell shell)
        {
            var objs = shell.SelectedObjects;

            // With a null or empty selection nothing is done, so the shell keeps whatever content
            // it already shows. It is not cleared here.
            if (objs != null && objs.Length > 0)
            {
                if (shell.IsBuildProperties)
                {
                    ShowProperties(shell, objs);
                }
                else
                {
                    ShowEvents(shell, objs);
                }
            }
        }

        /// <summary>
        /// Returns the configured property level, or Professional when none is set. Professional is
        /// the highest level tested in CheckLevel, so every level attribute passes it.
        /// </summary>
        private static StiLevel GetLevel()
        {
            if (StiOptions.Designer.PropertyGrid.PropertyLevel != null)
                return (StiLevel)StiOptions.Designer.PropertyGrid.PropertyLevel;

            return StiLevel.Professional;
        }

        /// <summary>
        /// Places the image in column 1 of its parent Grid, left-aligned with a 4-unit left margin.
        /// It returns the same instance so the call can be used inline when adding it.
        /// </summary>
        public static System.Windows.Controls.Image PrepareAddImage(System.Windows.Controls.Image image)
        {
            image.Margin = new Thickness(4, 0, 0, 0);
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            image.SetValue(Grid.ColumnProperty, 1);

            return image;
        }

        /// <summary>
        /// Shared switch for both localization helpers. When false, they keep raw property names,
        /// although ApplyLocalizeName still adds spaces between camel-case words.
        /// </summary>
        internal static bool IsLocalizePropertyGrid = true;

        /// <summary>
        /// Extension that turns a property name into its display text. When localization is on, it
        /// looks in the "PropertyMain" group, then in "Export", and falls back to the raw name when
        /// nothing non-empty is found. It optionally wraps the result in parentheses.
        /// </summary>
        internal static string GetLocalizeProperty(this string propertyName, bool parenthesizePropertyName = false)
        {
            if (IsLocalizePropertyGrid)
            {
                string locName = StiLocalization.Get("PropertyMain", propertyName, false);
                // The Export group is tried only when PropertyMain returns null. An empty string
                // from PropertyMain skips it, and the raw name is then kept by the check below.
                if (locName == null) locName = StiLocalization.Get("Export", propertyName, false);

                // Colons and "..." are stripped, so a localized label such as "Name:" or "Edit..."
                // shows as "Name" or "Edit".
                if (!string.IsNullOrEmpty(locName))
                    propertyName = locName.Replace(":", "").Replace("...", "");
            }

            if (parenthesizePropertyName)
                return '(' + propertyName + ')';

            return propertyName;
        }

        /// <summary>
        /// Splits camel-case into words and lowercases short joining words. Example:
        /// "NumberOfCopies" gets a space before O and before C, giving "Number Of Copies", and then
        /// "Number of Copies". A space is added only where an uppercase letter follows a lowercase
        /// one, so "HTMLExport" and "Page2Height" stay unchanged. Null or whitespace input is
        /// returned as is.
        /// </summary>
        private static string UpdateDisplayName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return name;

            List<char> chars = new List<char>();
            for (int i = 0; i < name.Length; i++)
            {
                // add a space if the uppercase letter is proceeded by a lowercase letter
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                    chars.Add(' ');
                chars.Add(name[i]);
            }

            // Splitting with RemoveEmptyEntries and joining with single spaces collapses runs of
            // spaces, including ones already in a localized string. Only whole words equal to To,
            // Of, On, In or Per are lowercased, and this match is case-sensitive.
            return String.Join(" ", new string(chars.ToArray()).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(word => {
                return (word == "To" || word == "Of" || word == "On" || word == "In" || word == "Per") ? word.ToLowerInvariant() : word;
            }));
        }

        /// <summary>
        /// Sets the label for one property row. It resolves the display name, adds parentheses when
        /// the property asks for them, and in extended search mode highlights every
        /// case-insensitive match of the search text inside the name.
        /// </summary>
        internal static void ApplyLocalizeName(TextBlock label, StiPropertyDetails property, PropertyGridV2Shell shell)
        {
            // The spaced raw name is the fallback used when localization is off or no localized
            // text is found.
            string locPropertyName = UpdateDisplayName(property.Name);
            if (IsLocalizePropertyGrid)
            {
                string locName = null;

                // An explicit localization key attribute takes priority. The PropertyMain and then
                // Export lookups by property name run only if that lookup returns null.
                if (property.LocalizationKeyAttribute != null)
                    locName = StiLocalization.Get(property.LocalizationKeyAttribute.Category, property.LocalizationKeyAttribute.Key, false);

                if (locName == null)
                {
                    locName = StiLocalization.Get("PropertyMain", property.Name, false);
                    if (locName == null) locName = StiLocalization.Get("Export", property.Name, false);
                }

                // The localized text is cleaned of ":" and "..." and then spaced like the raw
                // name, so localized camel-case keys display the same way.
                if (!string.IsNullOrEmpty(locName))
                    locPropertyName = UpdateDisplayName(locName.Replace(":", "").Replace("...", ""));
            }

            // Parentheses are added after localization and spacing, so they surround the final
            // display text.
            if (property.ParenthesizePropertyName)
                locPropertyName = '(' + locPropertyName + ')';

            // Highlighting happens only in extended search mode with search text set. Classic mode
            // instead filters the rows out in GetProperties and GetEvents.
            if (shell.SearchMode == StiPropertyGridSearchMode.Extended && shell.SearchTextLower != null)
            {
                // Text is cleared first so the inlines added below replace the previous label
                // rather than add to it.
                label.Text = string.Empty;

                var locPropertyNameLower = locPropertyName.ToLowerInvariant();
                var selectedBrush = Brushes.Yellow;
                var selectedFontBrush = Brushes.Black;
                // Scans the lowercased name and takes matching spans from the original by the same
                // positions. Example: name "Text Brush", search "t": a match at 0 highlights "T"
                // and prevPos becomes 1. A match at 3 adds "ex" plain and highlights "t", and
                // prevPos becomes 4. No further match adds " Brush" and returns.
                int prevPos = 0;
                while (true)
                {
                    int pos = locPropertyNameLower.IndexOf(shell.SearchTextLower, prevPos);
                    if (pos == -1)
                    {
                        // No match remains, so the tail from prevPos is added unhighlighted and
                        // the method ends.
                        label.Inlines.AddRun(locPropertyName.Substring(prevPos));
                        return;
                    }
                    else
                    {
                        // Plain text between the previous match and this one is added only when
                        // that gap is non-empty, so adjacent matches produce no empty runs.
                        if (pos != prevPos)
                            label.Inlines.AddRun(locPropertyName.Substring(prevPos, pos - prevPos));

                        // The highlighted substring is cut from the original text, which keeps its
                        // casing, with yellow background and black text.
                        label.Inlines.AddRunHighlighted(locPropertyName.Substring(pos, shell.SearchTextLower.Length), selectedBrush, selectedFontBrush);
                        prevPos = pos + shell.SearchTextLower.Length;
                        // A match ending exactly at the end of the name returns here, so no empty
                        // trailing run is added.
                        if (prevPos == locPropertyName.Length)
                            return;
                    }
                }
            }
            else
            {
                // Outside extended search the whole resolved name is shown as plain text.
                label.Text = locPropertyName;
            }
        }

        /// <summary>
        /// Shows a modal error box owned by the designer's owner window with a fixed, non-localized
        /// message and an OK button.
        /// </summary>
        internal static void ShowError(PropertyGridV2Shell shell)
        {
            StiMessageBox.Show(
                shell.designerControl.Parameters.OwnerWindow,
                "Property value is not valid",
                "Properties Window",
                MessageBoxButton.OK,
                MessageBoxImage.Error,
                null);
        }

        /// <summary>
        /// Decides whether a property marked with a level attribute is visible at the configured
        /// level. It relies on the StiLevel values being ordered Basic &lt; Standard &lt;
        /// Professional. Example: at level Standard, Basic and Standard attributes pass and
        /// Professional is hidden.
        /// </summary>
        private static bool CheckLevel(StiPropertyLevelAttribute attribute, StiLevel level)
        {
            switch (attribute.Level)
            {
                case StiLevel.Basic:
                    return true;

                case StiLevel.Standard:
                    return (level >= StiLevel.Standard);

                case StiLevel.Professional:
                    return (level >= StiLevel.Professional);
            }

            // Any attribute level other than the three listed hides the property.
            return false;
        }

        /// <summary>
        /// Builds the properties view: one expander per category, stacked vertically. Editor rows
        /// are not created here; they are built when an expander's expanded state first changes.
        /// </summary>
        private static void ShowProperties(PropertyGridV2Shell shell, object[] objs)
        {
            // rootLevel true lets the classic search text filter the properties. A null result
            // means there was no usable selection, so the shell is cleared.
            var content = GetProperties(shell, objs, true);
            if (content == null)
            {
                shell.SetContent(null);
                return;
            }

            var stack = new StackPanel();

            // Numbers the headers from 1 in sorted category order, for example "1. Common".
            int counter = 1;
            foreach (var category in content)
            {
                // Each expander keeps its category, the selected objects and the shell, which
                // ExpandCategory needs later to create the editor controls.
                var expander = new Expander
                {
                    CategoryPropertiesDetails = category,
                    Padding = new Thickness(12, 2, 8, 6),
                    Margin = new Thickness(0, 2, 0, 2),
                    BorderThickness = StiWpfV3Helper.Thickness0001,
                    Header = $"{counter++}. {category.LocName}",
                    Objs = objs,
                    Shell = shell
                };
                // The handler is attached before IsExpanded is restored below, so an
                // ExpandedChanged raised by that assignment reaches the handler and builds the
                // content.
                expander.ExpandedChanged += Expander_ExpandedChanged;
                stack.Children.Add(expander);

                // Restores the remembered open state, keyed by the unlocalized category name.
                // Categories with no stored value default to collapsed.
                if (StiExpandedPropertyHelper.GetValue(category.Name, false))
                    expander.IsExpanded = true;
            }

            shell.SetContent(stack);
            return;
        }

        /// <summary>
        /// Returns the visible properties of the selection, grouped into categories with localized
        /// names and sorted by category index and then by each property's order. It returns null
        /// when the selection is empty or its first item is null. rootLevel controls whether
        /// classic search filters the result.
        /// </summary>
        internal static List<StiCategoryDetails> GetProperties(PropertyGridV2Shell shell, object[] objs, bool rootLevel = false)
        {
            var content = new List<StiCategoryDetails>();

            var objList = objs;

            // Only the first element is checked for null; every element is later used through
            // GetType.
            if (objList == null || objList.Length == 0 || objList[0] == null)
            {
                return null;
            }

            var level = GetLevel();
            // Reflection results are cached per runtime type for this call only, so five selected
            // objects of one type are scanned once.
            var cache = new Dictionary<Type, List<StiCategoryDetails>>();
            var reportType = typeof(StiReport);

            string searchText = null;
            // Classic search text filters only at the root level. Calls with rootLevel false
            // receive every property that otherwise qualifies.
            if (shell.SearchMode == StiPropertyGridSearchMode.Classic && rootLevel)
                searchText = shell.SearchTextLower;

            foreach (var obj in objList)
            {
                var objType = obj.GetType();

                if (!cache.ContainsKey(objType))
                {
                    //kv dict for property categories
                    var categories = new Dictionary<string, StiCategoryDetails>();

                    // GetProperties() with no arguments returns public properties, including
                    // static ones, which are dropped just below.
                    var properties = objType.GetProperties();

                    foreach (var property in properties)
                    {
                        // Skips properties with a static getter. A property with no getter has a
                        // null GetMethod and is not skipped here.
                        if (property.GetMethod is { IsStatic: true })
                            continue;

                        var customAttributes = property.GetCustomAttributes();
                        StiWpfEditorType? forceEditorType = null;

                        // A forced editor type from the WPF editor attribute both picks the editor
                        // control in ExpandCategory and lets the property through even if it is
                        // read-only or write-only.
                        var editorAttribute = customAttributes.FirstOrDefault(x => x is StiWpfEditorAttribute) as StiWpfEditorAttribute;
                        if (editorAttribute != null)
                        {
                            forceEditorType = editorAttribute.EditorType;
                        }

                        // Without a forced editor, a property must have both a getter and a setter
                        // to be listed.
                        if ((property.CanWrite && property.CanRead) || forceEditorType != null)
                        {
                            // BrowsableAttribute is ignored for StiReport itself, so report
                            // properties hidden from standard designers can still appear here.
                            // StiBrowsableAttribute below applies to every type.
                            if (objType != reportType)
                            {
                                var browsable = customAttributes.FirstOrDefault(x => x is System.ComponentModel.BrowsableAttribute) as System.ComponentModel.BrowsableAttribute;
                                if (browsable != null && !browsable.Browsable)
                                    continue;
                            }

                            var browsable2 = customAttributes.FirstOrDefault(x => x is StiBrowsableAttribute) as StiBrowsableAttribute;
                            if (browsable2 != null && !browsable2.Browsable)
                                continue;

                            // Obsolete properties are never listed, whatever their other
                            // attributes.
                            var obsolete = customAttributes.FirstOrDefault(x => x is ObsoleteAttribute) as ObsoleteAttribute;
                            if (obsolete == null)
                            {
                                var propertyLevel = customAttributes.FirstOrDefault(x => x is StiPropertyLevelAttribute) as StiPropertyLevelAttribute;
                                // Properties without a level attribute are always shown. Others
                                // must pass CheckLevel at the configured level.
                                if (propertyLevel == null || CheckLevel(propertyLevel, level))
                                {
                                    // A property is kept when either its localized name or its raw
                                    // name contains the search text, both compared in lowercase
                                    // invariant form.
                                    if (searchText != null)
                                    {
                                        var locPropertyName = GetLocalizeProperty(property.Name);
                                        if (!locPropertyName.ToLowerInvariant().Contains(searchText) && !property.Name.ToLowerInvariant().Contains(searchText))
                                            continue;
                                    }

                                    // The order position defaults to 0. The later OrderBy is
                                    // stable, so properties with equal order keep the order in
                                    // which they were added.
                                    int order = 0;
                                    var orderAttribute = customAttributes.FirstOrDefault(x => x is StiOrderAttribute) as StiOrderAttribute;
                                    if (orderAttribute != null)
                                    {
                                        order = orderAttribute.Position;
                                    }

                                    // Only the presence of the attribute matters. It later selects
                                    // the expression-capable enum, bool and color controls and is
                                    // passed to the font and brush controls.
                                    var expressionAllowed = false;
                                    var expressionAllowedAttribute = customAttributes.FirstOrDefault(x => x is StiExpressionAllowedAttribute) as StiExpressionAllowedAttribute;
                                    if (expressionAllowedAttribute != null)
                                    {
                                        expressionAllowed = true;
                                    }

                                    var parenthesizePropertyName = false;
                                    var parenthesizePropertyNameAttribute = customAttributes.FirstOrDefault(x => x is ParenthesizePropertyNameAttribute) as ParenthesizePropertyNameAttribute;
                                    if (parenthesizePropertyNameAttribute != null)
                                    {
                                        parenthesizePropertyName = parenthesizePropertyNameAttribute.NeedParenthesis;
                                    }

                                    var propertyDetailsAttribute = customAttributes.FirstOrDefault(x => x is StiPropertyDetailsAttribute) as StiPropertyDetailsAttribute;

                                    var localizationKeyAttribute = customAttributes.FirstOrDefault(x => x is StiLocalizationKeyAttribute) as StiLocalizationKeyAttribute;

                                    // Only List or Class serialization visibility marks the
                                    // property as a serializable class. ExpandCategory then gives
                                    // it the serializable-class editor unless an earlier type
                                    // check matches first.
                                    var isSerializableClass = false;
                                    var serializableAttribute = customAttributes.FirstOrDefault(x => x is StiSerializableAttribute) as StiSerializableAttribute;
                                    if (serializableAttribute != null)
                                    {
                                        isSerializableClass = serializableAttribute.Visibility == StiSerializationVisibility.List || serializableAttribute.Visibility == StiSerializationVisibility.Class;
                                    }

                                    var categoryName = (string)null;
                                    var categoryNameAttribute = customAttributes.FirstOrDefault(x => x is StiCategoryAttribute) as StiCategoryAttribute;
                                    if (categoryNameAttribute != null)
                                    {
                                        categoryName = categoryNameAttribute.Category;
                                    }

                                    // A missing attribute or an empty category string both place
                                    // the property in "Common".
                                    if (string.IsNullOrEmpty(categoryName))
                                    {
                                        categoryName = "Common";
                                    }

                                    // A property named Item is left out for StiReport. The check
                                    // runs after all attribute reads, so it only prevents the add.
                                    if (property.Name == "Item" && obj.GetType() == typeof(StiReport))
                                        continue;

                                    StiCategoryDetails category;
                                    // Categories are created the first time a property names them,
                                    // so no category is ever created empty.
                                    if (!categories.TryGetValue(categoryName, out category))
                                    {
                                        category = new StiCategoryDetails(categoryName);
                                        categories.Add(categoryName, category);
                                    }

                                    // Stores everything resolved above. The property details
                                    // instance from the first object's type is the one later
                                    // shared by all selected objects.
                                    category.Properties.Add(new StiPropertyDetails(property, order, expressionAllowed, parenthesizePropertyName, localizationKeyAttribute, propertyDetailsAttribute, forceEditorType, isSerializableClass));
                                }
                            }
                        }
                    }

                    // Cached even when no property qualified, so the multi-select lookups below
                    // find an entry for every type.
                    cache.Add(objType, categories.Values.ToList());
                }
            }

            content = new List<StiCategoryDetails>();
            // With one object the cache holds exactly one type, and the loop simply takes its
            // category list.
            if (objList.Length == 1)
            {
                foreach (var categories in cache)
                {
                    content = categories.Value;
                }
            }
            else
            {
                // For several objects, the first object's type drives the result. A property
                // survives only if every object of a different type has a property of the same
                // name and type in a category of the same name.
                var mainObj = objList[0];
                var mainType = mainObj.GetType();
                var mainCategories = cache[mainType];
                foreach (var category in mainCategories)
                {
                    StiCategoryDetails addCategory = null;

                    bool add = true;
                    // Example: the first object has Common.Width of type double. The second, of
                    // another type, has Width of type double under Position. That category name
                    // has no match, so Width is dropped. Objects of the same type as the first are
                    // always accepted.
                    foreach (var property in category.Properties)
                    {
                        add = true;
                        for (int index = 1; index < objList.Length; index++)
                        {
                            var obj = objList[index];
                            var objType = obj.GetType();

                            if (mainType != objType)
                            {
                                var objCategories = cache[objType];
                                var objCategory = objCategories.FirstOrDefault(x => x.Name == category.Name);
                                if (objCategory == null)
                                {
                                    add = false;
                                    break;
                                }

                                var objProperty = objCategory.Properties.FirstOrDefault(x => x.Name == property.Name);
                                if (objProperty == null || objProperty.Type != property.Type)
                                {
                                    add = false;
                                    break;
                                }
                            }
                        }

                        if (add)
                        {
                            // Result categories are created lazily, so a category whose properties
                            // are all dropped does not appear.
                            if (addCategory == null)
                            {
                                addCategory = new StiCategoryDetails(category.Name);
                                content.Add(addCategory);
                            }
                            addCategory.Properties.Add(property);
                        }
                    }
                }
            }

            // Category names are localized with the key name plus "Category", so "Common" is
            // looked up as "CommonCategory" in the PropertyCategory group, falling back to the raw
            // name.
            foreach (var category in content)
            {
                var locCategoryName = StiLocalization.Get("PropertyCategory", category.Name + "Category", false);
                if (locCategoryName == null) locCategoryName = category.Name;

                // The display order comes from a fixed index per unlocalized category name, so the
                // sort does not depend on the UI language.
                category.CategoryOrder = StiCategoryIndexHelper.GetCategoryIndex(category.Name);
                category.LocName = locCategoryName;
                category.Properties = category.Properties.OrderBy(x => x.Order).ToList();
            }

            // The stable sort keeps categories with equal indices in the order they were gathered.
            content = content.OrderBy(x => x.CategoryOrder).ToList();
            return content;
        }

        /// <summary>
        /// Builds the events view the same way ShowProperties builds the properties view, sharing
        /// the expander setup, the numbering, the expanded-state restore and the lazy build.
        /// </summary>
        private static void ShowEvents(PropertyGridV2Shell shell, object[] objs)
        {
            var content = GetEvents(shell, objs);
            if (content == null)
            {
                shell.SetContent(null);
                return;
            }

            var stack = new StackPanel();

            int counter = 1;
            foreach (var category in content)
            {
                var expander = new Expander
                {
                    CategoryPropertiesDetails = category,
                    Padding = new Thickness(12, 2, 8, 6),
                    Margin = new Thickness(0, 2, 0, 2),
                    BorderThickness = StiWpfV3Helper.Thickness0001,
                    Header = $"{counter++}. {category.LocName}",
                    Objs = objs,
                    Shell = shell
                };
                expander.ExpandedChanged += Expander_ExpandedChanged;
                stack.Children.Add(expander);

                if (StiExpandedPropertyHelper.GetValue(category.Name, false))
                    expander.IsExpanded = true;
            }

            shell.SetContent(stack);
            return;
        }

        /// <summary>
        /// Returns the event properties of the selection, grouped, intersected across objects,
        /// localized and sorted like GetProperties. It differs in which members qualify and fills
        /// no expression, parenthesis, localization-key, editor or serialization details.
        /// </summary>
        internal static List<StiCategoryDetails> GetEvents(PropertyGridV2Shell shell, object[] objs)
        {
            var content = new List<StiCategoryDetails>();

            var objList = objs;

            if (objList == null || objList.Length == 0 || objList[0] == null)
            {
                return null;
            }

            var level = GetLevel();
            var cache = new Dictionary<Type, List<StiCategoryDetails>>();

            string searchText = null;
            // Unlike GetProperties, the classic search text always filters here, because there is
            // no rootLevel parameter.
            if (shell.SearchMode == StiPropertyGridSearchMode.Classic)
                searchText = shell.SearchTextLower;

            foreach (var obj in objList)
            {
                var objType = obj.GetType();

                if (!cache.ContainsKey(objType))
                {
                    // For StiReport the StiBrowsable check is skipped, so all its readable and
                    // writable event properties are candidates.
                    var isReport = objType == typeof(StiReport);

                    //kv dict for property categories
                    var categories = new Dictionary<string, StiCategoryDetails>();

                    // Only properties whose type is StiEvent or derives from it are considered.
                    // This filter is what makes ExpandCategory pick the event control for them.
                    var properties = objType.GetProperties().Where(x => typeof(StiEvent).IsAssignableFrom(x.PropertyType));

                    foreach (var property in properties)
                    {
                        // Event properties need both a getter and a setter. There is no
                        // forced-editor exception here, and BrowsableAttribute is not checked.
                        if (property.CanWrite && property.CanRead)
                        {
                            var customAttributes = property.GetCustomAttributes();

                            if (!isReport)
                            {
                                var browsable = customAttributes.FirstOrDefault(x => x is StiBrowsableAttribute) as StiBrowsableAttribute;
                                if (browsable != null && !browsable.Browsable)
                                    continue;
                            }

                            var obsolete = customAttributes.FirstOrDefault(x => x is ObsoleteAttribute) as ObsoleteAttribute;
                            if (obsolete == null)
                            {
                                var propertyLevel = customAttributes.FirstOrDefault(x => x is StiPropertyLevelAttribute) as StiPropertyLevelAttribute;
                                if (propertyLevel == null || CheckLevel(propertyLevel, level))
                                {
                                    if (searchText != null)
                                    {
                                        var locPropertyName = GetLocalizeProperty(property.Name);
                                        if (!locPropertyName.ToLowerInvariant().Contains(searchText) && !property.Name.ToLowerInvariant().Contains(searchText))
                                            continue;
                                    }

                                    int order = 0;
                                    var orderAttribute = customAttributes.FirstOrDefault(x => x is StiOrderAttribute) as StiOrderAttribute;
                                    if (orderAttribute != null)
                                    {
                                        order = orderAttribute.Position;
                                    }

                                    var categoryName = (string)null;
                                    var categoryNameAttribute = customAttributes.FirstOrDefault(x => x is StiCategoryAttribute) as StiCategoryAttribute;
                                    if (categoryNameAttribute != null)
                                    {
                                        categoryName = categoryNameAttribute.Category;
                                    }

                                    if (string.IsNullOrEmpty(categoryName))
                                    {
                                        categoryName = "Common";
                                    }

                                    StiCategoryDetails category;
                                    if (!categories.TryGetValue(categoryName, out category))
                                    {
                                        category = new StiCategoryDetails(categoryName);
                                        categories.Add(categoryName, category);
                                    }

                                    // All optional details are off, so ExpandCategory handles
                                    // these entries only through its StiEvent type check.
                                    category.Properties.Add(new StiPropertyDetails(property, order, false, false, null, null, null, false));
                                }
                            }
                        }
                    }

                    cache.Add(objType, categories.Values.ToList());
                }
            }

            content = new List<StiCategoryDetails>();
            // Single-object and multi-object handling match GetProperties: take the lone cached
            // list, or keep only events shared by name, type and category with every object of a
            // different type.
            if (objList.Length == 1)
            {
                foreach (var categories in cache)
                {
                    content = categories.Value;
                }
            }
            else
            {
                var mainObj = objList[0];
                var mainType = mainObj.GetType();
                var mainCategories = cache[mainType];
                foreach (var category in mainCategories)
                {
                    StiCategoryDetails addCategory = null;

                    bool add = true;
                    foreach (var property in category.Properties)
                    {
                        add = true;
                        for (int index = 1; index < objList.Length; index++)
                        {
                            var obj = objList[index];
                            var objType = obj.GetType();

                            if (mainType != objType)
                            {
                                var objCategories = cache[objType];
                                var objCategory = objCategories.FirstOrDefault(x => x.Name == category.Name);
                                if (objCategory == null)
                                {
                                    add = false;
                                    break;
                                }

                                var objProperty = objCategory.Properties.FirstOrDefault(x => x.Name == property.Name);
                                if (objProperty == null || objProperty.Type != property.Type)
                                {
                                    add = false;
                                    break;
                                }
                            }
                        }

                        if (add)
                        {
                            if (addCategory == null)
                            {
                                addCategory = new StiCategoryDetails(category.Name);
                                content.Add(addCategory);
                            }
                            addCategory.Properties.Add(property);
                        }
                    }
                }
            }

            // Localization and sorting of categories and their events follow the same keys and
            // rules as in GetProperties.
            foreach (var category in content)
            {
                var locCategoryName = StiLocalization.Get("PropertyCategory", category.Name + "Category", false);
                if (locCategoryName == null) locCategoryName = category.Name;

                category.CategoryOrder = StiCategoryIndexHelper.GetCategoryIndex(category.Name);
                category.LocName = locCategoryName;
                category.Properties = category.Properties.OrderBy(x => x.Order).ToList();
            }

            content = content.OrderBy(x => x.CategoryOrder).ToList();
            return content;
        }

        /// <summary>
        /// Runs on every expanded-state change, but only the first change per expander does
        /// anything. It records that state under the category name and builds the editor rows.
        /// Later toggles return early, so they neither rebuild nor update the stored state.
        /// </summary>
        private static void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (Expander)sender;
            var category = (StiCategoryDetails)expander.CategoryPropertiesDetails;
            if (expander.IsBuild)
                return;

            // The flag is set before the build, so any ExpandedChanged raised while the content is
            // created also returns early.
            expander.IsBuild = true;

            StiExpandedPropertyHelper.SetValue(category.Name, expander.IsExpanded);
            ExpandCategory(expander, category);
        }

        /// <summary>
        /// Creates one editor row per property of the category and sets the resulting stack as the
        /// expander content. A forced editor type wins. Otherwise the property's value type chooses
        /// the control, and the first matching branch is used.
        /// </summary>
        internal static void ExpandCategory(Expander expander, StiCategoryDetails category)
        {
            var stack = new StackPanel();

            foreach (var item in category.Properties)
            {
                // Properties with a forced editor type are handled entirely inside the switch. The
                // continue after it skips the type-based selection even for cases that add
                // nothing.
                if (item.EditorType != null)
                {
                    switch (item.EditorType.Value)
                    {
                        // These collection editor types add no row, so such properties are not
                        // shown in this grid.
                        case StiWpfEditorType.Collection:
                            break;

                        case StiWpfEditorType.RegRowCollection:
                            break;

                        case StiWpfEditorType.RelationsCollection:
                            break;

                        case StiWpfEditorType.TotalsCollection:
                            break;

                        case StiWpfEditorType.AddUpDownItemCollection:
                            break;

                        case StiWpfEditorType.AddRemoveUpDownItemCollection:
                            break;

                        case StiWpfEditorType.AddRemoveRowCollection:
                            break;

                        case StiWpfEditorType.StyleEditor:
                            // The style editor is the only case that spells out its state flags:
                            // no previews, evaluation supported, expression not supported. Later
                            // cases pass the same false, false, true values positionally.
                            var styleState = new StiPropertyState(expander.Shell, isContainPreviews: false, notSupportEvaluation: false, notSupportExpression: true);
                            stack.Children.Add(new StiStyleEditorPropertyControl(styleState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.PaperSizeEditor:
                            var paperSizeState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiPaperSizeEditorPropertyControl(paperSizeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.PageOrientationEditor:
                            var pageOrientationState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiPageOrientationEditorPropertyControl(pageOrientationState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.WatermarkEditor:
                            var watermarkState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiWatermarkEditorPropertyControl(watermarkState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.BorderSidesEditor:
                            var borderSidesState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiBorderSidesEditorPropertyControl(borderSidesState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ConditionsCollectionEditor:
                            var conditionsCollectionState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiConditionsCollectionEditorPropertyControl(conditionsCollectionState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.InteractionEditor:
                            var interactionState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiInteractionEditorPropertyControl(interactionState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ReportIconEditor:
                            var reportIconState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiReportIconEditorPropertyControl(reportIconState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.BarCodeTypeServiceEditor:
                            var barcodeTypeState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiBarCodeTypeServiceEditorPropertyControl(barcodeTypeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.SimpleImage:
                            var simpleImageState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiSimpleImagePropertyControl(simpleImageState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ChartLabelsEditor:
                            var chartLabelsState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiChartLabelsEditorPropertyControl(chartLabelsState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.MasterComponent:
                            var masterComponentState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiMasterComponentPropertyControl(masterComponentState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.DataSource:
                            var dataSourceState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiDataSourcePropertyControl(dataSourceState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.BusinessObject:
                            var businessObjectState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiBusinessObjectPropertyControl(businessObjectState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.DataRelation:
                            var dataRelationState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiDataRelationPropertyControl(dataRelationState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.Filters:
                            var FiltersCollectionState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiFiltersCollectionPropertyControl(FiltersCollectionState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.Sort:
                            var sortState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiSortPropertyControl(sortState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.TextFormat:
                            var textFormatState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiTextFormatPropertyControl(textFormatState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.NumberFormat:
                            var numberFormatState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiNumberFormatPropertyControl(numberFormatState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.DataColumn:
                            var dataColumnState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiDataColumnPropertyControl(dataColumnState, item, expander.Objs));
                            break;

                        // String and EnterString share the plain string control.
                        case StiWpfEditorType.String:
                        case StiWpfEditorType.EnterString:
                            var stringState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiStringPropertyControl(stringState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.Expression:
                            var expressionState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiExpressionEditorPropertyControl(expressionState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.Clone:
                            var cloneState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiCloneEditorPropertyControl(cloneState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.SubReport:
                            var subReportState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiSubReportEditorPropertyControl(subReportState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.MathFormulaExpression:
                            var mathFormulaExpressionState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiMathFormulaExpressionEditorPropertyControl(mathFormulaExpressionState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ShapeTypeService:
                            var shapeTypeState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiShapeTypeServiceEditorPropertyControl(shapeTypeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ImageBytes:
                            var imageBytesState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiImageBytesPropertyControl(imageBytesState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ImageImage:
                            var imageImageState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiImageImageEditorPropertyControl(imageImageState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ImageFile:
                            var imageFileState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiImageFileEditorPropertyControl(imageFileState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.RichTextText:
                            var richTextTextState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiRichTextTextEditorPropertyControl(richTextTextState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.RichTextDataColumn:
                            var richTextDataColumnState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiRichTextDataColumnEditorPropertyControl(richTextDataColumnState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.RichTextDataUrl:
                            var richTextDataUrlState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiRichTextDataUrlEditorPropertyControl(richTextDataUrlState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.InteractionDrillDownPage:
                            var interactionDrillDownPageState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiInteractionDrillDownPageEditorPropertyControl(interactionDrillDownPageState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.SimpleText:
                            var simpleTextState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiSimpleTextEditorPropertyControl(simpleTextState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ReferencedAssemblies:
                            var ReferencedAssembliesState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiReferencedAssembliesEditorPropertyControl(ReferencedAssembliesState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ExportSettings:
                            var ExportSettingsState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiExportSettingsEditorPropertyControl(ExportSettingsState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.GlobalizationStrings:
                            var GlobalizationStringsState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiGlobalizationStringsPropertyControl(GlobalizationStringsState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.CalculationMode:
                            var calculationModeState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiCalculationModePropertyControl(calculationModeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.Styles:
                            var stylesCollectionState = new StiPropertyState(expander.Shell, false, false, true);
                            stack.Children.Add(new StiStylesPropertyControl(stylesCollectionState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.PreviewSettings:
                            var previewSettingsState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiPreviewSettingsPropertyControl(previewSettingsState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.Culture:
                            var cultureState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiCulturePropertyControl(cultureState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.RenderTo:
                            var renderToState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiRenderToPropertyControl(renderToState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.StyleConditions:
                            var styleConditionsState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiStyleConditionsEditorPropertyControl(styleConditionsState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ColumnType:
                            var columnTypeState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiColumnTypeControl(columnTypeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.EnumFlagsShiftMode:
                            var EnumFlagsShiftModeState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiEnumFlagsShiftModePropertyControl(EnumFlagsShiftModeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.DataParameterTypeEditor:
                            var DataParameterTypeState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiDataParameterTypeEditorControl(DataParameterTypeState, item, expander.Objs));
                            break;

                        case StiWpfEditorType.ReportScriptLanguage:
                            var ReportScriptLanguageState = new StiPropertyState(expander.Shell);
                            stack.Children.Add(new StiReportScriptLanguagePropertyControl(ReportScriptLanguageState, item, expander.Objs));
                            break;

                        // An editor type with no case here throws, and the exception stops
                        // building the whole category, not just this row.
                        default:
                            throw new NotSupportedException();
                    }
                    continue;
                }

                // Nullable enums are matched first because Nullable<T>.IsEnum is false, so they
                // would not reach the plain enum branch. Nullable float has a non-enum underlying
                // type and falls through to its own branch below.
                var isNullable = Nullable.GetUnderlyingType(item.Type);
                if (isNullable != null && isNullable.IsEnum)
                {
                    // Enum, nullable enum and bool editors pass a fifth true flag to the state,
                    // which the other type-based editors do not.
                    var state = new StiPropertyState(expander.Shell, false, false, true, true);
                    stack.Children.Add(new StiNullableEnumPropertyControl(state, item, expander.Objs));
                }
                else if (typeof(StiEvent).IsAssignableFrom(item.Type))
                {
                    // Matches StiEvent and any derived type, which covers every entry produced by
                    // GetEvents.
                    var state = new StiPropertyState(expander.Shell);
                    stack.Children.Add(new StiEventPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type.IsEnum)
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true, true);
                    // Expression-allowed enums get a control that also accepts an expression.
                    // Otherwise a plain enum picker is used.
                    if (item.ExpressionAllowed)
                    {
                        stack.Children.Add(new StiExpressionEnumPropertyControl(state, item, expander.Objs));
                    }
                    else
                    {
                        stack.Children.Add(new StiEnumPropertyControl(state, item, expander.Objs));
                    }
                }
                else if (item.Type == typeof(Color[]))
                {
                    // Color arrays get the multi-color editor. Single colors are handled further
                    // down.
                    var state = new StiPropertyState(expander.Shell);
                    stack.Children.Add(new StiColorsEditorPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(bool))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true, true);
                    if (item.ExpressionAllowed)
                    {
                        stack.Children.Add(new StiExpressionBoolPropertyControl(state, item, expander.Objs));
                    }
                    else
                    {
                        stack.Children.Add(new StiBoolPropertyControl(state, item, expander.Objs));
                    }
                }
                else if (item.Type == typeof(string))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiStringPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(char))
                {
                    //StiCharPropertyControl
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiCharPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(DateTime))
                {
                    //StiDateTimePropertyControl
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiDateTimePropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(TimeSpan))
                {
                    //StiTimeSpanPropertyControl
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiTimeSpanPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(double))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiDoublePropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(decimal))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiDecimalPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(long))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiLongPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(Guid))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiGuidPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(int))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiIntPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(float))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiFloatPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(float?))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiNullableFloatPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(Font))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    // The font editor receives ExpressionAllowed as a constructor argument instead
                    // of being swapped for a separate expression control. The brush editor below
                    // does the same.
                    stack.Children.Add(new StiFontPropertyControl(state, item, expander.Objs, item.ExpressionAllowed));
                }
                else if (item.Type == typeof(Color))
                {
                    // Colors follow the enum and bool pattern: an expression-aware control when
                    // expressions are allowed, otherwise the plain color control.
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    if (item.ExpressionAllowed)
                    {
                        stack.Children.Add(new StiExpressionColorPropertyControl(state, item, expander.Objs));
                    }
                    else
                    {
                        stack.Children.Add(new StiColorPropertyControl(state, item, expander.Objs));
                    }
                }
                else if (item.Type == typeof(PointF))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    // The exact-type checks from here on use ==, so subclasses of these types do
                    // not match them and fall through to the later branches.
                    stack.Children.Add(new StiPointFPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(StiMargins))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiMarginsPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(StiBorder))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiBorderPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(StiBrush))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiBrushPropertyControl(state, item, expander.Objs, item.ExpressionAllowed));
                }
                else if (item.Type == typeof(SizeD))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiSizeDPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(ImageFormat))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiImageFormatPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(Encoding))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiEncodingPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(StiPagesRange))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    // Page ranges reuse the serializable-class editor directly, whether or not the
                    // property was marked as a serializable class.
                    stack.Children.Add(new StiSerializableClassPropertyControl(state, item, expander.Objs));
                }
                else if (item.Type == typeof(StiConstantLinesCollection))
                {
                    // Constant-line collections are skipped without any row.
                    continue;
                }
                else if (typeof(StiExpression).IsAssignableFrom(item.Type))
                {
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    // Matches StiExpression and any derived type, checked after all the exact-type
                    // branches above.
                    stack.Children.Add(new StiExpressionPropertyControl(state, item, expander.Objs));
                }
                else if (item.IsSerializableClass || item.Type.IsInterface)
                {
                    // Properties flagged as serializable classes, or typed as an interface, get
                    // the generic serializable-class editor.
                    var state = new StiPropertyState(expander.Shell, false, false, true);
                    stack.Children.Add(new StiSerializableClassPropertyControl(state, item, expander.Objs));
                }
                else
                {
                    // Any type with no editor gets a 32-high row with a red label showing the
                    // display name and the type name, so the property stays visible without being
                    // editable.
                    var grid = new Grid
                    {
                        Height = 32,
                    };

                    grid.Children.Add(new StiLabel
                    {
                        VerticalAlignment = VerticalAlignment.Center,
                        Text = $"{GetLocalizeProperty(item.Name, item.ParenthesizePropertyName)} - {item.Type.Name}",
                        Foreground = Brushes.Red
                    });

                    stack.Children.Add(grid);
                }
            }

            // The content is replaced in one assignment after all rows are built, so the expander
            // never shows a partly built list.
            expander.Content = stack;
        }
        #endregion
    }
    #endregion
}
