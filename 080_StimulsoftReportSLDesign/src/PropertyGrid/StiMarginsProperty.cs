/*
 * Edits the "Margins" property of the selected objects as one text in the form
 * Left;Right;Top;Bottom. On Enter the text is parsed into the working StiMargins held in
 * defaulMargins, and SetNewValue then writes that to every object through reflection and refreshes
 * the report. Text that does not parse is reverted and an error is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.SL;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiMarginsProperty : StiProperty
    {

        #region Fields
        /// <summary>
        /// Working margins shown in the box and edited before being written out; GetValueStr
        /// formats them for display.
        /// </summary>
        private StiMargins defaulMargins;        
        #endregion
        
        #region Methods.Events
        private void textBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                PropertyGridSizeTextBox textBox = (PropertyGridSizeTextBox)sender;
                // Splits on semicolons: one part sets all four sides, four parts set each side
                // separately, and any other count fails.
                string[] vals = textBox.Text.Split(new char[] { ';' });
                if (vals != null)
                {
                    if (vals.Length == 1)
                    {
                        double parsed;
                        // A single value such as "5" sets every side to 5, and the box is
                        // rewritten as "5;5;5;5" to show the expanded form.
                        if (double.TryParse(vals[0], out parsed))
                        {
                            this.defaulMargins.Left = parsed;
                            this.defaulMargins.Top = parsed;
                            this.defaulMargins.Right = parsed;
                            this.defaulMargins.Bottom = parsed;
                            textBox.Text = this.GetValueStr();
                            this.SetNewValue(null);
                            return;
                        }
                    }
                    else
                    {
                        double left;
                        double right;
                        double top;
                        double bottom;
                        // All four parts are parsed into locals before any side is assigned, so
                        // one bad part leaves the margins untouched. The order is left, right,
                        // top, bottom, so "1;2;3;4" gives Left 1, Right 2, Top 3 and Bottom 4.
                        if (vals.Length == 4 && double.TryParse(vals[0], out left) && double.TryParse(vals[1], out right) && double.TryParse(vals[2], out top) && double.TryParse(vals[3], out bottom))
                        {
                            this.defaulMargins.Left = left;
                            this.defaulMargins.Right = right;
                            this.defaulMargins.Top = top;
                            this.defaulMargins.Bottom = bottom;
                            this.SetNewValue(null);
                            return;
                        }
                    }
                }
                // Reached on a parse failure or on a part count other than one or four; the box
                // shows the stored margins again.
                textBox.Text = this.GetValueStr();
                StiPropertyGridHelper.ShowError(this);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Uses the same left, right, top, bottom order that the parser expects, so the text shown
        /// can be submitted back unchanged.
        /// </summary>
        private string GetValueStr()
        {
            return this.defaulMargins.Left.ToString() + ";" + this.defaulMargins.Right.ToString() + ";" + this.defaulMargins.Top.ToString() + ";" + this.defaulMargins.Bottom.ToString();
        }

        /// <summary>
        /// The value argument is not read; the data comes from defaulMargins, and each object is
        /// given the result of Clone() rather than the working instance itself.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type objType = this.objs[index].GetType();
                objType.GetProperty(propertyName).SetValue(objs[index], this.defaulMargins.Clone() as StiMargins, null);
            }
            // When the only object is a page, the update is not limited to components.
            bool isPage = this.objs.Length == 1 && this.objs[0] is StiPage;
            this.UpdateReport(true, !isPage && updateOnlyComponents, false, false);            
        }

        private void CheckValue()
        {
            if (this.objs.Length == 1)
            {
                Type objType = this.objs[0].GetType();
                this.defaulMargins = objType.GetProperty(this.propertyName).GetValue(this.objs[0], null) as StiMargins;
                return;
            }
            // With several objects, the editor starts from a clone of StiMargins.Empty rather than
            // from any object's margins.
            this.defaulMargins = (StiMargins.Empty.Clone() as StiMargins);
        }

        private void Initialize()
        {
            Grid grid = this.CreateGrid(22);
            // Must run before GetValueStr, which dereferences defaulMargins.
            this.CheckValue();
            PropertyGridSizeTextBox tbValue = new PropertyGridSizeTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0),
                Text = this.GetValueStr()
            };
            tbValue.KeyDown += this.textBoxKeyDown;
            tbValue.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(tbValue);
        }
        #endregion

        #region Methods.Constructors
        public StiMarginsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Margins")
        {
            this.Initialize();
        }
        #endregion
    }
}
