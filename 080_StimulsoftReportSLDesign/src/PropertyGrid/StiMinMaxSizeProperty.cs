/*
 * Edits a SizeD property, named by propertyName, of the selected objects through a text box that
 * shows and accepts "width;height". The field defaultValue is the shared state. CheckValue loads
 * it once at start, the Enter handler replaces it with the parsed size, and SetNewValue ignores
 * its argument and writes that field to every selected object by reflection. After writing,
 * SetNewValue refreshes the report with the update flags given to the constructor. Text that
 * cannot be parsed puts the last stored size back in the box and shows an error.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiMinMaxSizeProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Holds the size being edited; with several objects selected it starts as SizeD.Empty
        /// rather than any object's size.
        /// </summary>
        private SizeD defaultValue;
        #endregion

        #region Methods
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                var textBox = (PropertyGridSizeTextBox)sender;

                // For example, "10;20" gives width 10 and height 20, while "15" sets both to 15.
                // Anything else, such as "1;2;3" or "abc", falls through to the error branch
                // below.
                var arr = textBox.Text.Split(';');
                if (arr != null)
                {
                    if (arr.Length == 1)
                    {
                        double width;
                        if (double.TryParse(arr[0], out width))
                        {
                            this.defaultValue.Width = this.defaultValue.Height = width;
                            // Only the single-number case rewrites the text, so "15" turns into
                            // "15;15"; typed "10;20" is left as entered.
                            textBox.Text = GetValueStr();
                            // The argument is ignored because defaultValue already holds the new
                            // size.
                            this.SetNewValue(null);
                            return;
                        }
                    }
                    else if (arr.Length == 2)
                    {
                        double width, height;
                        if (double.TryParse(arr[0], out width) && double.TryParse(arr[1], out height))
                        {
                            this.defaultValue.Width = width;
                            this.defaultValue.Height = height;
                            this.SetNewValue(null);
                            return;
                        }
                    }
                }
                // Reached on a wrong number of parts or a failed parse; defaultValue is still
                // unchanged here, so this restores the last stored size.
                textBox.Text = GetValueStr();
                StiPropertyGridHelper.ShowError(this);
            }
        }

        private string GetValueStr()
        {
            // Uses the same separator that the Enter handler splits on, so the shown text can be
            // re-entered unchanged, e.g. width 10 and height 20 give "10;20".
            return this.defaultValue.Width + ";" + this.defaultValue.Height;
        }

        /// <summary>
        /// Writes the same defaultValue to each selected object, then updates the report with the
        /// flags from the constructor.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                propertyInfo.SetValue(this.objs[index], this.defaultValue, null);
            }
            this.UpdateReport(this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, false);
        }

        /// <summary>
        /// A single selection reads its real size; several selected objects all start from
        /// SizeD.Empty, whatever their own sizes are.
        /// </summary>
        private void CheckValue()
        {
            if (this.objs.Length == 1)
            {
                Type type = this.objs[0].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                this.defaultValue = (SizeD)propertyInfo.GetValue(this.objs[0], null);
            }
            else this.defaultValue = SizeD.Empty;
        }

        private void Initialize()
        {
            var grid = this.CreateGrid(22);

            // Must run before GetValueStr below so the text box shows the loaded size.
            this.CheckValue();

            var txt = new PropertyGridSizeTextBox();
            txt.Margin = new Thickness(3, 0, 2, 0);
            txt.Text = this.GetValueStr();
            txt.KeyDown += new KeyEventHandler(textBox_KeyDown);
            txt.SetValue(Grid.ColumnProperty, 1);

            grid.Children.Add(txt);
        }
        #endregion

        #region Properties override
        #endregion

        #region Methods override
        #endregion

        #region Constructors
        public StiMinMaxSizeProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Initialize();
        }
        #endregion
    }
}
