/*
 * Copies a data relation into the second report. Invoke clones the relation and re-points its
 * child and parent sources at the report2 data sources with the same names. It carries
 * NameInSource over, then registers the relation through RegRelation and adds it to report2's
 * relation list.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
    public class StiCopyDataRelationAction : StiAction
    {

        #region  Methods.

        /// <summary>
        /// Linear search by name; returns null when report2 has no source with that name.
        /// </summary>
        private static StiDataSource FindDataSource(StiDataSource dataSource1, StiReport report2)
        {
            foreach (StiDataSource dataSource2 in report2.Dictionary.DataSources)
            {
                if (dataSource1.Name == dataSource2.Name)
                    return dataSource2;
            }

            return null;
        }
        #endregion

        #region Methods.StiAction
        public override string Name
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "Copy");
            }
        }

        public override string Description
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiCopyComponentActionDescription");
            }
        }
        
        public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
        {
            base.Invoke(report1, element1, report2, element2);

            StiDataRelation dataSourceRelation1 = (StiDataRelation)element1;
            StiDataRelation dataSourceRelation2 = (StiDataRelation)dataSourceRelation1.Clone();
            
            StiDataSource childDataSource = dataSourceRelation1.ChildSource;
            StiDataSource parentDataSource = dataSourceRelation1.ParentSource;
            
            // Child and parent are looked up independently, so one can be found while the other is
            // null, and that null is still assigned to the clone.
            StiDataSource childDataSource2 = FindDataSource(childDataSource, report2);
            StiDataSource parentDataSource2 = FindDataSource(parentDataSource, report2);
            
            dataSourceRelation2.ChildSource = childDataSource2;
            dataSourceRelation2.ParentSource = parentDataSource2;
            dataSourceRelation2.NameInSource = dataSourceRelation1.NameInSource;

            // Registration and adding to the relation list are separate calls; both run for each
            // copied relation.
            report2.Dictionary.RegRelation(dataSourceRelation2);
            report2.Dictionary.Relations.Add(dataSourceRelation2);
        }
        #endregion Methods.StiAction
    }
}
