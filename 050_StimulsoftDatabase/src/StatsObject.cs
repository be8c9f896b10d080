/*
 * Records objects and columns, each pairing a metadata object, which may be null, with a qualified
 * name linked to a syntax provider. StatsObjectList adds entries and can skip duplicates. An entry
 * with a metadata object matches by reference, and one without is compared by name, through the
 * syntax provider, only with entries that also lack one. Setting a list's SyntaxProvider passes it
 * to every StatsObject, which passes it on to its name, and StatsColumn does the same for both of
 * its names.
 */
namespace Stimulsoft.Database
{
    public class StatsObject 
	{
		private MetadataObject fMetadataObject;
		private SQLQualifiedName fName;
		private BaseSyntaxProvider fSyntaxProvider;

		public BaseSyntaxProvider SyntaxProvider
		{
			get {return fSyntaxProvider;}
			set {SetSyntaxProvider(value);}
		}

		public MetadataObject MetadataObject
		{
			get {return fMetadataObject;}
		}
		
		public SQLQualifiedName Name
		{
			get {return fName;}
		}
		
		/// <summary>
		/// Keeps AName.Clone() rather than AName and sets the clone's SyntaxProvider. A null AName
		/// throws NullReferenceException.
		/// </summary>
		public StatsObject(BaseSyntaxProvider ASyntaxProvider, MetadataObject AMetadataObject, SQLQualifiedName AName) 
		{
			fSyntaxProvider = ASyntaxProvider;
			fMetadataObject = AMetadataObject;
			fName = AName.Clone();
			fName.SyntaxProvider = SyntaxProvider;
		}

		private void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			fSyntaxProvider = Value;
			fName.SyntaxProvider = SyntaxProvider;
		}

