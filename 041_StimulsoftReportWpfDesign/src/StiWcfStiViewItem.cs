/*
 * Presents a table description as a view item, keeping the description so that Name reads its
 * table name. The constructor builds column items from its fields in order.
 */
using Stimulsoft.Report.WpfDesign.WCFService;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWcfStiViewItem
    public sealed class StiWcfStiViewItem : StiViewItemBase
	{

		#region Fields
        public readonly PriviVelBuildHelper.TableInfo helper;
		#endregion

		#region Properties
        public override string Name
        {
            get
            {
                return this.helper.tableName;
            }
        }

		#endregion

		#region Constructs
        public StiWcfStiViewItem(PriviVelBuildHelper.TableInfo helper)      
		{
            this.helper = helper;
            int i = 0;
            int count = helper.fieldHelper.Count;
            // The array is sized to the field count, and the loop fills every slot in list order.
            // An empty list leaves a zero-length array.
            this.items = new StiSystemDataColumnItemBase[count];

            for (; i < count; i++)
            {
                PriviVelBuildHelper.TableInfoField fi = helper.fieldHelper[i];
                this.items[i] = new StiWcfStiSystemDataColumnItem(fi);
            }
		}
		#endregion
    }
    #endregion
}
