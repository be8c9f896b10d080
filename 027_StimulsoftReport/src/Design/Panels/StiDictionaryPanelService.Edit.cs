using System;

namespace Stimulsoft.Report.Design.Panels
{
    public partial class StiDictionaryPanelService
    {
        /// <summary>
        /// Selects the item in the dictionary's tree and opens its editor, as the Edit button does (the
        /// designer's actions edit an item named away from the tree).
        /// </summary>
        internal void EditItem(object item)
        {
            this.DictionaryControl.SelectNodeByTag(item);
            if (this.DictionaryControl.tvData.SelectedNode?.Tag == item)
                this.ButtonEdit_Click(this, EventArgs.Empty);
        }
    }
}
