/*
 * Presents a DataRelation as a child row beside a table's columns. It is named after the relation,
 * always shows the relation icon, and reports a null data type. StiTableItem creates these rows
 * for relations whose child table is the row's own table.
 */
using System;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Images;
using System.Data;

namespace ObtaFen.Dictionary
{
    public sealed class StiSystemDataRelationItem : StiSystemDataColumnItemBase
    {
        #region Fields
        public readonly DataRelation DataRelation;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.DataRelation.RelationName;
            }
        }

        public override Image Image
        {
            get
            {
                return StiControlsWpfImages.Dictionary.DataRelation().ToImage();
            }
        }

        public override Type DateType
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Constructors
        public StiSystemDataRelationItem(DataRelation dataRelation)
        {
            this.DataRelation = dataRelation;
        }
        #endregion
    }
}
