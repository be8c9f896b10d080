using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The tree view box element's editor: the list of its key meters (the levels of its tree, from the top), dropped
    /// from the dictionary, reordered and removed in the list; a change is written back. The box above it edits the
    /// selected level's expression, with the tree view box's expression menu beside it. Its selection mode (One or
    /// Multi) picks the viewer's one-pick or multi-pick tree view box.
    /// </summary>
    public class StiTreeViewBoxElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox KeysListBox { get; }

        private StiTreeViewBoxElement TreeViewBoxElement => Element as StiTreeViewBoxElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            KeysListBox.Items.Clear();
            if (TreeViewBoxElement == null) return;

            KeysListBox.AddItems(TreeViewBoxElement.KeyMeters, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (TreeViewBoxElement == null) return;

            TreeViewBoxElement.KeyMeters = KeysListBox.ToItems().Select(i => i.Meter).OfType<StiKeyTreeViewMeter>().ToList();
        }
        #endregion

        public StiTreeViewBoxElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiTreeViewBoxElement");
            ClientSize = new Size(320, 200);

            KeysListBox = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Fill, Editor = this }, cell => TreeViewBoxElement?.AddKey(cell));
            KeysListBox.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(KeysListBox);
            AddExpressionBox(list => new Menu.StiTreeViewBoxExpressionMenu(MenuExpression, TextBoxField, this, list), KeysListBox);

            AddSelectionModeBox(TreeViewBoxElement);

            ReadPropertiesFromElement();
        }
    }
}
