/*
 * Provides the shared base for property-grid rows that edit a named property on an array of
 * objects held by a PropertyGridV2Shell. Derived editors call CreateGrid or AddGridEx to get a
 * two-column grid with a localized name label and put their editor in the second column. They then
 * override SetNewValue and call InvokeValueChanged or UpdateReport to hand changes back to the
 * shell. Name labels build their tooltip lazily on first opening, from a localized description
 * looked up along the target type's inheritance chain. Expanders can also be added whose content
 * is produced only when they are first expanded.
 */
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Helper;

namespace ObtaFen.PropertyGrid
{
    public abstract partial class StiProperty : ContentControl, IStiProperty
    {
        #region Constants
        /// <summary>
        /// Fixed pixel width of the name column, shared by CreateGrid and AddGridEx so that names
        /// line up across rows. The editor column takes the remaining space.
        /// </summary>
        private const double FirstColumnWidth = 140.00d;
        #endregion

        #region Properties
        internal PropertyGridV2Shell Shell { get; set; }

        /// <summary>
        /// Objects being edited. CreateGrid and derived editors read Objs[0], so the array is
        /// expected to hold at least one entry.
        /// </summary>
        internal object[] Objs { get; set; }

        public string PropertyName { get; }

        protected bool UpdatePage { get; set; }

        protected bool UpdatePropertyGrid { get; set; }

        protected bool UpdateOnlyComponents { get; set; }

        protected StiPropertyNameViewMode NameMode { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Passes the old and new value together with every edited object to the shell, so one
        /// notification covers a multi-selection.
        /// </summary>
        protected void InvokeValueChanged(object oldValue, object newValue)
        {
            this.Shell.OnChangeValue(PropertyName, oldValue, newValue, Objs);
        }

        /// <summary>
        /// Empty by default. Editors that write values override it.
        /// </summary>
        protected virtual void SetNewValue(object value)
        {
        }

        /// <summary>
        /// Uses the flags given at construction, with selection update and animation both off.
        /// </summary>
        protected void UpdateReport()
        {
            this.Shell.UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, false, false);
        }

