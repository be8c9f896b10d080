using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Design.Dashboard.Table;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.DataTransformation.Menu
{
    /// <summary>
    /// The sort and filter menu of a column of the data transformation editor: the table element's menu
    /// working on the transformation's own sorts, filters and actions.
    /// </summary>
    public class StiDataTransformationSortFilterActionMenu : StiTableElementSortFilterMenu
    {
        #region Properties
        public StiDataTransformation Transformation { get; set; }

        protected override IStiDesignerBase Designer => Transformation.Dictionary.Report.Designer;

        protected override IStiQueryObject QueryObject => Transformation;

        protected override List<StiDataSortRule> Sorts
        {
            get => Transformation.Sorts;
            set => Transformation.Sorts = value;
        }

        protected override List<string> ColumnKeys => Transformation.GetMeters()?.Select(m => m?.Key).Where(k => k != null).ToList();

        protected override List<StiDataFilterRule> Filters => Transformation.Filters;

        protected override List<StiDataActionRule> Actions => Transformation.Actions;

        protected override List<StiDataFilterRule> UserFilters => null;
        #endregion

        #region Events
        public event EventHandler ActionsChanged;
        #endregion

        #region Methods
        public void CreateItems(List<IStiMeter> meters, int columnIndex)
        {
            CreateItems(meters, columnIndex, null);
        }
        #endregion

        public StiDataTransformationSortFilterActionMenu(ContextMenuStrip menu, StiDataTransformation transformation, Form parentForm = null,
            StiDataTransformationRestrictions restrictions = StiDataTransformationRestrictions.None)
            : base(menu, null, parentForm, restrictions)
        {
            this.Transformation = transformation;
        }
    }
}
