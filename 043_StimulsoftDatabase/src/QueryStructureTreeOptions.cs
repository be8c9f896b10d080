/*
 * Holds the display settings of the query structure tree: whether it shows, node captions, image
 * indexes and which node kinds start expanded. Each setter stores the value and calls
 * NotifyUpdated only when it differs. OnUpdated then asks the owning builder to refresh its
 * control parameters. Assign copies every setting from another instance through those setters
 * inside a BeginUpdate/EndUpdate bracket. TreeWidth has no field of its own; it reads and writes
 * the width of the builder's structure panel directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	/// <summary>
	/// A menu item made from a caption and click handler with no image, carrying an arbitrary Data
	/// object for the handler to read back.
	/// </summary>
	internal class CustomMenuItem : ToolStripMenuItem
	{
		public CustomMenuItem(string ACaption, EventHandler AHandler) : base(ACaption, null, AHandler)
		{
		}
		public object Data;
	}

    public class QueryStructureTreeOptions : UpdatablePersistent
	{

		/// <summary>
		/// The defaults set here must equal the DefaultValue attributes on the properties, because
		/// the designer serializes only values that differ from those attributes.
		/// </summary>
		public QueryStructureTreeOptions(QueryBuilder Owner) 
            : base(null)
        {
			fQueryBuilder = Owner;
			fTreeVisible = true;
			fUnionsNodeText = "UNIONS";
			fShowFields = true;
			fFieldsNodeText = "FIELDS";
			fShowFrom = true;
			fFromNodeText = "FROM";
			fImageList = null;
			fQueriesImageIndex = -1;
			fFieldsImageIndex = -1;
			fFieldImageIndex = -1;
			fFromImageIndex = -1;
			fFromObjImageIndex = -1;
			fExpandQueryNodes = true;
			fExpandUnionsNodes = true;
			fExpandFieldsNodes = true;
			fExpandFromNodes = true;
		}

		[DefaultValue(true)]
		public bool ExpandFieldsNodes
		{
			get { return(fExpandFieldsNodes); }
			set { SetExpandFieldsNodes(value); }
		}

		private void SetExpandFieldsNodes(bool Value)
		{
			// Comparing first means that assigning the current value raises no update
			// notification; every private Set method that backs a field below follows the same
			// rule.
			if(!(fExpandFieldsNodes == Value))
			{
				fExpandFieldsNodes = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(true)]
		public bool ExpandFromNodes
		{
			get { return(fExpandFromNodes); }
			set { SetExpandFromNodes(value); }
		}

		private void SetExpandFromNodes(bool Value)
		{
			if(!(fExpandFromNodes == Value))
			{
				fExpandFromNodes = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(true)]
		public bool ExpandQueryNodes
		{
			get { return(fExpandQueryNodes); }
			set { SetExpandQueryNodes(value); }
		}

		private void SetExpandQueryNodes(bool Value)
		{
			if(!(fExpandQueryNodes == Value))
			{
				fExpandQueryNodes = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(true)]
		public bool ExpandUnionsNodes
		{
			get { return(fExpandUnionsNodes); }
			set { SetExpandUnionsNodes(value); }
		}

		private void SetExpandUnionsNodes(bool Value)
		{
			if(!(fExpandUnionsNodes == Value))
			{
				fExpandUnionsNodes = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(-1)]
		public int FieldImageIndex
		{
			get { return(fFieldImageIndex); }
			set { SetFieldImageIndex(value); }
		}

		private void SetFieldImageIndex(int Value)
		{
			if(fFieldImageIndex != Value)
			{
				fFieldImageIndex = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(-1)]
		public int FieldsImageIndex
		{
			get { return(fFieldsImageIndex); }
			set { SetFieldsImageIndex(value); }
		}

		private void SetFieldsImageIndex(int Value)
		{
			if(fFieldsImageIndex != Value)
			{
				fFieldsImageIndex = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue("FIELDS")]
		public string FieldsNodeText
		{
			get { return(fFieldsNodeText); }
			set { SetFieldsNodeText(value); }
		}

		private void SetFieldsNodeText(string Value)
		{
			// The == comparison is by string content, so equal text held in a different string
			// instance counts as unchanged.
			if(!(fFieldsNodeText == Value))
			{
				fFieldsNodeText = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(-1)]
		public int FromImageIndex
		{
			get { return(fFromImageIndex); }
			set { SetFromImageIndex(value); }
		}

		private void SetFromImageIndex(int Value)
		{
			if(fFromImageIndex != Value)
			{
				fFromImageIndex = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue("FROM")]
		public string FromNodeText
		{
			get { return(fFromNodeText); }
			set { SetFromNodeText(value); }
		}

		private void SetFromNodeText(string Value)
		{
			if(!(fFromNodeText == Value))
			{
				fFromNodeText = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(-1)]
		public int FromObjImageIndex
		{
			get { return(fFromObjImageIndex); }
			set { SetFromObjImageIndex(value); }
		}

		private void SetFromObjImageIndex(int Value)
		{
			if(fFromObjImageIndex != Value)
			{
				fFromObjImageIndex = Value;
				NotifyUpdated();
			}
		}

		public ImageList ImageList
		{
			get { return(fImageList); }
			set { SetImageList(value); }
		}

		private void SetImageList(ImageList Value)
		{
			// ImageList is compared by reference, so only a different ImageList object raises a
			// notification.
			if(!(fImageList == Value))
			{
				fImageList = Value;
				NotifyUpdated();
			}
		}

		/// <summary>
		/// Set only by the constructor; Browsable(false) keeps it out of the property grid.
		/// </summary>
		[Browsable(false)]
		public QueryBuilder QueryBuilder
		{
			get { return(fQueryBuilder); }
		}

		[DefaultValue(-1)]
		public int QueriesImageIndex
		{
			get { return(fQueriesImageIndex); }
			set { SetQueriesImageIndex(value); }
		}

		private void SetQueriesImageIndex(int Value)
		{
			if(fQueriesImageIndex != Value)
			{
				fQueriesImageIndex = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(true)]
		public bool ShowFields
		{
			get { return(fShowFields); }
			set { SetShowFields(value); }
		}

		private void SetShowFields(bool Value)
		{
			if(fShowFields != Value)
			{
				fShowFields = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(true)]
		public bool ShowFrom
		{
			get { return(fShowFrom); }
			set { SetShowFrom(value); }
		}

		private void SetShowFrom(bool Value)
		{
			if(fShowFrom != Value)
			{
				fShowFrom = Value;
				NotifyUpdated();
			}
		}

		[DefaultValue(true)]
		public bool TreeVisible
		{
			get { return(fTreeVisible); }
			set { SetTreeVisible(value); }
		}

		private void SetTreeVisible(bool Value)
		{
			if(fTreeVisible != Value)
			{
				fTreeVisible = Value;
				NotifyUpdated();
			}
		}

		/// <summary>
		/// Reads and writes the builder's structure panel width directly, so the value is not
		/// stored here and a change does not go through NotifyUpdated.
		/// </summary>
		[DefaultValue(150)]
		public int TreeWidth 
		{
			get { return GetTreeWidth(); }			
			set { SetTreeWidth(value); }
		}

		[DefaultValue("UNIONS")]
		public string UnionsNodeText
		{
			get { return(fUnionsNodeText); }
			set { SetUnionsNodeText(value); }
		}

		private void SetUnionsNodeText(string Value)
		{
			if(!(fUnionsNodeText == Value))
			{
				fUnionsNodeText = Value;
				NotifyUpdated();
			}
		}

		protected override void OnUpdated()
		{
			// The base handling runs first, then the new settings are pushed to the builder; with
			// no builder the refresh is skipped.
			base.OnUpdated();
			if (QueryBuilder != null) QueryBuilder.DoUpdateControlParams();
		}

		public override void Assign(object Source)
		{
			// Sources of any other type fall through to the base Assign.
			if(Source is QueryStructureTreeOptions)
			{
				BeginUpdate();
				try
				{
					// Each line goes through a property setter, so only the settings that actually
					// differ call NotifyUpdated.
					TreeVisible = ((QueryStructureTreeOptions)(Source)).TreeVisible;
					UnionsNodeText = ((QueryStructureTreeOptions)(Source)).UnionsNodeText;
					ShowFields = ((QueryStructureTreeOptions)(Source)).ShowFields;
					FieldsNodeText = ((QueryStructureTreeOptions)(Source)).FieldsNodeText;
					ShowFrom = ((QueryStructureTreeOptions)(Source)).ShowFrom;
					FromNodeText = ((QueryStructureTreeOptions)(Source)).FromNodeText;
					ImageList = ((QueryStructureTreeOptions)(Source)).ImageList;
					QueriesImageIndex = ((QueryStructureTreeOptions)(Source)).QueriesImageIndex;
					FieldsImageIndex = ((QueryStructureTreeOptions)(Source)).FieldsImageIndex;
					FieldImageIndex = ((QueryStructureTreeOptions)(Source)).FieldImageIndex;
					FromImageIndex = ((QueryStructureTreeOptions)(Source)).FromImageIndex;
					FromObjImageIndex = ((QueryStructureTreeOptions)(Source)).FromObjImageIndex;
					ExpandQueryNodes = ((QueryStructureTreeOptions)(Source)).ExpandQueryNodes;
					ExpandUnionsNodes = ((QueryStructureTreeOptions)(Source)).ExpandUnionsNodes;
					ExpandFieldsNodes = ((QueryStructureTreeOptions)(Source)).ExpandFieldsNodes;
					ExpandFromNodes = ((QueryStructureTreeOptions)(Source)).ExpandFromNodes;
				}
				finally
				{
					// EndUpdate sits in finally, so the update bracket opened above is closed even
					// if a setter throws.
					EndUpdate();
				}
			}
			else base.Assign(Source);
		}

		private QueryBuilder fQueryBuilder;
		private bool fShowFrom;
		private bool fExpandQueryNodes;
		private bool fExpandFieldsNodes;
		private bool fExpandFromNodes;
		private bool fTreeVisible;
		private bool fShowFields;
		private bool fExpandUnionsNodes;
		private int fFromImageIndex;
		private int fFieldImageIndex;
		private int fQueriesImageIndex;
		private int fFieldsImageIndex;
		private int fFromObjImageIndex;
		private string fFromNodeText;
		private string fUnionsNodeText;
		private string fFieldsNodeText;
		private ImageList fImageList;

		/// <summary>
		/// Both accessors require the owning builder and its structure panel to exist.
		/// </summary>
		private int GetTreeWidth()
		{
			return QueryBuilder.fStructureSpacePanel.Width;
		}

		private void SetTreeWidth(int Value)
		{
			QueryBuilder.fStructureSpacePanel.Width = Value;
		}
	}
}
