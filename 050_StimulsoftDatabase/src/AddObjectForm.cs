using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The dialog that adds database objects to the active query: it lists the tables, views and
    /// procedures of the metadata (as the query builder's AddObjectFormOptions say), and Add puts the
    /// chosen ones on the diagram with their foreign-key links.
    /// </summary>
    public class AddObjectForm : StiForm
    {
        #region Fields
        private readonly QueryBuilder queryBuilder;
        private readonly MetadataContainer metadataContainer;
        private readonly ListView listObjects;
        #endregion

        #region Methods
        /// <summary>
        /// Fills the list again with the objects that the options show.
        /// </summary>
        private void FillObjects()
        {
            var options = queryBuilder.AddObjectFormOptions;
            listObjects.BeginUpdate();
            try
            {
                listObjects.Items.Clear();
                for (int index = 0; index < metadataContainer.Count; index++)
                {
                    var metadataObject = metadataContainer[index];
                    if (!metadataContainer.IsMetadataObjectVisible(metadataObject)) continue;

                    int imageIndex;
                    if (metadataObject is MetadataTable)
                    {
                        if (!options.ShowTables) continue;
                        imageIndex = options.ImageIndexTables;
                    }
                    else if (metadataObject is MetadataView)
                    {
                        if (!options.ShowViews) continue;
                        imageIndex = options.ImageIndexViews;
                    }
                    else if (metadataObject is MetadataProcedure)
                    {
                        if (!options.ShowProcedures) continue;
                        imageIndex = options.ImageIndexProcs;
                    }
                    else continue;

                    listObjects.Items.Add(new ListViewItem(metadataObject.FullNameStrNotQuoted, imageIndex) { Tag = metadataObject });
                }
            }
            finally
            {
                listObjects.EndUpdate();
            }
        }

        private void ApplyOptions()
        {
            var options = queryBuilder.AddObjectFormOptions;
            listObjects.View = options.ListViewStyle;
            listObjects.SmallImageList = options.ImageListSmall;
            listObjects.LargeImageList = options.ImageListLarge;
            this.StartPosition = options.Position;
            this.MinimumSize = options.MinimumSize;
            this.Size = new Size(options.Width, options.Height);
        }

        /// <summary>
        /// Called when the query builder's AddObjectFormOptions change.
        /// </summary>
        public void NotifyOptionsChanged(object sender, EventArgs e)
        {
            ApplyOptions();
            FillObjects();
        }

        private void AddSelected()
        {
            var unionSubQuery = queryBuilder.ActiveSubQuery?.ActiveUnionSubquery;
            if (unionSubQuery == null) return;

            foreach (ListViewItem item in listObjects.SelectedItems)
            {
                var metadataObject = (MetadataObject)item.Tag;
                if (metadataObject is MetadataProcedure)
                    unionSubQuery.AddStoredProc(metadataObject.FullNameStr, metadataObject.NameStrNotQuoted + "_");
                else
                    unionSubQuery.AddObjectWithFK(metadataObject.FullNameStr, "");
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            FillObjects();
        }
        #endregion

        public AddObjectForm(QueryBuilder queryBuilder, MetadataContainer metadataContainer)
        {
            this.queryBuilder = queryBuilder;
            this.metadataContainer = metadataContainer;

            this.Text = StiLocalization.Get("QueryBuilder", "AddObject");
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            listObjects = new ListView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true };
            listObjects.Columns.Add(StiLocalization.Get("PropertyMain", "Name"), 300);
            listObjects.DoubleClick += (sender, e) => AddSelected();

            var buttonAdd = new Button { Text = StiLocalization.Get("QueryBuilder", "Add"), Anchor = AnchorStyles.Right | AnchorStyles.Top, Size = new Size(75, 24) };
            var buttonClose = new Button { Text = StiLocalization.Get("Buttons", "Close"), Anchor = AnchorStyles.Right | AnchorStyles.Top, Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonAdd.Click += (sender, e) => AddSelected();
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Controls.Add(buttonAdd);

            this.Controls.Add(listObjects);
            this.Controls.Add(panelButtons);
            this.CancelButton = buttonClose;

            ApplyOptions();
        }
    }
}
