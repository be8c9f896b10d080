/*
 * Holds the display settings for the query structure tree: whether the tree and its FIELDS, FROM
 * and UNIONS nodes show, their captions, the image list and image indexes, and which node kinds
 * start expanded. Each public setter goes through a private Set method that stores the value and
 * calls NotifyUpdated only when it differs. The OnUpdated override then asks the owning
 * QueryBuilder to refresh its control parameters. Assign copies another instance's values inside
 * one BeginUpdate/EndUpdate pair. TreeWidth alone is not stored here; it reads and writes the
 * QueryBuilder's structure panel width.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Database
{
	public class QueryStructureTreeOptions : UpdatablePersistent
	{
		#region Fields

		/// <summary>
		/// Owner passed to the constructor; when it is null OnUpdated skips the refresh, but the
		/// TreeWidth accessors still dereference it and would throw.
		/// </summary>
		private QueryBuilder fQueryBuilder;

		private bool fShowFrom;
		private bool fExpandQueryNodes;
		private bool fExpandFieldsNodes;
		private bool fExpandFromNodes;

		private bool fTreeVisible;

		private bool fShowFields;
		private bool fExpandUnionsNodes;

		//внешний вид
		private int fFromImageIndex;
		private int fFieldImageIndex;
		private int fQueriesImageIndex;
		private int fFieldsImageIndex;
		private int fFromObjImageIndex;

		private string fFromNodeText;
		private string fUnionsNodeText;
		private string fFieldsNodeText;

		private ImageList fImageList;
		#endregion

		#region Properties

		[Browsable(false)]
		public QueryBuilder QueryBuilder { get { return fQueryBuilder; } }

		[DefaultValue(true)]
		public bool TreeVisible
		{
			get { return fTreeVisible; }
			set { SetTreeVisible(value); }
		}

		/// <summary>
		/// Not backed by a field: the accessors read and write fStructureSpacePanel.Width on the
		/// owning QueryBuilder directly, so a change raises no NotifyUpdated and Assign does not
		/// copy it.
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
			get { return fUnionsNodeText; }
			set { SetUnionsNodeText(value); }
		}

		[DefaultValue(true)]
		public bool ShowFields
		{
			get { return fShowFields; }
			set { SetShowFields(value); }
		}

		[DefaultValue("FIELDS")]
		public string FieldsNodeText
		{
			get { return fFieldsNodeText; }
			set { SetFieldsNodeText(value); }
		}

		[DefaultValue(true)]
		public bool ShowFrom
		{
			get { return fShowFrom; }
			set { SetShowFrom(value); }
		}


		[DefaultValue("FROM")]
		public string FromNodeText
		{
			get { return fFromNodeText; }
			set { SetFromNodeText(value); }
		}

		public ImageList ImageList
		{
			get { return fImageList; }
			set { SetImageList(value); }
		}

		[DefaultValue(-1)]
		public int QueriesImageIndex
		{
			get { return fQueriesImageIndex; }
			set { SetQueriesImageIndex(value); }
		}

		[DefaultValue(-1)]
		public int FieldsImageIndex
		{
			get { return fFieldsImageIndex; }
			set { SetFieldsImageIndex(value); }
		}

		[DefaultValue(-1)]
		public int FieldImageIndex
		{
			get { return fFieldImageIndex; }
			set { SetFieldImageIndex(value); }
		}

		[DefaultValue(-1)]
		public int FromImageIndex
		{
			get { return fFromImageIndex; }
			set { SetFromImageIndex(value); }
		}

		[DefaultValue(-1)]
		public int FromObjImageIndex
		{
			get { return fFromObjImageIndex; }
			set { SetFromObjImageIndex(value); }
		}

		[DefaultValue(true)]
		public bool ExpandQueryNodes
		{
			get { return fExpandQueryNodes; }
			set { SetExpandQueryNodes(value); }
		}

		[DefaultValue(true)]
		public bool ExpandUnionsNodes
		{
			get { return fExpandUnionsNodes; }
			set { SetExpandUnionsNodes(value); }
		}

		[DefaultValue(true)]
		public bool ExpandFieldsNodes
		{
			get { return fExpandFieldsNodes; }
			set { SetExpandFieldsNodes(value); }
		}
		[DefaultValue(true)]
		public bool ExpandFromNodes
		{
			get { return fExpandFromNodes; }
			set { SetExpandFromNodes(value); }
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Passes null to the base constructor and gives every stored field the value named in its
		/// DefaultValue attribute, so a fresh instance matches what the designer treats as
		/// unchanged; the five image indexes start at -1 and ImageList at null.
		/// </summary>
		public QueryStructureTreeOptions(QueryBuilder Owner) : base (null)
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

		#endregion

		#region Set Methods

		/// <summary>
		/// Every Set method follows one pattern: compare, store, then NotifyUpdated, so assigning
		/// the current value triggers no refresh. Strings compare by value here, the ImageList by
		/// reference.
		/// </summary>
		private void SetExpandFieldsNodes(bool Value)
		{
			if (this.fExpandFieldsNodes != Value)
			{
				this.fExpandFieldsNodes = Value;
				NotifyUpdated();
			}
		}

		private void SetExpandFromNodes(bool Value)
		{
			if (fExpandFromNodes != Value)
			{
				fExpandFromNodes = Value;
				NotifyUpdated();
			}
		}

		private void SetExpandQueryNodes(bool Value)
		{
			if (fExpandQueryNodes != Value)
			{
				fExpandQueryNodes = Value;
				NotifyUpdated();
			}
		}

		private void SetExpandUnionsNodes(bool Value)
		{
			if (fExpandUnionsNodes != Value)
			{
				fExpandUnionsNodes = Value;
				NotifyUpdated();
			}
		}

		private void SetFieldImageIndex(int Value)
		{
			if (fFieldImageIndex != Value)
			{
				fFieldImageIndex = Value;
				NotifyUpdated();
			}
		}

		private void SetFieldsImageIndex(int Value)
		{
			if (fFieldsImageIndex != Value)
			{
				fFieldsImageIndex = Value;
				NotifyUpdated();
			}
		}

		private void SetFieldsNodeText(string Value)
		{
			if (fFieldsNodeText != Value)
			{
				fFieldsNodeText = Value;
				NotifyUpdated();
			}
		}

		private void SetFromImageIndex(int Value)
		{
			if (fFromImageIndex != Value)
			{
				fFromImageIndex = Value;
				NotifyUpdated();
			}
		}

		private void SetFromNodeText(string Value)
		{
			if (fFromNodeText != Value)
			{
				fFromNodeText = Value;
				NotifyUpdated();
			}
		}

		private void SetFromObjImageIndex(int Value)
		{
			if (fFromObjImageIndex != Value)
			{
				fFromObjImageIndex = Value;
				NotifyUpdated();
			}
		}

		private void SetImageList(ImageList Value)
		{
			if (fImageList != Value)
			{
				fImageList = Value;
				NotifyUpdated();
			}
		}

		private void SetQueriesImageIndex(int Value)
		{
			if (fQueriesImageIndex != Value)
			{
				fQueriesImageIndex = Value;
				NotifyUpdated();
			}
		}

		private void SetShowFields(bool Value)
		{
			if (fShowFields != Value)
			{
				fShowFields = Value;
				NotifyUpdated();
			}
		}

		private void SetShowFrom(bool Value)
		{
			if (fShowFrom != Value)
			{
				fShowFrom = Value;
				NotifyUpdated();
			}
		}

		private void SetTreeVisible(bool Value)
		{
			if (fTreeVisible != Value)
			{
				fTreeVisible = Value;
				NotifyUpdated();
			}
		}

		private void SetUnionsNodeText(string Value)
		{
			if (fUnionsNodeText != Value)
			{
				fUnionsNodeText = Value;
				NotifyUpdated();
			}
		}

		#endregion

		/// <summary>
		/// The base notification runs first; the owner refresh is skipped when no QueryBuilder was
		/// given.
		/// </summary>
		protected override void OnUpdated()
		{
			base.OnUpdated();
			if (fQueryBuilder != null)
				fQueryBuilder.DoUpdateControlParams();
		}

		/// <summary>
		/// Copies all sixteen stored settings from another QueryStructureTreeOptions through the
		/// public setters, so each one still compares before notifying; a source of any other type
		/// goes to base.Assign.
		/// </summary>
		public override void Assign(Object Source)
		{
			if (Source is QueryStructureTreeOptions)
			{
				// The assignments are grouped between BeginUpdate and EndUpdate, and the finally
				// block makes sure EndUpdate is reached even if a setter throws, so the
				// BeginUpdate is always matched.
				BeginUpdate();
				try
				{
					this.TreeVisible = ((QueryStructureTreeOptions)Source).TreeVisible;
					this.UnionsNodeText = ((QueryStructureTreeOptions)Source).UnionsNodeText;
					this.ShowFields = ((QueryStructureTreeOptions)Source).ShowFields;
					this.FieldsNodeText = ((QueryStructureTreeOptions)Source).FieldsNodeText;
					this.ShowFrom = ((QueryStructureTreeOptions)Source).ShowFrom;
					this.FromNodeText = ((QueryStructureTreeOptions)Source).FromNodeText;
					this.ImageList = ((QueryStructureTreeOptions)Source).ImageList;
					this.QueriesImageIndex = ((QueryStructureTreeOptions)Source).QueriesImageIndex;
					this.FieldsImageIndex = ((QueryStructureTreeOptions)Source).FieldsImageIndex;
					this.FieldImageIndex = ((QueryStructureTreeOptions)Source).FieldImageIndex;
					this.FromImageIndex = ((QueryStructureTreeOptions)Source).FromImageIndex;
					this.FromObjImageIndex = ((QueryStructureTreeOptions)Source).FromObjImageIndex;
					this.ExpandQueryNodes = ((QueryStructureTreeOptions)Source).ExpandQueryNodes;
					this.ExpandUnionsNodes = ((QueryStructureTreeOptions)Source).ExpandUnionsNodes;
					this.ExpandFieldsNodes = ((QueryStructureTreeOptions)Source).ExpandFieldsNodes;
					this.ExpandFromNodes = ((QueryStructureTreeOptions)Source).ExpandFromNodes;
				}
				finally
				{
					EndUpdate();
				}
			}
			else base.Assign(Source);
		}
		#region External Access

		private int GetTreeWidth() { return this.QueryBuilder.fStructureSpacePanel.Width; }

		/// <summary>
		/// The width is applied to the panel at once and this object keeps no copy of it.
		/// </summary>
		private void SetTreeWidth(int Value) { this.QueryBuilder.fStructureSpacePanel.Width = Value; }

		#endregion
	}
}
