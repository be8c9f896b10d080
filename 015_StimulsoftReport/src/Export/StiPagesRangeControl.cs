using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The page range of the export setup forms: all pages, the current page (the one the owner sets
    /// in CurrentPage) or the pages that a text such as "1-3, 5" names.
    /// </summary>
    [ToolboxItem(false)]
    public class StiPagesRangeControl : UserControl
    {
        #region Fields
        private StiGroupBox groupBoxRange;
        private StiRadioButton radioButtonAll;
        private StiRadioButton radioButtonCurrentPage;
        private StiRadioButton radioButtonPages;
        private StiTextBox textBoxCustom;
        private StiLabel labelInfo;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the index (from 0) of the page that the current page range takes.
        /// </summary>
        [DefaultValue(0)]
        public int CurrentPage { get; set; }
        #endregion

        #region Methods
        public StiPagesRange GetPagesRange()
        {
            var rangeType = StiRangeType.All;
            if (radioButtonCurrentPage.Checked)
                rangeType = StiRangeType.CurrentPage;
            else if (radioButtonPages.Checked)
                rangeType = StiRangeType.Pages;

            return new StiPagesRange(rangeType, textBoxCustom.Text, CurrentPage);
        }

        private void Localize()
        {
            groupBoxRange.Text = StiLocalization.Get("Report", "RangePage");
            radioButtonAll.Text = StiLocalization.Get("Report", "RangeAll");
            radioButtonCurrentPage.Text = StiLocalization.Get("Report", "RangeCurrentPage");
            radioButtonPages.Text = StiLocalization.Get("Report", "RangePages");
            labelInfo.Text = StiLocalization.Get("Report", "RangeInfo");
        }

        private void TextBoxCustom_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCustom.Text.Length > 0)
                radioButtonPages.Checked = true;
        }

        private void InitializeComponent()
        {
            groupBoxRange = new StiGroupBox();
            radioButtonAll = new StiRadioButton();
            radioButtonCurrentPage = new StiRadioButton();
            radioButtonPages = new StiRadioButton();
            textBoxCustom = new StiTextBox();
            labelInfo = new StiLabel();
            groupBoxRange.SuspendLayout();
            SuspendLayout();

            radioButtonAll.Location = new Point(12, 24);
            radioButtonAll.Size = new Size(280, 20);
            radioButtonAll.Checked = true;
            radioButtonAll.TabIndex = 0;

            radioButtonCurrentPage.Location = new Point(12, 46);
            radioButtonCurrentPage.Size = new Size(280, 20);
            radioButtonCurrentPage.TabIndex = 1;

            radioButtonPages.Location = new Point(12, 68);
            radioButtonPages.Size = new Size(100, 20);
            radioButtonPages.TabIndex = 2;

            textBoxCustom.Location = new Point(116, 68);
            textBoxCustom.Size = new Size(184, 20);
            textBoxCustom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxCustom.TabIndex = 3;
            textBoxCustom.TextChanged += TextBoxCustom_TextChanged;

            labelInfo.Location = new Point(12, 92);
            labelInfo.Size = new Size(288, 36);
            labelInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            groupBoxRange.Size = new Size(316, 136);
            groupBoxRange.Controls.Add(radioButtonAll);
            groupBoxRange.Controls.Add(radioButtonCurrentPage);
            groupBoxRange.Controls.Add(radioButtonPages);
            groupBoxRange.Controls.Add(textBoxCustom);
            groupBoxRange.Controls.Add(labelInfo);
            groupBoxRange.Dock = DockStyle.Fill;
            groupBoxRange.Text = "Page Range";

            Controls.Add(groupBoxRange);
            Name = "StiPagesRangeControl";
            Size = new Size(316, 136);
            groupBoxRange.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        public StiPagesRangeControl()
        {
            InitializeComponent();
            if (!DesignMode) Localize();
        }
    }
}
