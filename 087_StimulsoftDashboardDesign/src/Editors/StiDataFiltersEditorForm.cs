using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The data filters editor of an element: the list of its filter rules (the data filters, or the user's filters
    /// where it edits those), a column dropped from the dictionary adds a rule on it; each change is written back.
    /// </summary>
    public class StiDataFiltersEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly StiDataFilterListBox listBoxFilters;
        private readonly bool isUserFilterEditor;
        #endregion

        #region Properties
        public override bool IsAnyPresent => listBoxFilters.Items.Count > 0;
        #endregion

        #region Methods
        private List<StiDataFilterRule> ElementFilters
        {
            get => isUserFilterEditor ? (Element as IStiUserFilters)?.UserFilters : (Element as IStiDataFilters)?.DataFilters;
            set
            {
                if (isUserFilterEditor)
                {
                    if (Element is IStiUserFilters userFilters) userFilters.UserFilters = value;
                }
                else if (Element is IStiDataFilters dataFilters) dataFilters.DataFilters = value;
            }
        }

        public override void ReadPropertiesFromElement()
        {
            listBoxFilters.Items.Clear();
            listBoxFilters.AddItems(ElementFilters ?? new List<StiDataFilterRule>());
        }

        public override void WritePropertiesToElement()
        {
            ElementFilters = listBoxFilters.ToItems().Select(i => i.Filter).ToList();
        }

        /// <summary>
        /// The selected rule's column or expression has changed: the values entered for the former one no longer
        /// apply and are cleared.
        /// </summary>
        public void ClearLoadedFilterValues()
        {
            var filter = listBoxFilters.SelectedFilterItem?.Filter;
            if (filter == null) return;

            filter.Value = null;
            filter.Value2 = null;
            WritePropertiesToElement();
        }
        #endregion

        public StiDataFiltersEditorForm(StiElement element, bool isUserFilterEditor) : base(element)
        {
            this.isUserFilterEditor = isUserFilterEditor;
            Text = Loc.Get("PropertyMain", "DataFilters");
            ClientSize = new Size(240, 200);

            listBoxFilters = new StiDataFilterListBox { Dock = DockStyle.Fill, Editor = this };
            listBoxFilters.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(listBoxFilters);

            ReadPropertiesFromElement();
        }
    }
}
