/*
 * Groups the property details shown under one property grid category, together with a display
 * order and a localized name. ToString gives the name and the row count, for example "Appearance
 * (5)".
 */
using System.Collections.Generic;

namespace ObtaFen.PropertyGrid
{
	public class StiCategoryDetails
    {
        public StiCategoryDetails(string category)
        {
            this.Name = category;
        }

        public string Name { get; }

        public List<StiPropertyDetails> Properties { get; set; } = [];

        public int CategoryOrder { get; set; }

        public string LocName { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.Name, this.Properties.Count);
        }
    }
}
