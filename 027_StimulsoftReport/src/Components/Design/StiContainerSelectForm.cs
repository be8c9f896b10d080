using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The dialog that chooses the container a clone copies. OK writes the choice to the clone;
    /// the first entry clears it.
    /// </summary>
    public class StiContainerSelectForm : StiForm
    {
        #region Fields
        private readonly StiComponent component;
        private List<StiComponent> datas;
        private ListBox lbPanels;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // The first row is the "not assigned" entry, so the rows are one ahead of datas.
            if (this.lbPanels.SelectedIndex > 0)
                ((IStiClone)this.component).Container = (StiContainer)this.datas[this.lbPanels.SelectedIndex - 1];
            else
                ((IStiClone)this.component).Container = null;

            this.DialogResult = DialogResult.OK;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            Build();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists every container of the report but the clone itself, bands, pages and the
        /// containers that hold the clone (it cannot copy one of its own parents). The page of the
        /// clone is set before the dialog shows.
        /// </summary>
        private void Build()
        {
            this.lbPanels.Items.Clear();
            this.lbPanels.Items.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
            this.lbPanels.SelectedIndex = 0;
            this.datas = new List<StiComponent>();

            foreach (StiComponent comp in this.component.Page.Report.GetComponents())
            {
                var container = comp as StiContainer;
                if (container == null || comp == this.component || comp is StiBand || comp is StiPage) continue;

                var parent = this.component.Parent;
                while (parent != null && parent != container)
                    parent = parent.Parent;

                if (parent != null) continue;

                this.datas.Add(comp);
                this.lbPanels.Items.Add(comp.Name);

                if (comp == ((IStiClone)this.component).Container)
                    this.lbPanels.SelectedIndex = this.lbPanels.Items.Count - 1;
            }
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "ContainerSelectForm");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void InitializeComponent()
        {
            this.lbPanels = new ListBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new Point(4, 4),
                Size = new Size(384, 342),
                IntegralHeight = false
            };
            this.lbPanels.DoubleClick += ButtonOk_Click;

            this.buttonOk = new StiButton { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(224, 353), Size = new Size(75, 23) };
            this.buttonOk.Click += ButtonOk_Click;
            this.buttonCancel = new StiButton { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(304, 353), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            this.Controls.Add(this.lbPanels);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(392, 382);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += Form_Load;
        }
        #endregion

        public StiContainerSelectForm(StiComponent component)
        {
            this.component = component;
            InitializeComponent();
            Localize();
        }
    }
}
