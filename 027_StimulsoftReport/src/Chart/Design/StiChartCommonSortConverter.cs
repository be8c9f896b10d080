/*
 * Shows the chart's Sort token array as readable text in the property grid, using the data source
 * of the chart behind the StiChartCommon instance. Each rule starts with an ASC or DESC token
 * followed by its path segments.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartCommonSortConverter : TypeConverter
	{
		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			// The sort value is shown as a single line and cannot be expanded into sub-properties.
			return false;
		}

		public string SortToString(string[] sorts, StiDataSource dataSource)
		{
			if (dataSource == null || sorts == null || sorts.Length == 0) 
				return "[" + Loc.Get("FormBand", "NoSort") + "]";
			else
			{
				// Aliases are written into this copy, so the chart's own Sort array stays
				// unchanged.
				sorts = (string[])sorts.Clone();
				string txt = Loc.Get("FormBand", "SortBy") + " ";
				
				int index = 0;
				while (index < sorts.Length)
				{
	                // The path resolution for each rule starts again from the root data source.
	                StiDataSource ds = dataSource;

					int indexOldPos = index;

					if (sorts[index] == "DESC")
						txt += sorts[index] + " ";

					index++;

					// Path segments are tokens before the rule's last one. Each segment is matched
					// to a parent relation by NameInSource and replaced with the relation's Alias.
					// Example: {"DESC","Rel","Col"} gives "DESC Alias.Col".
					while (index < sorts.Length - 1 && (sorts[index + 1] != "ASC" && sorts[index + 1] != "DESC"))
					{
	                    StiDataRelationsCollection relations = ds.GetParentRelations();

		                foreach (StiDataRelation relation in relations)
		                {
		                    if (relation.NameInSource == sorts[index])
		                    {
			                    sorts[index] = relation.Alias;
			                    ds = relation.ParentSource;
			                    break;
		                    }
		                }

		                txt += sorts[index++];

                        if (index - indexOldPos > 0) txt += ".";
	                }

					txt += sorts[index++];

					// Example: {"ASC","A","DESC","B"} gives "A, DESC B" after the SortBy prefix;
					// ASC itself is never printed.
					if (index < sorts.Length - 1) 
						txt += ", ";
				}

				return txt;
			}
		}

		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(string))return true;
    
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string))
			{
                // Requires context.Instance to be a StiChartCommon whose Chart is set.
                return SortToString((string[])value, ((StiChartCommon)context.Instance).Chart.DataSource);
			}
    
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
