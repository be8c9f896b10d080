/*
 * Shows a header and a wrapping panel of buttons for app databases, followed by an entry for a
 * blank apps database and, when StiWizardsCreater allows it, one for creating a database with AI.
 * SetNewDatabases replaces both Databases and Items, then calls Prepare. Prepare rebuilds the
 * button controls from Items, filtered by the select form's search text, and lays them out once
 * the control has a parent. A right-click on a database button records its PriviVelItem in
 * currentDatabaseItem and opens a Delete menu. The delete handler works on that recorded item and,
 * on success, rebuilds the panel from the shortened Databases list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    internal class StiAppCloudCategoryDatabaseSelectControl : StiCategoryDatabaseBase
    {
        #region Fields
        /// <summary>
        /// Created again on every Prepare call; it holds only the Delete item.
        /// </summary>
        private StiContextMenu contextMenu;
        private StiContextMenuItem itemDeleteDatabase;
        /// <summary>
        /// Set by a right-click in Button_MouseDown and read later by ItemDeleteDatabase_Click, so
        /// Delete always acts on the last database button that was right-clicked.
        /// </summary>
        private PriviVelItem currentDatabaseItem;
        private IContainer components;
        private StiHeaderPanel headerPanel;
        #endregion

        #region Constructor
        public StiAppCloudCategoryDatabaseSelectControl(PriviVelSelectForm selectForm, StiDbCategoryType category, StiAppsDatabase[] databases)
            : base(selectForm, category)
        {
            InitializeComponent();

            // In the designer the constructor stops here, so Databases stays null and Prepare
            // shows the loading label.
            if (this.DesignMode) return;

            this.headerPanel.Text = GetName();
            SetNewDatabases(databases);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null until SetNewDatabases first runs, then a list copied from the array passed to it;
        /// Prepare and PerformButtonsLayout treat null as "still loading".
        /// </summary>
        public List<StiAppsDatabase> Databases { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Tries three sources in order: the designer icon attribute on StiAppsDbDatabase, then a
        /// resource named after that type, and, if that lookup throws, the generic SQL database
        /// image.
        /// </summary>
        private Image GetDatabaseIcon()
        {
            var icon = StiDesignerIconAttribute.GetImage(typeof(StiAppsDbDatabase));
            if (icon != null) return icon;

            try
            {
                return StiReportDesignImages.GetImage("Dictionary." + typeof(StiAppsDbDatabase).Name, StiImageSize.Size32x32);
            }
            catch
            {
                return StiReportDesignImages.GetImage("Dictionary.StiSqlDatabase", StiImageSize.Size32x32);
            }
        }

        /// <summary>
        /// A null array yields an empty Databases list, which is not the null loading state, so
        /// only the creation entries are shown.
        /// </summary>
        public void SetNewDatabases(StiAppsDatabase[] databases)
        {
            Databases = new List<StiAppsDatabase>();

            var image = GetDatabaseIcon();

            Items.Clear();

            if (databases != null)
            {
                Databases.AddRange(databases);
                foreach (var db in databases)
                {
                    Items.Add(PriviVelItem.GetAppDatabase(SelectForm, db, image));
                }
            }

            // These entries are added after the database entries, so they are laid out last and
            // get the highest tab indexes.
            Items.Add(PriviVelItem.GetBlankAppsDbDatabase(SelectForm, "Blank apps database ", image));
            if (StiWizardsCreater.AllowCreateTablesWithAIWindow())
            {
                Items.Add(PriviVelItem.GetAppsDbDatabaseWithAI(SelectForm, "Create apps database with AI", image));
            }

            Prepare();
        }

        public override void Prepare()
        {
            SuspendLayout();

            // Removes the controls placed by the previous call so that repeated Prepare calls do
            // not stack duplicate buttons.
            if (currentButtons.Count > 0)
            {
                foreach (var button in currentButtons)
                {
                    Controls.Remove(button);
                }
                currentButtons.Clear();
            }

            // A new menu and item are built on each call, so the Click handler is attached only to
            // the newest item.
            this.itemDeleteDatabase = new StiContextMenuItem { Text = StiLocalization.Get("Buttons", "Delete") };
            this.itemDeleteDatabase.Click += ItemDeleteDatabase_Click;

            this.contextMenu = new StiContextMenu();
            this.contextMenu.Items.Add(this.itemDeleteDatabase);

            var filteredItems = new List<Control>();

            if (string.IsNullOrEmpty(SelectForm.SearchText))
            {
                foreach (var item in Items)
                {
                    Control control = item.GetControl(this);
                    // The handler is attached to every item's control, including the blank and AI
                    // entries; Button_MouseDown filters those out itself.
                    control.MouseDown += Button_MouseDown;
                    filteredItems.Add(control);
                }
            }
            else
            {
                // Case-insensitive substring match: a search for "Sales" keeps an item titled "my
                // sales db".
                var items = Items.Where(x => x.Text.ToLowerInvariant().Contains(SelectForm.SearchText.ToLowerInvariant()));
                foreach (var item in items)
                {
                    Control control = item.GetControl(this);
                    control.MouseDown += Button_MouseDown;
                    filteredItems.Add(control);
                }
            }

            currentButtons.AddRange(filteredItems);

            if (Databases == null)
            {
                // Shown only while Databases is null, and kept in currentButtons so the next
                // Prepare removes it.
                var labelLoad = new StiLabel
                {
                    Location = new System.Drawing.Point(StiScale.XXI(43), StiScaleUI.YYI(30)),
                    Size = new System.Drawing.Size(StiScale.XXI(493), StiScale.YYI(20)),
                    Text = "Retrieving the list of databases....",
                    TextAlign = ContentAlignment.MiddleCenter,
                };
                Controls.Add(labelLoad);
                currentButtons.Add(labelLoad);
            }

            // Layout waits until the control has a parent; otherwise only the button list is
            // refreshed.
            if (Parent != null) PerformButtonsLayout();

            ResumeLayout(false);
        }

        /// <summary>
        /// Starts the first row below the header, one row lower while loading, and places buttons
        /// left to right with a 5-unit gap, starting a new row when the next button would pass the
        /// available width. Ignoring scaling, with a width of 300 and buttons 100 wide, the lefts
        /// are 0 and 105; the third would end at 310, so it wraps.
        /// </summary>
        public override void PerformButtonsLayout()
        {
            int top = StiScaleUI.YYI(30);
            int height = top;

            if (Databases == null)
            {
                top += StiScaleUI.YYI(30);
                height = top;
            }

            if (currentButtons.Count > 0)
            {
                int tabIndex = 0;
                int currWidth = GetAvailableWidth();
                int currLeft = 0;

                foreach (var button in currentButtons)
                {
                    if (currLeft + button.Width > currWidth)
                    {
                        currLeft = 0;
                        top += StiScaleUI.YYI(LineHeight + 6);
                    }

                    button.Left = currLeft;
                    button.Top = top;
                    currLeft += button.Width;
                    currLeft += StiScaleUI.XXI(5);
                    // Tracks the bottom of the last placed button, which is on the last row.
                    height = top + button.Height;
                    button.TabIndex = tabIndex++;
                    Controls.Add(button);
                }
            }

            // Adds a small bottom margin before the control's Height is set.
            height += StiScale.YYI(8 - 2);
            Height = height;
        }

        private void Button_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The control's Tag must hold its PriviVelItem, or this cast throws.
                var control = (Control)sender;
                this.currentDatabaseItem = (PriviVelItem)control.Tag;

                // The creation entries are not real databases, so no Delete menu is offered for
                // them.
                if (this.currentDatabaseItem.IsCreateAppsDbDatabaseWithAI || this.currentDatabaseItem.IsBlankAppsDbDatabase) 
                    return;

                this.contextMenu.Show(Cursor.Position);
            }
        }

        private async void ItemDeleteDatabase_Click(object sender, EventArgs e)
        {
            var dialogResult = StiMessageBox.Show(SelectForm, 
                $"Do you really want to delete the database '{currentDatabaseItem.AppDatabase.Name}' with all existing tables and data?", 
                    StiLocalization.Get("Buttons", "Delete"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

            if (dialogResult == DialogResult.Yes)
            {
                // A null result means the delete succeeded; any other value is treated as message
                // text and shown in an error box.
                var result = await StiAppDatabaseConnectorHelper.Connector.DeleteDatabaseAsync(this.currentDatabaseItem.AppDatabase.Key);
                switch (result)
                {
                    case null:
                        // Removes the database from the list first, so the rebuilt panel no longer
                        // shows its button.
                        this.Databases.Remove(this.currentDatabaseItem.AppDatabase);
                        SetNewDatabases(this.Databases.ToArray());
                        break;
                    default:
                        StiMessageBox.Show(SelectForm, result, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.headerPanel = new StiHeaderPanel();
            // 
            // headerPanel
            // 
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(600, 24);
            this.headerPanel.TabIndex = 0;
            this.headerPanel.Text = "Header";
            this.Controls.Add(this.headerPanel);
            // 
            // StiAppCloudCategoryDatabaseSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StiAppCloudCategoryDatabaseSelectControl";
            this.Size = new System.Drawing.Size(600, 200);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
