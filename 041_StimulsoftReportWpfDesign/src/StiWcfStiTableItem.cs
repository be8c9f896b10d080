/*
 * Exposes a table description as a table item, copying its name and keeping a reference to its
 * field list. The constructor builds one column item per field. Unlike the stored-procedure and
 * view items, it does not hold the whole description, so Name returns the name captured at
 * construction.
 */
using System.Collections.Generic;

using Stimulsoft.Report.WpfDesign.WCFService;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWcfStiTableItem
    public sealed class StiWcfStiTableItem : StiTableItemBase
	{

		#region Fields
		public readonly string tableName;

        private readonly List<PriviVelBuildHelper.TableInfoField> fieldHelper;
		#endregion

		#region Properties
        public override string Name
        {
            get
            {
                return this.tableName;
            }
        }
		#endregion

		#region Constructs
        public StiWcfStiTableItem(PriviVelBuildHelper.TableInfo tbl)      
		{
            this.tableName = tbl.tableName;
            this.fieldHelper = tbl.fieldHelper;
            // Column items are created in field-list order, so index i matches in both. Zero
            // fields give an empty array.
            int i = 0;
            int count = this.fieldHelper.Count;
            this.items = new StiSystemDataColumnItemBase[count];
            for (; i < count; i++)
            {
                PriviVelBuildHelper.TableInfoField fi = this.fieldHelper[i];
                this.items[i] = new StiWcfStiSystemDataColumnItem(fi);
            }
		}
		#endregion

    }
    #endregion
}
