using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Design.Controls
{
    /// <summary>
    /// The editor of an element's HTML text (the text element's text, an HTML tooltip): the markup is edited as it is, in a
    /// rich text box under a tool bar whose insert button puts a constant of the idents at the caret.
    /// </summary>
    [ToolboxItem(false)]
    public class StiHtmlTextEditorControl : UserControl
    {
        #region Fields
        private readonly ToolStrip toolBar;
        private readonly ToolStripDropDownButton buttonInsert;
        private List<string> idents;
        #endregion

        #region Properties
        public StiRichTextBox RichTextBox { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HtmlText
        {
            get
            {
                return RichTextBox.Text;
            }
            set
            {
                RichTextBox.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The constants the insert button offers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> Idents
        {
            get
            {
                return idents;
            }
            set
            {
                idents = value;
                buttonInsert.DropDownItems.Clear();
                foreach (var ident in value ?? new List<string>())
                    buttonInsert.DropDownItems.Add(ident, null, (s, a) => RichTextBox.SelectedText = ident);
            }
        }

        public bool ShowInsertContstantButton
        {
            get
            {
                return toolBar.Visible;
            }
            set
            {
                toolBar.Visible = value;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            buttonInsert.Text = Loc.Get("MainMenu", "menuInsert");
        }
        #endregion

        public StiHtmlTextEditorControl()
        {
            buttonInsert = new ToolStripDropDownButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            toolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Visible = false };
            toolBar.Items.Add(buttonInsert);

            RichTextBox = new StiRichTextBox { Dock = DockStyle.Fill, AcceptsTab = true };

            Controls.Add(RichTextBox);
            Controls.Add(toolBar);

            Localize();
        }
    }
}
