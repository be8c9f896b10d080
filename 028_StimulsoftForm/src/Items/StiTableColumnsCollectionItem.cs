/*
 * Holds a table's column list and the border drawn around its header. Columns returns the
 * item-list component itself typed as IList<StiColumnItem>, so changes through it change the
 * stored list. The header border starts DimGray, width 1 and solid, on the left and bottom sides.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;
using System.Collections.Generic;

namespace Stimulsoft.Form.Items
{
    public sealed class StiTableColumnsCollectionItem : StiFormItem
    {
        public StiBorderItem         HeaderBorder => Component<StiItemComponent<StiBorderItem>>().Child;

        public IList<StiColumnItem>  Columns => ColumnsInternal;

        internal StiItemListComponent<StiColumnItem> ColumnsInternal => Component<StiItemListComponent<StiColumnItem>>();

        internal StiTableColumnsCollectionItem()
        {
            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(System.Drawing.Color.DimGray, 1, StiPenStyle.Solid, StiBorderSides.Left | StiBorderSides.Bottom)));
            // The list component receives this item as owner and "Columns" as its name.
            Register(new StiItemListComponent<StiColumnItem>(this, nameof(Columns)));
            Register(new StiParentComponent());
        }
    }
}
