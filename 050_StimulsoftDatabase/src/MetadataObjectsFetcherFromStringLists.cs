/*
 * Supplies metadata objects from string lists of qualified names instead of a query. Callers fill
 * UserObjects, SystemObjects or both. Init merges them into AllObjects without duplicates and,
 * when one list is empty, derives it as the complement of the other within AllObjects. NextRecord
 * walks AllObjects by index, CalcObjectName parses each string into schema and name, and
 * CalcSystemFlag marks anything absent from UserObjects as system; the object class comes from
 * DefaultObjectClass.
 */
using System;

namespace Stimulsoft.Database
{
	public class MetadataObjectsFetcherFromStringLists : BaseMetadataObjectsFetcher
	{
		protected System.Collections.ArrayList fUserObjects;
		public System.Collections.ArrayList UserObjects
		{
			get
			{
				return fUserObjects;
			}
		}
		protected System.Collections.ArrayList fSystemObjects;
		public System.Collections.ArrayList SystemObjects
		{
			get
			{
				return fSystemObjects;
			}
		}
		protected System.Collections.ArrayList fAllObjects;
		public System.Collections.ArrayList AllObjects
		{
			get
			{
				return fAllObjects;
			}
		}
		public MetadataObjectsFetcherFromStringLists(BaseSyntaxProvider ASyntaxProvider, BaseMetadataProvider AMetadataProvider): base(ASyntaxProvider, AMetadataProvider)
		{
			fUserObjects = new System.Collections.ArrayList();
			fSystemObjects = new System.Collections.ArrayList();
			fAllObjects = new System.Collections.ArrayList();
		}
		/// <summary>
		/// Starts before the first entry; NextRecord increments it before any entry is read.
		/// </summary>
		protected int fIndex = -1;
		protected override void Init()
		{
			string AFullName;
			// User names are added first, so AllObjects lists them ahead of system-only names;
			// duplicates keep only their first occurrence.
			for (int i = 0; i < UserObjects.Count; i++)
			{
				AFullName = (string)UserObjects[i];
				if (AllObjects.IndexOf(AFullName) == -1)
				{
					AllObjects.Add(AFullName);
				}
			}
			for (int j = 0; j < SystemObjects.Count; j++)
			{
				AFullName = (string) SystemObjects[j];
				if (AllObjects.IndexOf(AFullName) == -1)
				{
					AllObjects.Add(AFullName);
				}
			}
			// For example, with UserObjects empty and SystemObjects {"a","b"}, AllObjects is
			// {"a","b"}, no user names are derived, and every object is system.
			if (UserObjects.Count == 0)
			{
				for (int k = 0; k < AllObjects.Count; k++)
				{
					AFullName = (string) AllObjects[k];
					if (SystemObjects.IndexOf(AFullName) == -1)
					{
						UserObjects.Add(AFullName);
					}
				}
			}
			if (SystemObjects.Count == 0)
			{
				for (int k = 0; k < AllObjects.Count; k++)
				{
					AFullName = (string) AllObjects[k];
					if (UserObjects.IndexOf(AFullName) == -1)
					{
						SystemObjects.Add(AFullName);
					}
				}
			}
		}
		protected override bool CalcSystemFlag()
		{
			// An object is system exactly when it is absent from UserObjects.
			return fUserObjects.IndexOf(AllObjects[fIndex]) == -1;
		}
		protected override void CalcObjectName(AstTokenIdentifier ASchema, AstTokenIdentifier AName)
		{
			SQLQualifiedName QualifiedName;
			// If the string does not parse, it is wrapped in the dialect's quote characters and
			// parsed again as one quoted identifier. Part 0 becomes the name and part 1 the
			// schema.
			QualifiedName = SyntaxProvider.ParseQualifiedName((string)AllObjects[fIndex]);
			if (QualifiedName == null)
			{
				QualifiedName = SyntaxProvider.ParseQualifiedName(SyntaxProvider.QuoteBegin + AllObjects[fIndex]?.ToString() + SyntaxProvider.QuoteEnd);
			}
			if (QualifiedName.Count > 1)
			{
				ASchema.Assign(QualifiedName[1]);
			}
			if (QualifiedName.Count > 0)
			{
				AName.Assign(QualifiedName[0]);
			}
		}
		protected override bool NextRecord()
		{
			if (fIndex < AllObjects.Count - 1)
			{
				fIndex++;
				return true;
			}
			else
				return false;
		}
	}
}
