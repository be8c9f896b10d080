using System;
using System.Data;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Provides service for controls that implements Stimulsoft.Report.IStiDataRelationSetName interface.
    /// </summary>
    public class StiDataRelationSetNameService : StiService
    {
        /// <summary>
        /// Gets a value indicating the category of the service.
        /// </summary>
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Services.categoryDictionary;
            }
        }

        /// <summary>
        /// Gets a value indicating the type of the service.
        /// </summary>
        public sealed override Type ServiceType
        {
            get
            {
                return typeof(StiDataRelationSetNameService);
            }
        }

        /// <summary>
        /// Sets the name of the dataRelation.
        /// </summary> 
        public void SetName(StiDataRelation dataRelation, StiReport report, DataSet dataSet, string name)
        {
            // RelationName always takes the given name.
            dataRelation.RelationName = name;
            // Without a parent source, Name and Alias stay as they were.
            if (dataRelation.ParentSource != null)
            {
                // Both come from the parent, whatever name is passed. A parent "Customers" gives
                // Name and Alias "Customers".
                dataRelation.Name = dataRelation.ParentSource.Name;
                dataRelation.Alias = dataRelation.ParentSource.Name;
            }
        }
    }
}