        protected void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection = false, bool allowAnimation = false)
        {
            this.Shell.UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, updateSelection, allowAnimation);
        }

        /// <summary>
        /// Also sets this control's Content to the new grid, replacing any previous content.
        /// Callers add their editor to column 1.
        /// </summary>
        protected Grid CreateGrid(string text = null, double height = 32)
        {
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            var grid = new Grid { Height = height };
            var colDefinition1 = new ColumnDefinition { Width = new GridLength(FirstColumnWidth, GridUnitType.Pixel) };
            var colDefinition2 = new ColumnDefinition();
            grid.ColumnDefinitions.Add(colDefinition1);
            grid.ColumnDefinitions.Add(colDefinition2);

            if (text == null)
                text = PropertyGridV2Helper.GetLocalizeProperty(PropertyName, false);

            // For example, a localized name Width becomes (Width) in NameInBrackets mode.
            if (NameMode == StiPropertyNameViewMode.NameInBrackets)
                text = "(" + text + ")";

            // Name
            var label = new StiLabel
            {
                IsHitTestVisible = true,
                TextTrimming = TextTrimming.CharacterEllipsis,
                TextWrapping = TextWrapping.WrapWithOverflow,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = text,
                Tag = new PropertyGridV2PropTooltipInfo(Objs[0], PropertyName),
                ToolTip = string.Empty
            };
            label.ToolTipOpening += this.OnLabelNameToolTipOpening;
            grid.Children.Add(label);

            this.Content = grid;

            return grid;
        }

        /// <summary>
        /// Builds the same two-column row as CreateGrid, but for any property name and object. It
        /// does not apply NameMode or assign Content, and it adds a one-pixel top and bottom
        /// margin. The caller decides where the returned grid goes.
        /// </summary>
        protected Grid AddGridEx(string propName, object value, double height = 32)
        {
            var grid = new Grid { Height = height };
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            grid.Margin = new Thickness(0, 1, 0, 1);
            var columnDefinition1 = new ColumnDefinition();
            var columnDefinition2 = new ColumnDefinition();

            // Name Column Width
            columnDefinition1.Width = new GridLength(FirstColumnWidth, GridUnitType.Pixel);

            grid.ColumnDefinitions.Add(columnDefinition1);
            grid.ColumnDefinitions.Add(columnDefinition2);

            var text = PropertyGridV2Helper.GetLocalizeProperty(propName, false);

            // Name
            var label = new StiLabel
            {
                IsHitTestVisible = true,
                TextTrimming = TextTrimming.CharacterEllipsis,
                TextWrapping = TextWrapping.WrapWithOverflow,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = text,
                Tag = new PropertyGridV2PropTooltipInfo(value, propName),
                ToolTip = string.Empty
            };
            label.ToolTipOpening += this.OnLabelNameToolTipOpening;
            grid.Children.Add(label);

            return grid;
        }

        private void OnLabelNameToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var textBlock = (TextBlock)sender;
            // Detached at once, so the tooltip is built only on the first opening and reused
            // afterwards.
            textBlock.ToolTipOpening -= this.OnLabelNameToolTipOpening;
            var tagInfo = (PropertyGridV2PropTooltipInfo)textBlock.Tag;

            var type = tagInfo.Value.GetType();

            var description = StiLocalizationExt.Get(type.Name, tagInfo.PropName, false);
            if (description == null)
            {
                // Walks up the base types until a description is found, stopping before object.
                // For a type C deriving from B deriving from A, keys are tried for C, then B, then
                // A.
                var baseType = type;
                do
                {
                    baseType = baseType.BaseType;
                    if (baseType == null || baseType == typeof(object))
                        break;

                    description = StiLocalizationExt.Get(baseType.Name, tagInfo.PropName, false);
                } while (description == null);
            }

            var name = PropertyGridV2Helper.GetLocalizeProperty(tagInfo.PropName, false);

            // Without a description, the tooltip is just the localized name as plain text.
            if (description == null)
            {
                textBlock.ToolTip = name;
                return;
            }

            var name1 = new TextBlock
            {
                Margin = new Thickness(4),
                FontWeight = FontWeights.SemiBold,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = name
            };

            var description1 = new TextBlock
            {
                Margin = new Thickness(4),
                TextWrapping = TextWrapping.WrapWithOverflow,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = description
            };

            var panel = new StackPanel
            {
                IsHitTestVisible = false,
                MaxWidth = 350,
            };
            panel.Children.Add(name1);
            panel.Children.Add(description1);

            textBlock.ToolTip = panel;
        }

        private void OnExpanderAllExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Detaches on its first call, so it runs at most once per expander.
            expander.ExpandedChanged -= this.OnExpanderAllExpandedChanged;

            // IsBuild stops the content from being built twice.
            if (!expander.IsExpanded || expander.IsBuild)
                return;

            expander.IsBuild = true;

            var panel = new StackPanel();
            // Tag must hold a PropertyGridV2ExpanderMethod delegate, which fills the new panel
            // with the expander's rows.
            var method = (PropertyGridV2ExpanderMethod)expander.Tag;
            method(panel);
            expander.Content = panel;
            // Notifies the shell with only the property name, passing null for the values and
            // objects.
            Shell.OnGlobalChangeValue(PropertyName, null, null, null);
        }

        /// <summary>
        /// The header is the localized property name. The negative horizontal margin lets the
        /// expander extend 4 pixels past the panel on each side. The caller's handler decides what
        /// happens when the expander opens or closes.
        /// </summary>
        protected void AddExpander(ref StackPanel expanderContent, string propName, RoutedEventHandler handler)
        {
            var expanderWeight = new PropertyGridV2Expander
            {
                Header = PropertyGridV2Helper.GetLocalizeProperty(propName, false),
                Margin = new Thickness(-4, 2, -4, 2)
            };
            expanderWeight.ExpandedChanged += handler;
            expanderContent.Children.Add(expanderWeight);
        }

        /// <summary>
        /// Leaves the three update flags false, so UpdateReport() without arguments updates with
        /// all flags off.
        /// </summary>
        protected StiProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName) 
        {
            // Removes the default keyboard focus rectangle around the row.
            this.FocusVisualStyle = null;
            // The grid must be a PropertyGridV2Shell. Any other IStiPropertyGrid makes this cast
            // throw InvalidCastException.
            Shell = (PropertyGridV2Shell)propertyGrid;
            this.Objs = objs;
            this.PropertyName = propertyName;
        }

        protected StiProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.FocusVisualStyle = null;
            Shell = (PropertyGridV2Shell)propertyGrid;
            this.Objs = objs;
            this.PropertyName = propertyName;
            this.UpdatePage = updatePage;
            this.UpdateOnlyComponents = updateOnlyComponents;
            this.UpdatePropertyGrid = updatePropertyGrid;
        }
        #endregion
    }
}
