/*
 * Edits the interaction settings held in the "Interaction" property of every selected object,
 * shown as a collapsible row in the property grid. The editor rows are built only the first time
 * the expander opens, and building reads the interaction from the first selected object into a
 * working instance. Check boxes, text boxes, the expression editor and the page picker all change
 * that working instance. Each change is pushed back by assigning a clone of it to the same-named
 * property on each selected object. Control Tags carry member names that reflection resolves on
 * StiSeriesInteraction, so every Tag string must match a real member name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.SLDesign;
using Stimulsoft.Report.SLDesign.PropertyGrid;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSeriesInteractionProperty : StiProperty
    {		
		#region Fields
		/// <summary>
		/// Working interaction that all editors change, read from the first selected object by
		/// CheckValue and copied out to every object by SetNewValue.
		/// </summary>
		StiSeriesInteraction defaultInteraction;       
		#endregion

		#region Methods
        #region Event
        /// <summary>
        /// Builds the editor lazily: nothing happens on collapse, and the IsBuild flag stops a
        /// second expansion from building the rows again and losing the handlers already wired.
        /// </summary>
        private void expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {		
			var expander = (PropertyGridExpander)sender;
			if (!expander.IsExpanded || expander.IsBuild) return;

			expander.IsBuild = true;

			var panel = new StackPanel();			    
			this.CreateEditor(panel);
			
			expander.Content = panel;
		}      
        
        /// <summary>
        /// The check box Tag names a bool member of the interaction, so one handler serves all
        /// three check boxes; the new state is set by reflection and then pushed to every object.
        /// </summary>
        private void checkBox_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {            
            var name = (string)((FrameworkElement)sender).Tag;
            var prop = typeof(StiSeriesInteraction).GetProperty(name);            
            prop.SetValue(this.defaultInteraction, sender.IsChecked, null);
            this.SetNewValue(null);
        }

        /// <summary>
        /// The picker gets the working instance itself, and the closed handler reads DrillDownPage
        /// back from it to refresh the text box.
        /// </summary>
        private void btnDrillDownPage_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiInteractionDrillDownPageSelectWindow(this.defaultInteraction);            
            window.Closed += new EventHandler(InteractionDrillDownPageSelectWindow_Closed);
            window.Show();
        }

        /// <summary>
        /// Kept as a field because the picker's closed handler has to update this text box after
        /// CreateEditor has returned.
        /// </summary>
        private PropertyGridTextBox tbDrillDownPage;
        private void InteractionDrillDownPageSelectWindow_Closed(object sender, EventArgs e)
        {
            var window = (StiWindow)sender;
            // Only an accepted dialog refreshes the text and pushes the value; focus goes back to
            // the designer whether the dialog was accepted or cancelled.
            if (window.DialogResult)
            {                
                // Shows the page name, or the localized "not assigned" text in brackets when no
                // page is set.
                this.tbDrillDownPage.Text = this.defaultInteraction.DrillDownPage != null ? this.defaultInteraction.DrillDownPage.Name : "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
                this.SetNewValue(null);
            }
            this.DesignerResetFocus();
        }

        /// <summary>
        /// Commits an expression text box only on Enter, and every other key is left alone. The Tag
        /// gives the member name, and the StiExpression found there is changed in place. Nothing is
        /// pushed when the text equals the current Value, so pressing Enter with no edit writes
        /// nothing to the objects.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                var textBox = (PropertyGridTextBox)sender;
                var name = (string)((FrameworkElement)textBox).Tag;
                var prop = typeof(StiSeriesInteraction).GetProperty(name);
                var expr = (StiExpression)prop.GetValue(this.defaultInteraction, null);
                if (textBox.Text != expr.Value)
                {
                    expr.Value = textBox.Text;
                    this.SetNewValue(null);
                }
            }
        }

        /// <summary>
        /// Two-step lookup: the button Tag holds its text box, and the text box Tag holds the
        /// member name. The expression editor opens on the current expression value, and the window
        /// Tag carries the text box so the closed handler can find the field to update.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            var button = (PropertyGridButton)sender;
            var textBox = (PropertyGridTextBox)((FrameworkElement)button).Tag;
            var name = (string)((FrameworkElement)textBox).Tag;
            var prop = typeof(StiSeriesInteraction).GetProperty(name);
            var expr = (StiExpression)prop.GetValue(this.defaultInteraction, null);
            var window = new StiSLTextEditorWindow(this.propertyGrid.DesignerControl.Report, 
                                                   this.propertyGrid.DesignerControl,
                                                   expr.Value, 
                                                   StiCodeEditorMode.EditorText);
            ((FrameworkElement)window).Tag = textBox;
            window.Closed += new EventHandler(editorWindow_Closed);
            window.Show();
        }

        /// <summary>
        /// On accept, the text box and the expression in the working instance both get the editor's
        /// text before the push, so the field and the objects match.
        /// </summary>
        private void editorWindow_Closed(object sender, EventArgs e)
        {
            var window = (StiSLTextEditorWindow)sender;
            if (window.DialogResult)
            {
                var textBox = (PropertyGridTextBox)((FrameworkElement)window).Tag;
                var name = (string)((FrameworkElement)textBox).Tag;
                var prop = typeof(StiSeriesInteraction).GetProperty(name);
                var expr = (StiExpression)prop.GetValue(this.defaultInteraction, null);
                textBox.Text = window.TextValue;
                expr.Value = window.TextValue;
                this.SetNewValue(null);
            }
            this.DesignerResetFocus();
        }
        #endregion
        /// <summary>
        /// The argument is ignored, and the working instance is the source of the value. For each
        /// selected object the property named by propertyName is looked up on that object's runtime
        /// type and given its own Clone() result. With three objects selected, three separate
        /// clones are assigned, so no two objects share one interaction instance.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < this.objs.Length; index++)
            {
                Type type = this.objs[index].GetType();				
                PropertyInfo prop = type.GetProperty(this.propertyName);                
                prop.SetValue(this.objs[index], this.defaultInteraction.Clone(), null);
            }			
        }
        
        /// <summary>
        /// Reads only objs[0]. With several objects selected, the editor shows the first object's
        /// values, and any commit overwrites every object with them.
        /// </summary>
        private void CheckValue()
		{
            Type type = this.objs[0].GetType();
            PropertyInfo prop = type.GetProperty(this.propertyName);
            this.defaultInteraction = (StiSeriesInteraction)prop.GetValue(this.objs[0], null);
		}
		
		/// <summary>
		/// Adds one row per setting in a fixed order. The label comes from AddGrid with height 18,
		/// and the editor sits in column 1. CheckValue must run first, because every initial value
		/// is read from defaultInteraction.
		/// </summary>
		private void CreateEditor(StackPanel expanderContent)
		{		
			this.CheckValue();
            Grid grid;

            // The Tag here must equal the bool member name that checkBox_CheckedChanged sets by
            // reflection.
            grid = this.AddGrid("AllowSeries", 18);			
			PropertyGridCheckBox checkBox = new PropertyGridCheckBox();
            ((FrameworkElement)checkBox).Tag = "AllowSeries";			
			checkBox.SetValue(Grid.ColumnProperty, 1);
            checkBox.IsChecked = this.defaultInteraction.AllowSeries;
			checkBox.CheckedChanged += new StiCheckedChangedEventHandler(checkBox_CheckedChanged);
			grid.Children.Add(checkBox);
			expanderContent.Children.Add(grid);

            grid = this.AddGrid("AllowSeriesElements", 18);
            checkBox = new PropertyGridCheckBox();
            ((FrameworkElement)checkBox).Tag = "AllowSeriesElements";
            checkBox.SetValue(Grid.ColumnProperty, 1);
            checkBox.IsChecked = this.defaultInteraction.AllowSeriesElements;
            checkBox.CheckedChanged += new StiCheckedChangedEventHandler(checkBox_CheckedChanged);
            grid.Children.Add(checkBox);
            expanderContent.Children.Add(grid);

            grid = this.AddGrid("DrillDownEnabled", 18);
            checkBox = new PropertyGridCheckBox();
            ((FrameworkElement)checkBox).Tag = "DrillDownEnabled";
            checkBox.SetValue(Grid.ColumnProperty, 1);
            checkBox.IsChecked = this.defaultInteraction.DrillDownEnabled;
            checkBox.CheckedChanged += new StiCheckedChangedEventHandler(checkBox_CheckedChanged);
            grid.Children.Add(checkBox);
            expanderContent.Children.Add(grid);

            // Read-only, because DrillDownPage changes only through the picker window that the
            // button beside it opens.
            grid = this.AddGrid("DrillDownPage", 18);
            this.tbDrillDownPage = new PropertyGridTextBox();
            this.tbDrillDownPage.SetValue(Grid.ColumnProperty, 1);            
            this.tbDrillDownPage.IsReadOnly = true;
            this.tbDrillDownPage.Text = this.defaultInteraction.DrillDownPage != null ? this.defaultInteraction.DrillDownPage.Name : "[" + StiLocalization.Get("Report", "NotAssigned") + "]";            
            var btnDrillDownPage = new PropertyGridButton();
            btnDrillDownPage.SetValue(Grid.ColumnProperty, 1);
            btnDrillDownPage.Click += new RoutedEventHandler(btnDrillDownPage_Click);
            grid.Children.Add(this.tbDrillDownPage);
            grid.Children.Add(btnDrillDownPage);
            expanderContent.Children.Add(grid);

            grid = this.AddGrid("DrillDownReport", 18);
            var tbDrillDownReport = new PropertyGridTextBox();
            tbDrillDownReport.SetValue(Grid.ColumnProperty, 1);
            tbDrillDownReport.Text = this.defaultInteraction.DrillDownReport;
            // Unlike the expression rows, this field commits on Enter even when the text is
            // unchanged, and it writes the plain string member directly.
            tbDrillDownReport.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    e.Handled = true;
                    this.defaultInteraction.DrillDownReport = tbDrillDownReport.Text;
                    this.SetNewValue(null);
                }
            };
            grid.Children.Add(tbDrillDownReport);
            expanderContent.Children.Add(grid);

            // These rows are separate property editors built on the selected objects and the named
            // properties, so their edits do not pass through defaultInteraction.
            expanderContent.Children.Add(new StiDataColumnProperty(this.propertyGrid, this.objs, "HyperlinkDataColumn", true));
            expanderContent.Children.Add(new StiDataColumnProperty(this.propertyGrid, this.objs, "TagDataColumn", true));
            expanderContent.Children.Add(new StiDataColumnProperty(this.propertyGrid, this.objs, "ToolTipDataColumn", true));

            // Expression rows from here to the end share one pattern: the text box Tag is the
            // member name that textBox_KeyDown and button_Click resolve, and the button Tag is the
            // text box.
            grid = this.AddGrid("Hyperlink", 18);
            var textBox = new PropertyGridTextBox();
            ((FrameworkElement)textBox).Tag = "Hyperlink";			
			textBox.SetValue(Grid.ColumnProperty, 1);			
            textBox.Text = this.defaultInteraction.Hyperlink.Value;
            textBox.KeyDown +=new KeyEventHandler(this.textBox_KeyDown);
			var button = new PropertyGridButton();
            ((FrameworkElement)button).Tag = textBox;
			button.SetValue(Grid.ColumnProperty, 1);
			button.Click += new RoutedEventHandler(this.button_Click);
			grid.Children.Add(textBox);
			grid.Children.Add(button);			
			expanderContent.Children.Add(grid);

            grid = this.AddGrid("Tag", 18);
            textBox = new PropertyGridTextBox();
            ((FrameworkElement)textBox).Tag = "Tag";
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = this.defaultInteraction.Tag.Value;
            textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            button = new PropertyGridButton();
            ((FrameworkElement)button).Tag = textBox;
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(this.button_Click);
            grid.Children.Add(textBox);
            grid.Children.Add(button);
            expanderContent.Children.Add(grid);

            grid = this.AddGrid("ToolTip", 18);
            textBox = new PropertyGridTextBox();
            ((FrameworkElement)textBox).Tag = "ToolTip";
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = this.defaultInteraction.ToolTip.Value;
            textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            button = new PropertyGridButton();
            ((FrameworkElement)button).Tag = textBox;
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(this.button_Click);
            grid.Children.Add(textBox);
            grid.Children.Add(button);
            expanderContent.Children.Add(grid);

            grid = this.AddGrid("ListOfHyperlinks", 18);
            textBox = new PropertyGridTextBox();
            ((FrameworkElement)textBox).Tag = "ListOfHyperlinks";
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = this.defaultInteraction.ListOfHyperlinks.Value;
            textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            button = new PropertyGridButton();
            ((FrameworkElement)button).Tag = textBox;
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(this.button_Click);
            grid.Children.Add(textBox);
            grid.Children.Add(button);
            expanderContent.Children.Add(grid);

            grid = this.AddGrid("ListOfTags", 18);
            textBox = new PropertyGridTextBox();
            ((FrameworkElement)textBox).Tag = "ListOfTags";
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = this.defaultInteraction.ListOfTags.Value;
            textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            button = new PropertyGridButton();
            ((FrameworkElement)button).Tag = textBox;
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(this.button_Click);
            grid.Children.Add(textBox);
            grid.Children.Add(button);
            expanderContent.Children.Add(grid);

            grid = this.AddGrid("ListOfToolTips", 18);
            textBox = new PropertyGridTextBox();
            ((FrameworkElement)textBox).Tag = "ListOfToolTips";
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = this.defaultInteraction.ListOfToolTips.Value;
            textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            button = new PropertyGridButton();
            ((FrameworkElement)button).Tag = textBox;
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(this.button_Click);
            grid.Children.Add(textBox);
            grid.Children.Add(button);
            expanderContent.Children.Add(grid);
		}

        /// <summary>
        /// The expander is the whole content of the row, headed by the localized property name.
        /// Editor rows are added later, by expander_ExpandedChanged.
        /// </summary>
        private void Initialize()
        {
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            var expander = new PropertyGridExpander();
            expander.Margin = new Thickness(0, 1, 2, 1);
            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
            expander.ExpandedChanged += new RoutedEventHandler(expander_ExpandedChanged);
            this.Content = expander;        
        }
        #endregion
        /// <summary>
        /// "Interaction" becomes propertyName, which CheckValue and SetNewValue use by reflection
        /// to read and write the selected objects.
        /// </summary>
        public StiSeriesInteractionProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Interaction")
		{
            this.Initialize();
		}
    }
}
