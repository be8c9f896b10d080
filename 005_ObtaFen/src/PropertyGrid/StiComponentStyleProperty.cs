/*
 * Edits a style-name property (ComponentStyle, OddStyle, EvenStyle or another named one) of the
 * selected report objects through a drop-down list of the report's styles. Setup is deferred: the
 * constructor waits for Loaded, Initialize creates the drop-down button and shows the current
 * style or expression in its header, and the style list is built only when the drop-down first
 * opens. Clicking a style or the "No" entry writes that name to each selected object through
 * SetNewValue. The expression entry instead opens an editor and stores an expression on the first
 * object. The comp, listBox, currentExpression and isExpressionBrushEditor fields are set during
 * setup and read later by the click handlers.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using ObtaFen.Components;
using ObtaFen.Editors;
using ObtaFen.Styles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using StiTableStyle = Stimulsoft.Report.StiTableStyle;
namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiComponentStyleProperty : StiProperty
    {
        #region Fields                
        /// <summary>
        /// First selected object, or null when it is not a StiComponent; style matching and list
        /// selection look only at this one object, even when several are selected.
        /// </summary>
        private StiComponent comp = null;
        #endregion

        #region Controls
        /// <summary>
        /// Created in Initialize; its Header shows the current choice and its DropDownContent holds
        /// the list built on first open.
        /// </summary>
        private DropDownButton dropDownButton = null;
        #endregion

        #region Properties
        /// <summary>
        /// Expression text read from the first object when the property uses
        /// StiExpressionStyleConverter; stays empty otherwise.
        /// </summary>
        private string currentExpression = "";

        /// <summary>
        /// Insert/Edit entry added at the end of the list in expression mode; selecting it opens
        /// the expression editor.
        /// </summary>
        private StiListBoxItem editComboBoxItem;
        private StiListBoxItem currentExpressionListBoxItem;
        /// <summary>
        /// Set in Initialize when the property's TypeConverter is StiExpressionStyleConverter;
        /// turns on the expression section of the list and lets the header show the expression
        /// text.
        /// </summary>
        private bool isExpressionBrushEditor = false;

        string LocExpression => Loc.GetMain("Expression");
        string LocEditExpression => Loc.Get("Dashboard", "EditExpression");
        string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");
        #endregion

        #region Methods
        /// <summary>
        /// Replaced by a new list on every call to DropDownButton_Opened, so entries from an
        /// earlier build are discarded.
        /// </summary>
        private StiListBox listBox = null;
        /// <summary>
        /// Always the first item of the list; clicking it clears the style.
        /// </summary>
        private void AddNoneButton()
        {
            #region Button "None"
            var buttonNone = new TextBlock
            {
                Text = StiLocalization.Get("Report", "No"),
                TextAlignment = TextAlignment.Center
            };
            buttonNone.MouseDown += OnTextNoneMouseDown;
            listBox.Items.Add(buttonNone);
            #endregion
        }

        /// <summary>
        /// Second item of the list; opens the style designer, after which the list is rebuilt.
        /// </summary>
        private void AddEditStylesButton()
        {
            #region Button "Edit Styles >>
            var buttonEditStyles = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Text = StiLocalization.Get("Report", "EditStyles")
            };

            buttonEditStyles.MouseDown += OnTextEditStylesMouseDown;
            listBox.Items.Add(buttonEditStyles);
            #endregion
        }

        /// <summary>
        /// Writes the value by reflection to each selected object that has a property named
        /// PropertyName and skips the others. oldValue ends up as the previous value of the last
        /// object written, or null if none had the property, and that pair goes to
        /// InvokeValueChanged after the report update.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in this.Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(this.PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, value, null);
                }
            }
            UpdateReport(false, true, false, false, false);
            InvokeValueChanged(oldValue, value);
        }

        /// <summary>
        /// Puts the current choice into the button header. A non-empty expression takes priority
        /// and shows as text. Otherwise the first style in Report.Styles whose name equals the
        /// edited property's value (ComponentStyle, or OddStyle/EvenStyle on a data band) is
        /// rendered. With no match the header is left as it was.
        /// </summary>
        private void CheckSelectedStyleControl()
        {
            if (isExpressionBrushEditor && !string.IsNullOrEmpty(currentExpression))
            {
                this.dropDownButton.Header = currentExpression;
                return;
            }

            var compDataBand = this.comp as StiDataBand;
            if (this.comp != null && this.comp.Report != null)
            {
                foreach (StiBaseStyle style in this.comp.Report.Styles)
                {
                    if (style.Name == this.comp.ComponentStyle && this.PropertyName == "ComponentStyle")
                    {
                        this.dropDownButton.Header = StiStyleControlHelper.GetControl(style, false);
                        return;
                    }
                    else if (compDataBand != null)
                    {
                        if (style.Name == compDataBand.OddStyle && this.PropertyName == "OddStyle")
                        {
                            this.dropDownButton.Header = StiStyleControlHelper.GetControl(style, false);
                            return;

                        }
                        else if (style.Name == compDataBand.EvenStyle && this.PropertyName == "EvenStyle")
                        {
                            this.dropDownButton.Header = StiStyleControlHelper.GetControl(style, false);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reduces the selection to one shared value. compStyle is the common ComponentStyle, or an
        /// empty string as soon as two differ: "A","A","B" gives "" while "A","A" gives "A".
        /// allowDataband stays true only if every object is a StiDataBand; databandStyle is then
        /// reduced the same way, and otherwise stays null. The first list entry is read directly,
        /// so Objs must contain at least one StiComponent.
        /// </summary>
        private void GetCompStyle(out string compStyle, out string databandStyle, out bool allowDataband)
        {
            allowDataband = true;
            compStyle = null;
            databandStyle = null;

            var compList = new List<string>();
            var databandList = new List<string>();

            foreach (object obj in this.Objs)
            {
                var comp = obj as StiComponent;
                if (comp != null) compList.Add(comp.ComponentStyle);

                var compDataBand = obj as StiDataBand;
                // Only OddStyle is collected, and Initialize uses this result for both the
                // OddStyle and EvenStyle cases.
                if (compDataBand != null)
                    databandList.Add(compDataBand.OddStyle);

                else
                    allowDataband = false;
            }

            compStyle = compList[0];
            if (compList.Count > 1)
            {
                for (int index = 1; index < compList.Count; index++)
                {
                    string style = compList[index];
                    if (compStyle != style)
                    {
                        compStyle = string.Empty;
                        break;
                    }
                }
            }

            if (allowDataband)
            {
                databandStyle = databandList[0];
                if (databandList.Count > 1)
                {
                    for (int index = 1; index < databandList.Count; index++)
                    {
                        string style = databandList[index];
                        if (databandStyle != style)
                        {
                            databandStyle = string.Empty;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs once, from This_Loaded. The header gets an initial value always in expression mode;
        /// otherwise only when the whole selection shares a non-empty style for the edited
        /// property, so mixed selections start with an empty header.
        /// </summary>
        private void Initialize()
        {
            this.comp = Objs.FirstOrDefault() as StiComponent;

            string compStyle;
            string databandStyle;
            bool allowDataband;
            GetCompStyle(out compStyle, out databandStyle, out allowDataband);

            // The drop-down button is placed in column 1 of this grid.
            Grid grid = CreateGrid(null, 32);

            #region Styles                        
            this.dropDownButton = new DropDownButton();            
            this.dropDownButton.SetValue(Grid.ColumnProperty, 1);           
            // Reads the TypeConverterAttribute of the edited property on the first object; a match
            // with StiExpressionStyleConverter's assembly-qualified name switches this editor into
            // expression mode.
            var propInfo = Objs.FirstOrDefault()?.GetType()?.GetProperty(PropertyName);
            var converter = propInfo?.GetCustomAttributes(typeof(TypeConverterAttribute), true)?.FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (converter != null && converter.ConverterTypeName == typeof(StiExpressionStyleConverter).AssemblyQualifiedName)
            {
                this.isExpressionBrushEditor = true;
                this.currentExpression = StiAppExpressionHelper.GetExpressionValue(Objs.FirstOrDefault(), PropertyName);
            }
            
            if (isExpressionBrushEditor
                || (!string.IsNullOrEmpty(compStyle) && this.PropertyName == "ComponentStyle")
                || (allowDataband && !string.IsNullOrEmpty(databandStyle) && this.PropertyName == "OddStyle")
                || (allowDataband && !string.IsNullOrEmpty(databandStyle) && this.PropertyName == "EvenStyle")
                    
                )
            {
                CheckSelectedStyleControl();
            }
            // The style list is not built until the user first opens the drop-down.
            this.dropDownButton.Opened += DropDownButton_Opened;
            grid.Children.Add(this.dropDownButton);
            #endregion
        }

        /// <summary>
        /// Builds the drop-down list. It unsubscribes itself, so later openings reuse the same
        /// list. OnStyleDesignerWindowClosed calls it directly to rebuild after styles change.
        /// </summary>
        private void DropDownButton_Opened(object sender, RoutedEventArgs e)
        {
            this.dropDownButton.Opened -= DropDownButton_Opened;

            // Tables, charts, cross-tabs, gauges and maps list only styles of their matching style
            // type. For any other component styleType stays null and only StiStyle entries are
            // listed.
            Type styleType = null;
            if (this.comp != null)
            {
                if (this.comp is StiTable) styleType = typeof(StiTableStyle);
                else if (this.comp is Stimulsoft.Report.Chart.StiChart) styleType = typeof(StiChartStyle);
                else if (this.comp is Stimulsoft.Report.CrossTab.StiCrossTab) styleType = typeof(StiCrossTabStyle);
                else if (this.comp is Stimulsoft.Report.Gauge.StiGauge) styleType = typeof(StiGaugeStyle);
                else if (this.comp is Stimulsoft.Report.Maps.StiMap) styleType = typeof(StiMapStyle);
            }
            
            listBox = new StiListBox { BorderThickness = new Thickness(0) };
            AddNoneButton();
            AddEditStylesButton();

            StiBaseStyle selectedStyle = null;
            // Sparklines list only StiIndicatorStyle entries, and no entry is pre-selected for
            // them.
            if (this.comp is StiSparkline)
            {
                foreach (StiBaseStyle style in this.comp.Report.Styles)
                {
                    UserControl control = null;
                    if (style is StiIndicatorStyle)
                    {
                        control = StiStyleControlHelper.GetControl(style, false);
                        control.MouseDown += OnSparklineControlMouseDown;
                        var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                        listBox.Items.Add(item);
                    }
                }
            }
            else
            {
                var compDataBand = this.comp as StiDataBand;
                foreach (StiBaseStyle style in this.comp.Report.Styles)
                {
                    UserControl control = null;
                    if (styleType != null)
                    {
                        // Exact runtime type comparison, so subclasses of the style type are not
                        // listed.
                        if (styleType == style.GetType())
                        {
                            if (style.GetType() == typeof(StiTableStyle))
                            {
                                control = StiStyleControlHelper.GetControl(style, false);
                                control.MouseDown += OnControlMouseDown;
                                var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                                listBox.Items.Add(item);
                            }
                            else if (style.GetType() == typeof(StiChartStyle))
                            {
                                control = StiStyleControlHelper.GetControl(style, false);
                                control.MouseDown += OnControlMouseDown;
                                var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                                listBox.Items.Add(item);
                            }                            
                            else if (style.GetType() == typeof(StiCrossTabStyle))
                            {
                                control = StiStyleControlHelper.GetControl(style, false);
                                control.MouseDown += OnControlMouseDown;
                                var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                                listBox.Items.Add(item);
                            }
                            else if (style.GetType() == typeof(StiGaugeStyle))
                            {
                                control = StiStyleControlHelper.GetControl(style, false);
                                control.MouseDown += OnControlMouseDown;
                                var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                                listBox.Items.Add(item);
                            }
                            else if (style.GetType() == typeof(StiMapStyle))
                            {
                                control = StiStyleControlHelper.GetControl(style, false);
                                control.MouseDown += OnControlMouseDown;
                                var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                                listBox.Items.Add(item);
                            }
                        }
                    }
                    else if (style is StiStyle)
                    {
                        control = StiStyleControlHelper.GetControl(style, false);
                        control.MouseDown += OnControlMouseDown;
                        var item = new StiListBoxItem { Padding = new Thickness(0), Content = control };
                        listBox.Items.Add(item);
                    }

                    // After an entry is added, a style matching the edited property's current
                    // value selects that entry, which is the last item. A later match overrides an
                    // earlier one, and the matched style is redrawn into the header below.
                    if (control != null)
                    {
                        if (style.Name == this.comp.ComponentStyle && this.PropertyName == "ComponentStyle")
                        {
                            listBox.SelectedIndex = listBox.Items.Count - 1;
                            selectedStyle = style;
                        }

                        else if (compDataBand != null)
                        {
                            if (style.Name == compDataBand.OddStyle && this.PropertyName == "OddStyle")
                            {
                                listBox.SelectedIndex = listBox.Items.Count - 1;
                                selectedStyle = style;
                            }
                            else if (style.Name == compDataBand.EvenStyle && this.PropertyName == "EvenStyle")
                            {
                                listBox.SelectedIndex = listBox.Items.Count - 1;
                                selectedStyle = style;
                            }
                        }
                    }
                }
            }
            if (selectedStyle != null)
                this.dropDownButton.Header = StiStyleControlHelper.GetControl(selectedStyle, false);

            // In expression mode a category header follows the styles, then the current expression
            // if one exists, then the Insert/Edit entry. Selecting the expression item replaces
            // any style selection made above, and the Insert/Edit entry's text depends on whether
            // an expression exists.
            if (isExpressionBrushEditor && listBox != null)
            {
                var expressionCategoryListBoxItem = new StiCategoryListBoxItem()
                {
                    Content = this.LocExpression
                };
                this.listBox.Items.Add(expressionCategoryListBoxItem);

                if (!string.IsNullOrEmpty(this.currentExpression))
                {
                    this.currentExpressionListBoxItem = new StiListBoxItem()
                    {
                        Content = this.currentExpression
                    };
                    this.listBox.Items.Add(this.currentExpressionListBoxItem);
                    this.listBox.SelectedItem = currentExpressionListBoxItem;
                }

                this.editComboBoxItem = new StiListBoxItem()
                {
                    Content = !string.IsNullOrEmpty(this.currentExpression) ? this.LocEditExpression : this.LocInsertExpression
                };
                
                this.listBox.Items.Add(this.editComboBoxItem);
                // Only this entry reacts to selection; the item that shows the current expression
                // has no handler.
                this.editComboBoxItem.Selected += EditComboBoxItem_Selected;
            }

            this.dropDownButton.DropDownContent = listBox;
        }

        /// <summary>
        /// Opens a modal expression editor seeded with currentExpression and a few sample
        /// expressions. On confirm, the text is stored on the first selected object only and that
        /// component's expressions are processed. The property grid is refreshed whether or not the
        /// dialog was confirmed.
        /// </summary>
        private void EditComboBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            var expressionEditor = new StiTextEditorWindow(Shell.designerControl, Shell.designerControl.Report, this.currentExpression, StiCodeEditorMode.EditorAppExpression, true, new[] { "\"RedStyle\"", "\"MyStyleName\"", "MyStringVariable", "MyData.MyColumn >= 0 ? \"red-style\" : \"green-style\"" })
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            expressionEditor.ShowDialog();
            if (expressionEditor.ResDialogResult)
            {
                StiAppExpressionHelper.SetExpression(Objs[0], PropertyName, expressionEditor.TextValue);
                Stimulsoft.Report.App.StiAppParser.ProcessExpressions(Objs[0] as StiComponent, false);
            }
            Shell.RefreshPropertyGrid();
        }

        private void OnSparklineControlMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The style is read back from the clicked control's Tag. The header gets a fresh
            // rendering, the popup closes and the style name is written to the selection.
            var control = sender as UserControl;
            var style = control.Tag as StiIndicatorStyle;
            this.dropDownButton.Header = StiStyleControlHelper.GetControl(style, false);
            this.dropDownButton.ClosePopup();
            SetNewValue(style.Name);
        }

        private void OnControlMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same steps as the sparkline handler, but for any StiBaseStyle entry.
            var control = sender as UserControl;
            var style = control.Tag as StiBaseStyle;            
            this.dropDownButton.Header = StiStyleControlHelper.GetControl(style, false);
            this.dropDownButton.ClosePopup();
            SetNewValue(style.Name);
        }

        private void OnTextNoneMouseDown(object sender, MouseButtonEventArgs e)
        {
            // An empty string stands for no style; the header is cleared to match.
            this.dropDownButton.Header = null;
            this.dropDownButton.ClosePopup();
            SetNewValue(string.Empty);
        }

        private void OnTextEditStylesMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The list is refreshed in the closed callback, not here.
            StiModalDialogLauncher.RunStyleDesignerWindow(Shell.designerControl, null, OnStyleDesignerWindowClosed);
        }

        private void OnStyleDesignerWindowClosed(object sender, EventArgs e)
        {
            // Styles are reapplied and the designer redrawn before the list is rebuilt, so added
            // or renamed styles appear in it.
            Shell.designerControl.Report.ApplyStyles();
            Shell.designerControl.Refresh();
            DropDownButton_Opened(null, null);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so a later Loaded event does not build the controls a second time.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        // Конструктор
        public StiComponentStyleProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName) : base(propertyGrid, objs, propertyName)
        {
            // Controls are built on Loaded rather than in the constructor.
            this.Loaded += This_Loaded;
        }

    }
}
