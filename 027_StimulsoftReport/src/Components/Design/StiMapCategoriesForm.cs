using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The dialog of the toolbox's map category: it lists the maps that ship with the engine (the map resources
    /// which StiMapLoader reads) and gives the ident of the one chosen in MapID; the toolbox then makes a map
    /// component of it. OK is refused while no map is chosen; a double click on a map chooses it.
    /// </summary>
    public class StiMapCategoriesForm : StiForm
    {
        #region Fields
        private const string MapResourcePrefix = "Stimulsoft.Report.Maps.Resources.";

        private IContainer components;
        private ListBox listBoxMaps;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the ident of the map chosen (as StiMap.MapIdent takes it); null until OK.
        /// </summary>
        public string MapID { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Components", "StiMap");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// The idents of the maps that ship: the names of the map resources of the engine.
        /// </summary>
        internal static string[] GetMapIdents()
        {
            return typeof(StiMap).Assembly.GetManifestResourceNames()
                .Where(n => n.StartsWith(MapResourcePrefix) && n.EndsWith(".json"))
                .Select(n => n.Substring(MapResourcePrefix.Length, n.Length - MapResourcePrefix.Length - ".json".Length))
                .OrderBy(n => n)
                .ToArray();
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            var mapId = this.listBoxMaps.SelectedItem as string;
            if (string.IsNullOrEmpty(mapId)) return;

            this.MapID = mapId;
            this.DialogResult = DialogResult.OK;
        }

        private void ListBoxMaps_DoubleClick(object sender, EventArgs e)
        {
            This_OkClick(sender, e);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new Container();
            this.listBoxMaps = new ListBox();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.SuspendLayout();

            this.listBoxMaps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxMaps.IntegralHeight = false;
            this.listBoxMaps.Location = new System.Drawing.Point(12, 12);
            this.listBoxMaps.Name = "listBoxMaps";
            this.listBoxMaps.Size = new System.Drawing.Size(328, 240);
            this.listBoxMaps.TabIndex = 0;
            this.listBoxMaps.DoubleClick += this.ListBoxMaps_DoubleClick;

            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(184, 264);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += this.This_OkClick;

            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(265, 264);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(352, 302);
            this.Controls.Add(this.listBoxMaps);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiMapCategoriesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Maps";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The maps that ship are the same for every report: the report the map goes into is not read.
        /// </summary>
        public StiMapCategoriesForm(StiReport report)
        {
            this.InitializeComponent();
            this.Localize();

            this.listBoxMaps.Items.AddRange(GetMapIdents());
            if (this.listBoxMaps.Items.Count > 0)
                this.listBoxMaps.SelectedIndex = 0;
        }
    }
}
