/*
 * Orders metadata objects for untyped sorts by comparing their full names through a syntax
 * provider.
 */
using System.Collections;

namespace Stimulsoft.Database
{
	/// <summary>
	/// List sorting in comparing operation
	/// </summary>
	public class SortByNamesCompare : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			MetadataObject A = (MetadataObject)x;
			MetadataObject B = (MetadataObject)y;
			// Only the first object's syntax provider is used, so that object's dialect decides
			// how the two names compare.
			return A.SyntaxProvider.CompareQualifiedNames(A.FullName, B.FullName);
		} 
	}
}
