/*
 * Panel row that shows a variable's category as a collapsible category box header, at one and a
 * half times the default parameter height, and exposes the variable through IStiVariableControl.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    [ToolboxItem(false)]
    public partial class StiCategoryItemControl : UserControl, IStiVariableControl
    {
        #region Properties
        public StiVariable Variable { get; }
        #endregion

        #region Constructors
        public StiCategoryItemControl(StiVariable variable)
        {
            InitializeComponent();

            Variable = variable;

            // The cast truncates, so an odd default height loses the half pixel.
            Height = (int)(StiUX.DefaultParameterHeight * 1.5);

            labelCategory.Text = variable.Category;
        }
        #endregion
    }
}
