/*
 * Builds a property-grid editor that lets the user pick a report style by name for the first
 * edited object. The drop-down list is normally filled on first open, but the constructor fills it
 * at once when the property uses the expression style converter or when a ComponentStyle, OddStyle
 * or EvenStyle value is already set. In expression mode the list holds fixed "No" and "Edit
 * styles" items, one control per matching report style, and expression items. Otherwise the list
 * is bound to the Styles collection, which the edit-styles dialog rebuilds. Picking a style writes
 * its name to Value, puts a preview in StyleControl and closes the popup.
 */
using Stimulsoft.Report.WpfDesign.Styles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Reflection;
using Stimulsoft.Base.Drawing.Design;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiStyleProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Set only by UpdateText, which yields an empty string whenever Value is not a StiStyle
        /// instance.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiStyleProperty),
            new FrameworkPropertyMetadata(""));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Typed as object because it holds a preview control of the chosen style, the current
        /// expression string in expression mode, or null after "No" is chosen.
        /// </summary>
        public static readonly DependencyProperty StyleControlProperty = DependencyProperty.Register("StyleControl", typeof(object), typeof(StiStyleProperty));

        public object StyleControl
        {
            get
            {
                return GetValue(StyleControlProperty);
            }
            set
            {
                SetValue(StyleControlProperty, value);
            }
        }

        /// <summary>
        /// Items source of the list in non-expression mode, in this order: the "No" entry, the
        /// "Edit styles" entry, then one control per StiStyle of the report.
        /// </summary>
        public List<object> Styles { get; set; } = new List<object>();

        public DropDownButton DropDownButton { get; set; }

        public StiListBox ListBox { get; set; }

        /// <summary>
        /// Gets or sets as style.
        /// </summary>
        public StiStyle SelectedStyle { get; set; }
        #endregion

        #region Methods.Event
        /// <summary>
        /// These items are created only in expression mode; itemAddEditStyles is also used to find
        /// the owner window of the style designer dialog.
        /// </summary>
        StiListBoxItem itemNone;
        StiListBoxItem itemAddEditStyles;
        StiListBoxItem editComboBoxItem;
        /// <summary>
        /// Created only when an expression is already set on the property; it shows the expression
        /// text and becomes the selected item.
        /// </summary>
        StiListBoxItem currentExpressionListBoxItem;
        /// <summary>
        /// Unsubscribes itself first so the list is built once per editor; when the constructor
        /// calls it with null arguments, removing a handler that was never added does nothing. A
        /// new list box replaces any earlier popup content.
        /// </summary>
        private void DropDownButton_DropDownOpened(object sender, EventArgs e)
        {
            DropDownButton.Opened -= DropDownButton_DropDownOpened;

            ListBox = new StiListBox()
            {
                BorderBrush = null
            };
            DropDownButton.DropDownContent = ListBox;

            // The property counts as an expression style when its TypeConverterAttribute names
            // StiExpressionStyleConverter by assembly-qualified name; a missing property or
            // attribute leaves the flag false.
            var prop = values[0].GetType().GetProperty(propName);
            var attr = prop?.GetCustomAttributes(typeof(TypeConverterAttribute), true)?.FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (attr != null && attr.ConverterTypeName == typeof(StiExpressionStyleConverter).AssemblyQualifiedName)
            {
                isExpressionBrushEditor = true;
            }

            if (isExpressionBrushEditor)
            {                                
                itemNone = new StiListBoxItem
                {
                    Content = StiLocalization.Get("Report", "No")
                };
                ListBox.Items.Add(itemNone);
                itemNone.Selected += NoneComboBoxItem_Selected;

                itemAddEditStyles = new StiListBoxItem
                {
                    Content = StiLocalization.Get("Report", "EditStyles")
                };
                ListBox.Items.Add(itemAddEditStyles);
                itemAddEditStyles.Selected += AddEditStylesComboBoxItem_Selected;

                // Sparkline components list only StiIndicatorStyle entries, while all other
                // components list only StiStyle entries.
                if (comp is StiSparkline)
                {
                    foreach (StiBaseStyle style in comp.Report.Styles)
                    {
                        if (style is StiIndicatorStyle)
                        {
                            var control = StiStyleControl.GetControl(style, true);
                            // The style is read back from the clicked control's Tag. Choosing a
                            // fixed style removes any expression on the property and refreshes the
                            // grid.
                            control.PreviewMouseLeftButtonDown += (snd, args) =>
                            {
                                var styleControl = snd as StiStyleControl;
                                var iStyle = styleControl.Tag as StiIndicatorStyle;
                                Value = iStyle.Name;
                                StyleControl = StiStyleControl.GetControl(iStyle, false);
                                DropDownButton.ClosePopup();

                                if (isExpressionBrushEditor)
                                {
                                    StiAppExpressionHelper.RemoveExpression(values[0], propName);
                                    PropertyGrid.RefreshPropertyGrid();
                                }

                                // Only the indicator-style handler also asks the designer to
                                // refresh its view.
                                PropertyGrid.Designer.InvokeRefreshDesigner();
                            };

                            ListBox.Items.Add(control);

                            // Compares against the property's current value read through the
                            // descriptor, so the entry with the same name is preselected and a
                            // separate preview (GetControl with false) goes into the button
                            // header.
                            if (style.Name == (string)properties[0].GetValue(values[0]))
                            {
                                StyleControl = StiStyleControl.GetControl(style, false);
                                ListBox.SelectedItem = control;
                                DropDownButton.Header = StiStyleControl.GetControl(style, false);
                            }
                        }
                    }
                }
                else
                {
                    foreach (StiBaseStyle style in comp.Report.Styles)
                    {
                        if (style is StiStyle)
                        {
                            var control = StiStyleControl.GetControl(style, true);
                            control.PreviewMouseLeftButtonDown += (snd, args) =>
                            {
                                var styleControl = snd as StiStyleControl;
                                var iStyle = styleControl.Tag as StiStyle;
                                Value = iStyle.Name;
                                StyleControl = StiStyleControl.GetControl(iStyle, false);
                                DropDownButton.ClosePopup();

                                if (isExpressionBrushEditor)
                                {
                                    StiAppExpressionHelper.RemoveExpression(values[0], propName);
                                    PropertyGrid.RefreshPropertyGrid();
                                }
                            };

                            ListBox.Items.Add(control);

                            if (style.Name == (string)properties[0].GetValue(values[0]))
                            {
                                ListBox.SelectedItem = control;
                                DropDownButton.Header = StiStyleControl.GetControl(style, false);
                            }
                        }
                    }
                }

                // Read after the style entries are added, so an existing expression takes over the
                // selection and StyleControl from any matching style.
                bool isExpression = StiAppExpressionHelper.IsExpressionSpecified(values[0], propName);
                currentExpression = StiAppExpressionHelper.GetExpressionValue(values[0], propName);

                // Plain label item with no handler attached.
                ListBox.Items.Add(new StiListBoxItem { Content = LocExpression });
                if (isExpression)
                {
                    currentExpressionListBoxItem = new StiListBoxItem { Content = currentExpression };
                    ListBox.Items.Add(currentExpressionListBoxItem);
                    ListBox.SelectedItem = currentExpressionListBoxItem;
                    StyleControl = currentExpression;
                }

                // Final item opens the expression editor; its caption reads as edit when an
                // expression exists and as insert otherwise.
                editComboBoxItem = new StiListBoxItem { Content = isExpression ? LocEditExpression : LocInsertExpression };
                ListBox.Items.Add(editComboBoxItem);
                editComboBoxItem.Selected += EditComboBoxItem_Selected;
            }
            else
            {
                // The binding path "Styles" resolves against this editor, so the list shows the
                // Styles collection.
                var binding = new Binding("Styles")
                {
                    Source = this
                };
                ListBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);

                AddNoneButton();
                AddEditStylesButton(comp);

                foreach (StiBaseStyle style in comp.Report.Styles)
                {
                    if (style is StiStyle)
                    {
                        var control = StiStyleControl.GetControl(style, true);
                        control.PreviewMouseLeftButtonDown += (snd, args) =>
                        {
                            var styleControl = snd as StiStyleControl;
                            var iStyle = styleControl.Tag as StiStyle;
                            Value = iStyle.Name;
                            StyleControl = StiStyleControl.GetControl(iStyle, false);
                            DropDownButton.ClosePopup();
                        };
                        Styles.Add(control);

                        // Example: with the current value "Title", the StiStyle named "Title"
                        // becomes SelectedStyle; with no match SelectedStyle keeps its earlier
                        // value, initially null, and no preview is set.
                        if (style.Name == (string)properties[0].GetValue(values[0])) SelectedStyle = style as StiStyle;
                    }
                }

                if (SelectedStyle != null)
                {
                    StyleControl = StiStyleControl.GetControl(SelectedStyle, false);
                }

                UpdateText();
            }
        }

        /// <summary>
        /// An empty string clears the style name and a null StyleControl clears the preview.
        /// </summary>
        private void NoneComboBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            Value = string.Empty;
            StyleControl = null;
            DropDownButton.ClosePopup();
        }

        /// <summary>
        /// Closes the popup before opening the modal style designer. Only when the dialog returns
        /// true is Styles rebuilt like the non-expression path, and a new list box bound to Styles
        /// becomes the popup content. The rebuilt entries react to MouseDown rather than
        /// PreviewMouseLeftButtonDown. Cancelling leaves the list as it was.
        /// </summary>
        private void AddEditStylesComboBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            DropDownButton.ClosePopup();

            var designer = new StiStyleDesigner(comp.Report.Designer.DesignerControl as StiWpfDesignerControl, comp.Report, comp.Report.Styles);
            designer.Owner = StiWindowHelper.FindWindow(itemAddEditStyles);
            if (designer.ShowDialog() == true)
            {
                Styles.Clear();

                AddNoneButton();
                AddEditStylesButton(comp);

                foreach (StiBaseStyle style in comp.Report.Styles)
                {
                    if (style is StiStyle)
                    {
                        var control = StiStyleControl.GetControl(style, true);
                        control.MouseDown += (sender1, e1) =>
                        {
                            var styleControl = sender1 as StiStyleControl;
                            var iStyle = styleControl.Tag as StiStyle;
                            Value = iStyle.Name;
                            StyleControl = StiStyleControl.GetControl(iStyle, false);
                            DropDownButton.ClosePopup();
                        };
                        Styles.Add(control);

                        if (style.Name == (string)properties[0].GetValue(values[0])) SelectedStyle = style as StiStyle;
                    }
                }

                ListBox = new StiListBox()
                {
                    BorderBrush = null
                };

                var binding = new Binding("Styles")
                {
                    Source = this
                };
                ListBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);

                DropDownButton.DropDownContent = ListBox;
            }
        }

        /// <summary>
        /// Expression text loaded when the list is built; it is the starting text handed to the
        /// editor.
        /// </summary>
        private string currentExpression = string.Empty;
        /// <summary>
        /// The editor works on a local copy passed by ref. The expression is stored on the first
        /// object only when the editor returns true, while the grid is refreshed in either case.
        /// </summary>
        private void EditComboBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            // report is null when the first object is not a StiComponent.
            var report = (values[0] as StiComponent)?.Report;

            string expr = currentExpression;
            bool result = StiWpfTextEditor.EditText(report, ref expr, StiCodeEditorMode.EditorAppExpression, null, true, "\"RedStyle\", \"MyStyleName\", MyStringVariable, MyData.MyColumn >= 0 ? \"red-style\" : \"green-style\"");
            if (result == true)
            {
                StiAppExpressionHelper.SetExpression(values[0], propName, expr);
            }

            PropertyGrid.RefreshPropertyGrid();
        }

        /// <summary>
        /// Example: Value holding the string "Title" gives an empty Text, because only a StiStyle
        /// instance supplies a name here.
        /// </summary>
        private void UpdateText()
        {
            var style = Value as StiStyle;
            Text = style != null ? style.Name : string.Empty;
        }
        #endregion

        /// <summary>
        /// Set to true by the converter check in the constructor or on opening, and never reset.
        /// </summary>
        private bool isExpressionBrushEditor = false;
        /// <summary>
        /// Name of the first descriptor, used both for the reflection lookup and for every
        /// expression helper call.
        /// </summary>
        private string propName;

        /// <summary>
        /// Localized labels, looked up again on each read.
        /// </summary>
        private string LocExpression => Loc.GetMain("Expression");
        private string LocEditExpression => Loc.Get("Dashboard", "EditExpression");
        private string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");

        /// <summary>
        /// Expects values[0] to be a StiComponent, since comp is dereferenced in every path.
        /// </summary>
        public StiStyleProperty(object[] values, List<PropertyDescriptor> properties)
		    : base(values, properties)
        {
            propName = properties[0].Name;
            comp = values[0] as StiComponent;
            var dataBand = comp as StiDataBand;

            DropDownButton = new DropDownButton
            {
                AllowCustomPlacement = true,
                BorderThickness = new Thickness(0)
            };

            PropertyInfo prop = values[0].GetType().GetProperty(propName);
            var attr = prop?.GetCustomAttributes(typeof(TypeConverterAttribute), true)?.FirstOrDefault(x => x is TypeConverterAttribute) as TypeConverterAttribute;
            if (attr != null && attr.ConverterTypeName == typeof(StiExpressionStyleConverter).AssemblyQualifiedName)
            {
                isExpressionBrushEditor = true;
            }

            // Checks run in this order: expression mode, then a set ComponentStyle, then a set
            // OddStyle or EvenStyle on a data band. Example: a data band with OddStyle "Row1",
            // edited through OddStyle, is filled at once so StyleControl shows the current style
            // before any click. With an empty OddStyle, filling waits for the first Opened event.
            if (isExpressionBrushEditor)
            {
                DropDownButton_DropDownOpened(null, null);
                return;
            }

            if (!string.IsNullOrEmpty(comp.ComponentStyle) && properties[0].Name == "ComponentStyle")
            {
                DropDownButton_DropDownOpened(null, null);
                return;
            }

            if (dataBand != null)
            {
                if (!string.IsNullOrEmpty(dataBand.OddStyle) && properties[0].Name == "OddStyle")
                {
                    DropDownButton_DropDownOpened(null, null);
                    return;
                }

                if (!string.IsNullOrEmpty(dataBand.EvenStyle) && properties[0].Name == "EvenStyle")
                {
                    DropDownButton_DropDownOpened(null, null);
                    return;
                }
            }

            DropDownButton.Opened += DropDownButton_DropDownOpened;
        }

        /// <summary>
        /// The first edited object as a component; AddEditStylesButton receives it as an argument
        /// and captures it.
        /// </summary>
        StiComponent comp;
        /// <summary>
        /// Keeps Text in step with every change of Value.
        /// </summary>
        protected override void OnValueChanged()
        {
            UpdateText();
        }

        #region Methods.Button
        /// <summary>
        /// Appends the "No" entry to Styles; a click clears Value and the preview, the same way
        /// NoneComboBoxItem_Selected does.
        /// </summary>
        private void AddNoneButton()
        {
            var textBlock = new TextBlock()
            {
                Text = StiLocalization.Get("Report", "No"),
                TextAlignment = TextAlignment.Center,
                Height = 16
            };
            textBlock.MouseDown += (a, b) =>
            {
                Value = string.Empty;
                StyleControl = null;
                DropDownButton.ClosePopup();
            };
            Styles.Add(textBlock);
        }

        /// <summary>
        /// Appends the "Edit styles" entry. When the dialog returns true, Styles is cleared and
        /// rebuilt, and the call to itself adds a fresh entry with its own handler. That call runs
        /// only on a click, so building never loops. A new bound list box then replaces the popup
        /// content.
        /// </summary>
        private void AddEditStylesButton(StiComponent comp)
        {
            var textEditStyles = new TextBlock()
            {
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top,
                Text = StiLocalization.Get("Report", "EditStyles"),
                Height = 16
            };
            textEditStyles.PreviewMouseLeftButtonDown += (a, b) =>
            {
                var designer = new StiStyleDesigner(comp.Report.Designer.DesignerControl as StiWpfDesignerControl, comp.Report, comp.Report.Styles);
                // The owner window is found from the clicked text block itself.
                designer.Owner = StiWindowHelper.FindWindow(textEditStyles);
                if (designer.ShowDialog() == true)
                {
                    Styles.Clear();

                    AddNoneButton();
                    AddEditStylesButton(comp);

                    foreach (StiBaseStyle style in comp.Report.Styles)
                    {
                        if (style is StiStyle)
                        {
                            var control = StiStyleControl.GetControl(style, true);
                            control.MouseDown += (sender, e) =>
                            {
                                var styleControl = sender as StiStyleControl;
                                var iStyle = styleControl.Tag as StiStyle;
                                Value = iStyle.Name;
                                StyleControl = StiStyleControl.GetControl(iStyle, false);
                                DropDownButton.ClosePopup();
                            };
                            Styles.Add(control);

                            if (style.Name == (string)properties[0].GetValue(values[0])) SelectedStyle = style as StiStyle;
                        }
                    }

                    ListBox = new StiListBox
                    {
                        BorderBrush = null
                    };

                    var binding = new Binding("Styles")
                    {
                        Source = this
                    };
                    ListBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);

                    DropDownButton.DropDownContent = ListBox;
                }
            };

            Styles.Add(textEditStyles);
        }

        #endregion
    }
}
