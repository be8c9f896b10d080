/*
 * Edits a cap value (color, fill, height, style and width) in the property grid through an
 * expander whose content is built only when it is first expanded. On that expansion the cap is
 * read from the first selected object into defaultValue, and CreateEditor builds one row per
 * sub-property, each reading and writing that same instance. Every edit changes defaultValue and
 * then calls SetNewValue, which assigns it to the property on each selected object and updates the
 * report with the flags given to the constructor. The seven style buttons act as a radio group,
 * coordinated by btStyle_Checked and the Lock flag.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using static Stimulsoft.Controls.Wpf.Extensions;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiCapProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The one cap instance shared by all sub-editors. It is read from the first selected
        /// object, and SetNewValue assigns it to every selected object.
        /// </summary>
        private StiCap defaultValue;
        #endregion

        #region Handlers
        private void expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridExpander expander = (PropertyGridExpander)sender;
            // The handler detaches itself on its first call, so it runs for only one expansion
            // change; IsBuild also keeps the content from being built twice.
            expander.ExpandedChanged -= expander_ExpandedChanged;

            // A collapse, or an expander whose content is already built, leaves the content as it
            // is.
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // The current value must be read before CreateEditor, since every sub-editor reads
            // defaultValue. With several objects selected, the first object's value is shown.
            GetDefaultValue();
            StackPanel panel = new StackPanel();
            CreateEditor(panel);

            expander.Content = panel;
        }

        private void fillCheckBox_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // Fill is written straight into the shared cap, and SetNewValue then assigns that cap
            // to all selected objects.
            defaultValue.Fill = sender.IsChecked;
            SetNewValue(null);
        }

        /// <summary>
        /// Set while btStyle_Checked changes the buttons' checked states, so that the nested calls
        /// those changes can raise return at once.
        /// </summary>
        bool Lock = false;
        private PropertyGridCheckedButton btArrow;
        private PropertyGridCheckedButton btDiamond;
        private PropertyGridCheckedButton btOpen;
        private PropertyGridCheckedButton btOval;
        private PropertyGridCheckedButton btSquare;
        private PropertyGridCheckedButton btStealth;
        private PropertyGridCheckedButton btNone;

        /// <summary>
        /// Makes the seven buttons behave as a radio group. A click that checks a button clears all
        /// seven, maps the sender to its StiCapStyle, re-checks only that button and writes the
        /// cap. Unchecking events are ignored, and any sender not matched earlier falls to None.
        /// </summary>
        private void btStyle_Checked(StiToggleButtonBase sender, EventArgs e)
        {
            if (this.Lock || !sender.IsChecked) return;
            // Each IsChecked assignment below can raise CheckedChanged on another button; while
            // Lock is set those re-entrant calls return at the first line.
            this.Lock = true;

            btArrow.IsChecked = false;
            btDiamond.IsChecked = false;
            btOpen.IsChecked = false;
            btOval.IsChecked = false;
            btSquare.IsChecked = false;
            btStealth.IsChecked = false;
            btNone.IsChecked = false;

            if (sender == btArrow)
            {
                this.defaultValue.Style = StiCapStyle.Arrow;
                btArrow.IsChecked = true;
            }
            else if (sender == btDiamond)
            {
                this.defaultValue.Style = StiCapStyle.Diamond;
                btDiamond.IsChecked = true;
            }
            else if (sender == btOpen)
            {
                this.defaultValue.Style = StiCapStyle.Open;
                btOpen.IsChecked = true;
            }
            else if (sender == btOval)
            {
                this.defaultValue.Style = StiCapStyle.Oval;
                btOval.IsChecked = true;
            }
            else if (sender == btSquare)
            {
                this.defaultValue.Style = StiCapStyle.Square;
                btSquare.IsChecked = true;
            }
            else if (sender == btStealth)
            {
                this.defaultValue.Style = StiCapStyle.Stealth;
                btStealth.IsChecked = true;
            }
            else
            {
                this.defaultValue.Style = StiCapStyle.None;
                btNone.IsChecked = true;
            }

            // Lock is cleared before writing, so later clicks are handled again.
            this.Lock = false;
            SetNewValue(null);
        }

        #endregion

        #region Methods
        /// <summary>
        /// The value argument is not used. defaultValue is written through reflection to the
        /// property named propertyName, and the property is looked up on each object's own runtime
        /// type.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            int index = -1;

            while (++index < objs.Length)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);

                pi.SetValue(objs[index], this.defaultValue, null);
            }

            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        /// <summary>
        /// The value is read from the first selected object; with several objects selected that
        /// value is shown for all of them.
        /// </summary>
        private void GetDefaultValue()
        {
            // With no objects selected, the method returns and defaultValue keeps whatever it held
            // before.
            if (objs.Length == 0) return;
            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);

            this.defaultValue = (StiCap)pi.GetValue(objs[0], null);
        }

        /// <summary>
        /// Builds the style row: seven 20x16 image buttons in a horizontal panel, placed in column
        /// 1 of the given grid. It reads defaultValue.Style, so the cap must be loaded first.
        /// </summary>
        private void CreateStyles(System.Windows.Controls.Grid grid)
        {
            StackPanel panel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            panel.SetValue(Grid.ColumnProperty, 1);

            btArrow = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapArrow),
                Width = 20,
                Height = 16,
                Margin = new Thickness(3, 0, 1, 0)
            };

            btDiamond = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapDiamond),
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            btOpen = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapOpen),
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            btOval = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapOval),
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            btSquare = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapSquare),
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            btStealth = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapStealth),
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            btNone = new PropertyGridCheckedButton()
            {
                Content = propertyGrid.GetImageControl(StiPropertyGridImage.CapNone),
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0)
            };

            // The initial check mirrors the current style, and any style not matched earlier
            // checks the Stealth button.
            if (this.defaultValue.Style == StiCapStyle.Arrow)
                btArrow.IsChecked = true;

            else if (this.defaultValue.Style == StiCapStyle.Diamond)
                btDiamond.IsChecked = true;
                
            else if (this.defaultValue.Style == StiCapStyle.None)
                btNone.IsChecked = true;

            else if (this.defaultValue.Style == StiCapStyle.Open)
                btOpen.IsChecked = true;

            else if (this.defaultValue.Style == StiCapStyle.Oval)
                btOval.IsChecked = true;

            else if (this.defaultValue.Style == StiCapStyle.Square)
                btSquare.IsChecked = true;

            else
                btStealth.IsChecked = true;

            // Handlers are attached only after the initial IsChecked was set, so presetting the
            // state never runs btStyle_Checked or writes to the objects.
            btArrow.CheckedChanged += btStyle_Checked;
            btDiamond.CheckedChanged += btStyle_Checked;
            btOpen.CheckedChanged += btStyle_Checked; 
            btOval.CheckedChanged += btStyle_Checked;
            btSquare.CheckedChanged += btStyle_Checked;
            btStealth.CheckedChanged += btStyle_Checked;
            btNone.CheckedChanged += btStyle_Checked;

            panel.Children.Add(btArrow);
            panel.Children.Add(btDiamond);
            panel.Children.Add(btOpen);
            panel.Children.Add(btOval);
            panel.Children.Add(btSquare);
            panel.Children.Add(btStealth);
            panel.Children.Add(btNone);

            grid.Children.Add(panel);
        }

        /// <summary>
        /// Builds the Color, Fill, Height, Style and Width rows. Each row is an 18-high grid from
        /// the base class with its editor in column 1. Every editor starts from defaultValue, which
        /// the expand handler loads before calling this method.
        /// </summary>
        private void CreateEditor(StackPanel panel)
        {
            Grid grid = base.AddGrid("Color", 18);

            PropertyGridColorButton colorButton = new PropertyGridColorButton { Margin = new Thickness(3, 0, 2, 0) };
            colorButton.SetValue(Grid.ColumnProperty, 1);
            // The colour is converted from the cap's GDI colour to a WPF brush here, and back to a
            // GDI colour when the user picks a new one.
            colorButton.SelectedBrush = new SolidColorBrush(this.defaultValue.Color.ToWpfColor());
            colorButton.SelectedColorChanged += (sender, e) =>
            {
                this.defaultValue.Color = e.Color.ToGdiColor();
                SetNewValue(null);
            };

            grid.Children.Add(colorButton);
            panel.Children.Add(grid);

            grid = base.AddGrid("Fill", 18);
            PropertyGridCheckBox fillCheckBox = new PropertyGridCheckBox();
            fillCheckBox.SetValue(Grid.ColumnProperty, 1);
            fillCheckBox.IsChecked = this.defaultValue.Fill;
            fillCheckBox.CheckedChanged += fillCheckBox_CheckedChanged;

            grid.Children.Add(fillCheckBox);
            panel.Children.Add(grid);

            grid = base.AddGrid("Height", 18);
            PropertyGridTextBox heightTextBox = new PropertyGridTextBox();
            heightTextBox.SetValue(Grid.ColumnProperty, 1);
            heightTextBox.Text = this.defaultValue.Height.ToString();
            // Height is committed when the box loses focus. Text that is not an int, such as "1.5"
            // or "abc", is replaced with the current height and an error is shown. A parsed value
            // equal to the current height writes nothing.
            heightTextBox.LostFocus += (sender, e) =>
            {
                PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
                int value = 0;
                if (!int.TryParse(textBox.Text, out value))
                {
                    textBox.Text = this.defaultValue.Height.ToString();
                    StiPropertyGridHelper.ShowError(this);
                }
                else
                {
                    if (this.defaultValue.Height != value)
                    {
                        this.defaultValue.Height = value;
                        SetNewValue(null);
                    }
                }
            };

            grid.Children.Add(heightTextBox);
            panel.Children.Add(grid);

            #region LineStyle
            grid = base.AddGrid("Style", 18);
            CreateStyles(grid);
            panel.Children.Add(grid);
            #endregion

            grid = AddGrid("Width", 18);
            PropertyGridTextBox widthTextBox = new PropertyGridTextBox();
            widthTextBox.SetValue(Grid.ColumnProperty, 1);
            widthTextBox.Text = this.defaultValue.Width.ToString();
            // Same commit rule as height: invalid text reverts and shows an error, and an
            // unchanged value writes nothing.
            widthTextBox.LostFocus += (sender, e) =>
            {
                PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
                int value = 0;
                if (!int.TryParse(textBox.Text, out value))
                {
                    textBox.Text = this.defaultValue.Width.ToString();
                    StiPropertyGridHelper.ShowError(this);
                }
                else
                {
                    if (this.defaultValue.Width != value)
                    {
                        this.defaultValue.Width = value;
                        SetNewValue(null);
                    }
                }
            };

            grid.Children.Add(widthTextBox);
            panel.Children.Add(grid);
        }

        private void Initialize()
        {
            // The header is the localized property name, and the content stays empty until the
            // first expansion builds it.
            PropertyGridExpander expander = new PropertyGridExpander
            {
                Margin = new Thickness(2), 
                Header = StiPropertyGridHelper.GetLocalizeProperty(propertyName)
            };
            expander.ExpandedChanged += expander_ExpandedChanged;
            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion

        public StiCapProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage,
            bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Initialize();
        }
    }
}