		/// <summary>
		/// The name is assigned before SyntaxProvider because the provider setter also updates the
		/// name, so the source's provider ends up on the name. Sources of other types are ignored.
		/// </summary>
		public void Assign(object ASource)
		{
			if (ASource is StatsObject) 
			{
				fMetadataObject = ((StatsObject)ASource).MetadataObject;
				fName.Assign(((StatsObject)ASource).Name);
				SyntaxProvider = ((StatsObject)ASource).SyntaxProvider;
			}
		}
	}
	
	
	
    public class StatsObjectList 
	{
		/// <summary>
		/// readonly fixes only the reference, not the contents, so entries added here directly skip
		/// the duplicate check.
		/// </summary>
		public readonly System.Collections.Generic.List<StatsObject> Items;
		private BaseSyntaxProvider fSyntaxProvider;

		public BaseSyntaxProvider SyntaxProvider
		{
			get {return fSyntaxProvider;}
			set {SetSyntaxProvider(value);}
		}

		public int Count
		{
			get {return GetCount();}
		}

		public StatsObject this[int index]
		{
			get {return Items[index];}
		}

		public StatsObjectList(BaseSyntaxProvider ASyntaxProvider)
		{
			fSyntaxProvider = ASyntaxProvider;
			Items = new System.Collections.Generic.List<StatsObject>();
		}
		
		private int GetCount() 
		{
			return Items.Count;
		}
		
		/// <summary>
		/// With a metadata object, matches by reference and ignores AName. Without one, compares
		/// AName only with entries that also lack a metadata object, using
		/// SyntaxProvider.IsQualifiedNamesEqual, so SyntaxProvider must be set when such entries
		/// exist. Returns the first match or null.
		/// </summary>
		private StatsObject FindObject(MetadataObject AMetadataObject, SQLQualifiedName AName)
		{
			StatsObject result;
			if (AMetadataObject != null) 
			{
				for (int i=0; i < Count; i++)
				{
					result = Items[i];
					if (result.MetadataObject == AMetadataObject)
						return result;
				}
				result = null;
			}
			else 
			{
				// AMetadataObject == null -- search by name
				for (int i=0; i < Count; i++)
				{
					result = Items[i];
					if ((result.MetadataObject == null) && (SyntaxProvider.IsQualifiedNamesEqual(result.Name, AName)))
						return result;
				}
				result = null;
			}
			return result;
		}

		private void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			fSyntaxProvider = Value;
			for (int i=0; i < Count; i++)
				Items[i].SyntaxProvider = SyntaxProvider;
		}

		/// <summary>
		/// Rebuilds the list with new StatsObject entries and keeps duplicates, since AddObject
		/// does no check. The entries are created with this list's current provider, then the
		/// source's provider is applied to all of them.
		/// </summary>
		public void Assign(object ASource)
		{
			if (ASource is StatsObjectList) 
			{
				Clear();
				for (int i=0; i < ((StatsObjectList)ASource).Count; i++)
				{
					StatsObject item = ((StatsObjectList)ASource)[i];
					AddObject(item.MetadataObject, item.Name);
				}
				SyntaxProvider = ((StatsObjectList)ASource).SyntaxProvider;
			}
		}

		public StatsObject AddObject(MetadataObject AMetadataObject, SQLQualifiedName AName) 
		{
			StatsObject result = new StatsObject(SyntaxProvider, AMetadataObject, AName);
			Items.Add(result);
			return result;
		}

		/// <summary>
		/// Returns 1 when the entry is added and 0 when a matching entry already exists, so callers
		/// can sum the results.
		/// </summary>
		public int AddObjectIfNotExists(MetadataObject AMetadataObject, SQLQualifiedName AName) 
		{
			if (FindObject(AMetadataObject, AName) == null)
			{
				AddObject(AMetadataObject, AName);
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Example: merging three entries, one of them already present, returns 2. Two equal
		/// entries within the source count once, because the second finds the first after it is
		/// added.
		/// </summary>
		public int AddObjects(StatsObjectList AStatsObjects) 
		{
			int result = 0;
			for (int i=0; i < AStatsObjects.Count; i++)
			{
				StatsObject item = AStatsObjects[i];
				result = result + AddObjectIfNotExists(item.MetadataObject, item.Name);
			}
			return result;
		}

		public void Clear()
		{
			Items.Clear();
		}
	}
	
	
	
    public class StatsColumn 
	{
		private MetadataField fMetadataField;
		private MetadataObject fMetadataObject;
		private SQLQualifiedName fObjectName;
		private SQLQualifiedName fName;
		private BaseSyntaxProvider fSyntaxProvider;

		public BaseSyntaxProvider SyntaxProvider
		{
			get {return fSyntaxProvider;}
			set {SetSyntaxProvider(value);}
		}

		public MetadataObject MetadataObject
		{
			get {return fMetadataObject;}
		}
		
		public SQLQualifiedName ObjectName
		{
			get {return fObjectName;}
		}
		
		public MetadataField MetadataField
		{
			get {return fMetadataField;}
		}
		
		public SQLQualifiedName Name
		{
			get {return fName;}
		}

		/// <summary>
		/// Stores ASyntaxProvider and clones of both names. Only SetSyntaxProvider sets a provider
		/// on the two names.
		/// </summary>
		public StatsColumn(BaseSyntaxProvider ASyntaxProvider, MetadataObject AMetadataObject, SQLQualifiedName AObjectName, MetadataField AMetadataField, SQLQualifiedName AName) 
		{
			fSyntaxProvider = ASyntaxProvider;
			fMetadataObject = AMetadataObject;
			fObjectName = AObjectName.Clone();
			fMetadataField = AMetadataField;
			fName = AName.Clone();
		}

		private void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			fSyntaxProvider = Value;
			fObjectName.SyntaxProvider = SyntaxProvider;
			fName.SyntaxProvider = SyntaxProvider;
		}
		
		/// <summary>
		/// Same order as in StatsObject.Assign: names first, then SyntaxProvider, whose setter sets
		/// the provider on both names.
		/// </summary>
		public void Assign(object ASource)
		{
			if (ASource is StatsColumn) 
			{
				fMetadataObject = ((StatsColumn)ASource).MetadataObject;
				fObjectName.Assign(((StatsColumn)ASource).ObjectName);
				fMetadataField = ((StatsColumn)ASource).MetadataField;
				fName.Assign(((StatsColumn)ASource).Name);
				SyntaxProvider = ((StatsColumn)ASource).SyntaxProvider;
			}
		}
	}	
}
