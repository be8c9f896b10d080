using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The list box element's editor: the list of its key meter (the values it filters by) and of its name meter (the
    /// texts it shows), each holding one meter; a change (a column dropped, the meter removed) is written back. The box
    /// above them edits the selected meter's expression, with the list box's expression menu beside it. Its
    /// selection mode (One or Multi) picks the viewer's one-pick or multi-pick list box.
    /// </summary>
    public class StiListBoxElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox KeysListBox { get; }

        internal StiMeterListBox NamesListBox { get; }

        private StiListBoxElement ListBoxElement => Element as StiListBoxElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            KeysListBox.Items.Clear();
            NamesListBox.Items.Clear();
            if (ListBoxElement == null) return;

            KeysListBox.AddItem(ListBoxElement.KeyMeter, StiMeterItemImage.Dimension);
            NamesListBox.AddItem(ListBoxElement.NameMeter, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (ListBoxElement == null) return;

            ListBoxElement.KeyMeter = KeysListBox.FirstItem()?.Meter as StiKeyListBoxMeter;
            ListBoxElement.NameMeter = NamesListBox.FirstItem()?.Meter as StiNameListBoxMeter;
        }

        private StiMeterListBox AddList(Action<IStiAppDataCell> add)
        {
            var list = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Top, Editor = this, AllowMultipleElements = false }, add);
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiListBoxElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiListBoxElement");
            ClientSize = new Size(320, 260);

            NamesListBox = AddList(cell => ListBoxElement?.AddNameMeter(cell));
            KeysListBox = AddList(cell => ListBoxElement?.AddKeyMeter(cell));
            AddExpressionBox(list => new Menu.StiListBoxExpressionMenu(MenuExpression, TextBoxField, this, list), KeysListBox, NamesListBox);

            AddSelectionModeBox(ListBoxElement);

            ReadPropertiesFromElement();
        }
    }
}
