/*
 * Edits a dashboard element's user sort rules through a list box. The constructor connects the
 * list box to the designer and to this form, loads the element's sorts into it and sets the title.
 * Any edit in the list box raises ElementsChanged, which writes the whole list back to the element
 * and then refreshes the element view and the panel. When this same element is changed elsewhere,
 * the list is reloaded and its first item is selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Annotations;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Data;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Design.Editors
{
    public partial class StiDataSortEditorForm : StiElementEditorForm
    {
        #region IStiInplaceEditor
        /// <summary>
        /// Null when Element does not implement IStiUserSorts; reading and writing use it without a
        /// check, so the element must implement that interface.
        /// </summary>
        internal IStiUserSorts DataSortElement => Element as IStiUserSorts;

        /// <summary>
        /// Null when no item is selected.
        /// </summary>
        internal StiDataSortRule DataSort => listBoxSort.SelectedSortItem?.Sort;

        internal bool IsKeysPresent => listBoxSort.Items.Count > 0;

        public override bool IsAnyPresent => IsKeysPresent;

        public override bool AllowResize => false;
        #endregion

        #region Localize Manager
        public override void Localize()
        {
            LocalizeInternal();
            this.listBoxSort.Invalidate();
        }

        private void LocalizeInternal()
        {
            this.Text = Loc.Get("PropertyMain", "Sort");
        }
        #endregion

        #region Methods
        protected override void OnGlobalElementChanged(object sender, EventArgs e)
        {
            #region Alerady global (while form show)
            // Changes to other elements are ignored; only the element this form edits triggers a
            // reload.
            if (sender != this.Element)
                return;
            #endregion
            
            ReadPropertiesFromElement();

            listBoxSort.SelectedSortItem = listBoxSort.FirstItem();
        }

        public override void ReadPropertiesFromElement()
        {
            ReadFiltersPropertiesFromElement();
        }

        private void ReadFiltersPropertiesFromElement()
        {
            // Clearing and refilling happen between BeginUpdate and EndUpdate, so the list box
            // does not redraw for each item.
            this.listBoxSort.BeginUpdate();

            this.listBoxSort.Items.Clear();

            this.listBoxSort.AddItems(this.DataSortElement.UserSorts);
            this.listBoxSort.SelectFirstItem();

            this.listBoxSort.EndUpdate();
        }

        public override void WritePropertiesToElement()
        {
            WriteFiltersPropertiesToElement();
            RefreshElementView();
        }

        private void WriteFiltersPropertiesToElement()
        {
            // The list order becomes the rule order, and the element receives a new list that
            // replaces all of its previous sorts.
            DataSortElement.UserSorts = listBoxSort.ToItems().Select(t => t.Sort).ToList();
        }

        protected override void AttachEvents()
        {
            base.AttachEvents();

            AttachEventsToKeys();
        }

        private void AttachEventsToKeys()
        {
            this.listBoxSort.ElementsChanged += (a, b) =>
            {
                // The element is written before the panel refresh, so the panel reflects the
                // updated sorts.
                WritePropertiesToElement();

                RefreshUiPanel();
            };

            this.listBoxSort.ElementsDragEnter += (a, b) =>
            {
                ResetComponentHighlights();
            };

            this.listBoxSort.ElementsDragDrop += (a, b) =>
            {
                // The table check runs only when no data column is being dragged, and neither
                // result changes the steps that follow.
                if (!StiDragDropColumnHelper.IsDataColumnDragged(this.Designer))
                {
                    StiDragDropColumnHelper.IsTableElementDragged(this.Designer);
                }

                ResetComponentHighlights();

                RefreshUiPanel();
            };

            this.listBoxSort.ElementsSelectedChanged += (a, b) =>
            {
                this.Element.Select();
                RefreshUiPanel();
            };
        }

        public override void RefreshUiPanel()
        {
            // LockRefresh makes a refresh that is triggered during another refresh return at once;
            // the finally block clears it even if a calculation throws.
            if (this.LockRefresh) return;

            this.LockRefresh = true;
            this.SuspendLayout();

            try
            {
                this.LockRefresh = true;

                CalculateWindowHeight();
                CalculateWindowPosition();

                this.LockRefresh = false;
            }
            finally
            {
                this.ResumeLayout();
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// Left empty, so RefreshUiPanel does not change the window height.
        /// </summary>
        protected override void CalculateWindowHeight()
        {
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DataFilteringFilters);
        }
        #endregion

        /// <summary>
        /// Passes a null element to the main constructor.
        /// </summary>
        public StiDataSortEditorForm()
            : this(null)
        {
        }

        public StiDataSortEditorForm(StiElement element) : base(element)
        {
            this.InitializeComponent();

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;
            
            // Only direct child controls are searched, which here finds listBoxSort; it gets the
            // designer, a link back to this form and permission to hold multiple elements.
            foreach (var listBox in this.Controls.Cast<Control>().Where(c => c is StiDataSortListBox).Cast<StiDataSortListBox>())
            {
                listBox.Designer = this.Designer;
                listBox.Editor = this;
                listBox.AllowMultipleElements = true;
            }

            // Items are loaded only after the list box has its Designer and Editor set.
            this.ReadPropertiesFromElement();
            this.LocalizeInternal();

            this.ActivateDictionaryPanel();
        }
    }
}
