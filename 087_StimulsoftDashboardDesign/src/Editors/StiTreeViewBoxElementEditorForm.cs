using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The tree view box element's editor: the list of its key meters (the levels of its tree, from the top), dropped
    /// from the dictionary, reordered and removed in the list; a change is written back. Its selection mode (One or
    /// Multi) picks the viewer's one-pick or multi-pick tree view box.
    /// </summary>
    public class StiTreeViewBoxElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox KeysListBox { get; }

        internal StiComboBox ComboBoxSelectionMode { get; }

        private StiTreeViewBoxElement TreeViewBoxElement => Element as StiTreeViewBoxElement;

        private string LocSelectionModeOne => Loc.Get("PropertyEnum", "StiItemSelectionModeOne");

        private string LocSelectionModeMulti => Loc.Get("PropertyEnum", "StiItemSelectionModeMulti");
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            KeysListBox.Items.Clear();
            if (TreeViewBoxElement == null) return;

            KeysListBox.AddItems(TreeViewBoxElement.KeyMeters, StiMeterItemImage.Dimension);
            ComboBoxSelectionMode.SelectedItem = TreeViewBoxElement.SelectionMode == StiItemSelectionMode.One ? LocSelectionModeOne : LocSelectionModeMulti;
        }

        public override void WritePropertiesToElement()
        {
            if (TreeViewBoxElement == null) return;

            TreeViewBoxElement.KeyMeters = KeysListBox.ToItems().Select(i => i.Meter).OfType<StiKeyTreeViewMeter>().ToList();
        }

        private void ComboBoxSelectionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var isModeOnly = (ComboBoxSelectionMode.SelectedItem as string) == LocSelectionModeOne;

            TreeViewBoxElement.SelectionMode = isModeOnly ? StiItemSelectionMode.One : StiItemSelectionMode.Multi;

            RefreshElementView();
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

            var panelUi = new StiPanel { Dock = DockStyle.Bottom, Height = 36 };
            Controls.Add(panelUi);
            panelUi.Controls.Add(new StiLabel { Text = Loc.Get("PropertyMain", "SelectionMode"), Location = new Point(0, 14), Size = new Size(118, 21), TextAlign = ContentAlignment.MiddleLeft });
            ComboBoxSelectionMode = new StiComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(123, 12), Width = 197, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            ComboBoxSelectionMode.Items.Add(LocSelectionModeOne);
            ComboBoxSelectionMode.Items.Add(LocSelectionModeMulti);
            panelUi.Controls.Add(ComboBoxSelectionMode);

            ReadPropertiesFromElement();
            ComboBoxSelectionMode.SelectedIndexChanged += ComboBoxSelectionMode_SelectedIndexChanged;
        }
    }
}
