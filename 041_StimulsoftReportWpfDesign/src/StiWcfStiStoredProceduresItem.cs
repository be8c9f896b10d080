/*
 * Wraps a table description as a stored-procedure entry, holding the description itself so that
 * Name reads its table name. The constructor turns each field of the description into a column
 * item.
 */
using Stimulsoft.Report.WpfDesign.WCFService;
using Stimulsoft.Report.WpfDesign.Dictionary;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWcfStiStoredProceduresItem
    public sealed class StiWcfStiStoredProceduresItem : StiStoredProceduresItemBase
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
        public StiWcfStiStoredProceduresItem(PriviVelBuildHelper.TableInfo helper)      
		{
            // The items array gets one slot per field, filled in list order, so items[i] always
            // describes fieldHelper[i]. A description with no fields yields an empty array, not
            // null.
            this.helper = helper;
            int i = 0;
            int count = helper.fieldHelper.Count;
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
