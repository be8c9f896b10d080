/*
 * Models one FROM-clause source (table, view, procedure, function or subquery) in the query
 * builder diagram. It is backed by the parsed from-source node astFromSource and shown by a single
 * DataSourceControl. Geometry reads through to that control when it exists and otherwise falls
 * back to cached fields; SaveControlParams fills the cache, and RestoreControlParams and
 * LoadLayout apply it again. LoadFromAST loads the node and then classifies it with
 * UpdateDatasourceType. UpdateChecks matches the query's select list against the node's field
 * list, ticks the control's items, records the checked fields and rebuilds the caption.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class DataSource : DataSourceBase
    {
		#region Content of properties

		#region DatasourceType

		/// <summary>
		/// Kind of source, assigned only in UpdateDatasourceType; GetIconIndex turns it into the
		/// diagram icon.
		/// </summary>
		private DataSourceType fDatasourceType;

		public DataSourceType DatasourceType
		{
			get
			{
				return fDatasourceType;
			}
		}
		#endregion

		#region Alias, Caption

		/// <summary>
		/// Display text that UpdateCaption builds from the data source name plus a prefix counting
		/// the checked fields; it is read-only outside this class.
		/// </summary>
		private string fCaption;

		/// <summary>
		/// The alias is stored in the syntax node, not in this object, and the attribute keeps the
		/// designer from serializing it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Alias
		{
			get
			{
				return GetAlias();
			}
			set
			{
				SetAlias(value);
			}
		}

		public  string Caption
		{
			get
			{
				return fCaption;
			}
		}
		#endregion

		#region Fields

		public MetadataFieldList Fields
		{
			get
			{
                return GetFields();
			}
		}

		/// <summary>
		/// Qualified names of the fields ticked by the last UpdateChecks, in item order; a null
		/// entry stands for the all-fields '*' row. UpdateCaption counts it and Dispose clears it.
		/// </summary>
		private ArrayList fCheckedFields;

		#endregion

		#region DSControl

		/// <summary>
		/// Null until controls are created, which is why many members below test it before use.
		/// </summary>
		internal DataSourceControl DSControl
		{
			get
			{
				return GetDSControl();
			}
		}
		#endregion

		#region Left, Top, Width, Height

		/// <summary>
		/// Cached geometry, used when no control exists; the getters refresh it from the control
		/// whenever one is present, so it keeps the last known values. All four at zero mark a
		/// source with no saved position (see RestoreControlParams).
		/// </summary>
		private int fLeft;
		private int fTop;
		private int fWidth;
		private int fHeight;
		
		/// <summary>
		/// Left, Top, Width and Height go through the live control when there is one, so the
		/// designer is told not to serialize them.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Left
		{
			get
			{
				return GetLeft();
			}
			set
			{
				SetLeft(value);
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Top
		{
			get
			{
				return GetTop();
			}
			set
			{
				SetTop(value);
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width
		{
			get
			{
				return GetWidth();
			}
			set
			{
				SetWidth(value);
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Height
		{
			get
			{
				return GetHeight();
			}
			set
			{
				SetHeight(value);
			}
		}
		#endregion
		#region IconIndex
		/// <summary>
		/// Tables, functions and Other all fall to the default and share the table image;
		/// DrawSmallIcon treats an index of -1 as no icon.
		/// </summary>
		private int GetIconIndex()
		{
			int res;
			switch (DatasourceType)
			{
				case DataSourceType.View:
					res = QueryBuilder.AddObjectFormOptions.ImageIndexViews;
					break;
				
				case DataSourceType.StoredProc:
					res = QueryBuilder.AddObjectFormOptions.ImageIndexProcs;
					break;
				
				case DataSourceType.SubQuery:
					res = QueryBuilder.AddObjectFormOptions.ImageIndexQueries;
					break;
				
				default:
					res = QueryBuilder.AddObjectFormOptions.ImageIndexTables;
					break;
			}
			return res;
		}

	    public int IconIndex => GetIconIndex();

	    #endregion
		#endregion
		
		/// <summary>
		/// Returns null, not an empty list, when either the node or its field list is missing, so
		/// callers must handle null.
		/// </summary>
		private MetadataFieldList GetFields()
		{
			if (astFromSource != null)
			{
				if (astFromSource.FieldList != null)
					return astFromSource.FieldList;
				else
					return null;
			}
			else
			{
				return null;
			}
		}
		
		#region Constructors, Dispose

		/// <summary>
		/// Unless the whole builder is being disposed, the source detaches from its group inside an
		/// update bracket on the query. Group.NotifyReorderNeeded has to run before Group is
		/// cleared, because it is reached through Group. EndUpdate sits in finally so the bracket
		/// closes even if a notification throws.
		/// </summary>
		protected  override void Dispose(bool disposing)
		{
			if (!QueryBuilder.IsDisposing && this.Query != null && this.Group != null)
			{
				this.Query.BeginUpdate();
				try
				{
                    Group.NotifyReorderNeeded();
				    Query.NotifyDatasourceDestroying(this);
					Group = null;
				}
				finally
				{
					this.Query.EndUpdate();
				}
			}
			fCheckedFields.Clear();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The checked-fields list is created here because UpdateCaption, UpdateChecks and Dispose
		/// use it directly.
		/// </summary>
		public DataSource(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq) : base(AOwner, qb, usq)
		{
			fCheckedFields = new ArrayList();
		}
		
		#endregion

		#region Методы доступа к свойствам объекта, жестко обозначенным

		/// <summary>
		/// Returns the empty string when the node, its alias clause or the alias identifier is
		/// missing; throughout this class, empty means no alias.
		/// </summary>
		private string GetAlias()
		{
			if ((astFromSource != null) && (((SQLFromSource)astFromSource).Alias != null) && (((SQLFromSource)astFromSource).Alias.Alias != null))
			{
				return ((SQLFromSource)astFromSource).Alias.Alias.Token;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Setting the current value does nothing, and setting a different value with no node
		/// throws. An empty value removes the alias clause. A non-empty value either renames the
		/// existing token, marking it not case sensitive, or builds a new alias clause with an
		/// identifier. Either way the whole query is then told that its SQL changed.
		/// </summary>
		protected virtual void SetAlias(string Value)
		{
		    if (Alias == Value)
		        return;

		    if (astFromSource == null)
		        throw new Exception("Cannot assign alias if astFromSource == null");

		    if (((SQLFromSource)astFromSource).Alias != null)
		    {
		        if (Value != "")
		        {
		            ((SQLFromSource)astFromSource).Alias.Alias.Token = Value;
		            ((SQLFromSource)astFromSource).Alias.Alias.CaseSensitive = false;
		        }
		        else
		        {
		            ((SQLFromSource) astFromSource).Alias = null;
		        }
		    }
		    else if (Value != "")
		    {
		        ((SQLFromSource) astFromSource).Alias = new SQLAliasObjectAlias(((AstNode) astFromSource).SyntaxProvider);
		        ((SQLFromSource) astFromSource).Alias.Alias = new AstTokenIdentifier(((AstNode) astFromSource).SyntaxProvider, Value, false);
		    }

		    Query.NotifySQLUpdatedRecursive();
		}

		/// <summary>
		/// Each getter copies the live control's value into the cache before returning it, so the
		/// cache follows the control.
		/// </summary>
		private int GetHeight()
		{
			Control ctrl = DSControl;
			if (ctrl != null)
			{
				fHeight = ctrl.Height;
			}
			return fHeight;
		}
		
		private int GetLeft()
		{
			Control ctrl = DSControl;
			if (ctrl != null)
			{
				fLeft = ctrl.Left;
			}
			return fLeft;
		}

		private int GetTop()
		{
			Control ctrl = DSControl;
			if (ctrl != null)
			{
				fTop = ctrl.Top;
			}
			return fTop;
		}
		
		private int GetWidth()
		{
			Control ctrl = DSControl;
			if (ctrl != null)
			{
				fWidth = ctrl.Width;
			}
			return fWidth;
		}
		
		/// <summary>
		/// Each setter writes to the control and reads the value back, so the cache holds what the
		/// control actually applied. Without a control only the cache changes, and
		/// RestoreControlParams applies it later.
		/// </summary>
		private void SetHeight(int Value)
		{
			Control ctrl = DSControl;
		    if (ctrl != null)
		    {
		        ctrl.Height = Value;
		        fHeight = ctrl.Height;
		    }
		    else
		    {
		        fHeight = Value;
		    }
		}
		
		private void SetLeft(int Value)
		{
			Control ctrl = DSControl;
		    if (ctrl != null)
		    {
		        ctrl.Left = Value;
		        fLeft = ctrl.Left;
		    }
		    else
		    {
		        fLeft = Value;
		    }
		}

		private void SetTop(int Value)
		{
			Control ctrl = DSControl;
		    if (ctrl != null)
		    {
		        ctrl.Top = Value;
		        fTop = ctrl.Top;
		    }
		    else
		    {
		        fTop = Value;
		    }
		}
		
		private void SetWidth(int Value)
		{
			Control ctrl = DSControl;
		    if (ctrl != null)
		    {
		        ctrl.Width = Value;
		        fWidth = ctrl.Width;
		    }
		    else
		    {
		        fWidth = Value;
		    }
		}
		#endregion
		#region DataSourceControl
		/// <summary>
		/// Relies on GetControlCount and CreateControlInternal producing exactly one
		/// DataSourceControl at index 0.
		/// </summary>
		private DataSourceControl GetDSControl()
		{
			if (Controls.Count >= 1 )
				return (DataSourceControl)Controls[0];
			else
				return null;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// The caption is rebuilt after every completed update, once the base processing has run.
		/// </summary>
		protected  override void DoAfterUpdated()
		{
			base.DoAfterUpdated();
			UpdateCaption();
		}
		
		protected  override int GetControlCount()
		{
			return 1;
		}
		
		/// <summary>
		/// Only index 0 gets a control: the window is added to the union page's diagram pane and
		/// linked back to that pane, and any other index gets null.
		/// </summary>
		protected  override System.Windows.Forms.Control CreateControlInternal(int i)
		{
		    if (i != 0)
		        return null;

		    DataSourceControl tmpControl = new DataSourceControl(this);
		    this.Query.UnionPage.DiagramPane.Controls.Add(tmpControl);
		    tmpControl.DiagramPane = this.Query.UnionPage.DiagramPane;
		    return tmpControl;
		}
		
		/// <summary>
		/// Copies the control's geometry into the cache so RestoreControlParams can reapply it.
		/// </summary>
		protected  override void SaveControlParams(int i)
		{
			base.SaveControlParams(i);
			fLeft = DSControl.Left;
			fTop = DSControl.Top;
			fWidth = DSControl.Width;
			fHeight = DSControl.Height;
		}
		
		/// <summary>
		/// Applies the diagram colour and font, then refills the field list with one item per node
		/// field carrying its qualified name. When the syntax supports all-fields selection, a '*'
		/// item with a null object goes in at index 0, which is why UpdateChecks shifts field
		/// indexes by one.
		/// </summary>
		protected override void RestoreControlParams(int i)
		{
			DSControl.FieldList.BackColor = QueryBuilder.DiagramObjectColor;
			DSControl.FieldList.Font = QueryBuilder.DiagramObjectFont;

			if (astFromSource != null)
			{
				DSControl.FieldList.Items.Clear();
				
				for (int j = 0; j < ((SQLFromSource)astFromSource).FieldList.Count; j++)
				{
					SQLQualifiedName s = ((SQLFromSource)astFromSource).FieldList[j].Name;
					DSControl.FieldList.Items.Add(new TextAndObject(s.QualifiedNameWithoutQuotes, s));
				}
				if (QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection())
				{
					DSControl.FieldList.Items.Insert(0, new TextAndObject("*", null));
				}
			}

			// All four cached values at zero means there is no saved geometry, so the control
			// sizes itself and the pane picks a free position for it. A source loaded with X=10,
			// Y=20, Width=0, Height=0 takes the else branch: it keeps position 10,20 but is
			// auto-sized.
			if ((fWidth == 0) & (fHeight == 0) & (fTop == 0) & (fLeft == 0))
			{
				DSControl.TuneSize();
				fWidth = DSControl.Width;
				fHeight = DSControl.Height;
				System.Drawing.Point p = Query.DiagramPane.FindPos(DSControl);
				DSControl.Left = p.X;
				DSControl.Top = p.Y;
			}
			else
			{
				DSControl.Left = fLeft;
				DSControl.Top = fTop;
				if (fWidth == 0 | fHeight == 0)
				{
					DSControl.TuneSize();
					fWidth = DSControl.Width;
					fHeight = DSControl.Height;
				}
				else
				{
					DSControl.Width = fWidth;
					DSControl.Height = fHeight;
				}
			}
			// Checks are reapplied because the field items were just rebuilt and start unticked.
			UpdateChecks();
		}
		
		/// <summary>
		/// Only the first control is restyled. Width goes through the property so the control and
		/// the cache both take the default diagram width plus two frame borders; for example, a
		/// default of 150 with a border of 4 gives 158.
		/// </summary>
		protected  override void UpdateContolParams(int i)
		{
			base.UpdateContolParams(i);
		    if (i != 0)
		        return;

		    DSControl.FieldList.BackColor = QueryBuilder.DiagramObjectColor;
		    DSControl.FieldList.Font = QueryBuilder.DiagramObjectFont;
		    Width = this.QueryBuilder.DefaultDiagramObjectWidth + SystemInformation.FrameBorderSize.Width * 2;
            DSControl.RepaintNonClientArea();
		}
		#endregion

		#region Public methods
		
		/// <summary>
		/// A named object is tested as a view, then a procedure, then a table, so a name matching
		/// several kinds takes the first. A subquery node becomes SubQuery. A function node becomes
		/// Function only when its name has exactly one entry and is a known procedure name.
		/// Everything else, including a missing node, is Other, and any exception thrown during the
		/// lookups sets Table.
		/// </summary>
		protected void UpdateDatasourceType()
		{
			try
			{
				if (astFromSource != null)
				{
					if (astFromSource is SQLFromObject)
					{
						SQLFromObject fo = (SQLFromObject)astFromSource;
						if (QueryBuilder.IsNameOfView(fo.FromObj))
						{
							fDatasourceType = DataSourceType.View;
						}
						else if (QueryBuilder.IsNameOfProcedure(fo.FromObj))
						{
							fDatasourceType = DataSourceType.StoredProc;
						}
						else if (QueryBuilder.IsNameOfTable(fo.FromObj))
						{
							fDatasourceType = DataSourceType.Table;
						}
						else
						{
							fDatasourceType = DataSourceType.Other;
						}
					}
					else if (astFromSource is SQLFromQuery)
					{
						fDatasourceType = DataSourceType.SubQuery;
					}
					else if ((astFromSource is SQLFromFunction) && (((SQLFromFunction)astFromSource).FromFunc.FunctionName.Count == 1) && (QueryBuilder.IsNameOfProcedure(((SQLFromFunction)astFromSource).FromFunc.FunctionName)))
					{
						fDatasourceType = DataSourceType.Function;
					}
					else
					{
						fDatasourceType = DataSourceType.Other;
					}
				}
				else
				{
					fDatasourceType = DataSourceType.Other;
				}
			}
			catch
			{
				fDatasourceType = DataSourceType.Table;
			}
		}

		/// <summary>
		/// With n ticked fields the caption is '(n) Name'. When the '*' row is ticked it is left
		/// out of the count, so '*' plus two fields gives '(*2) Name' and '*' alone gives '(*)
		/// Name'. Nothing ticked leaves the bare name. The frame is then repainted so the new
		/// caption shows.
		/// </summary>
		protected void UpdateCaption()
		{
			fCaption = DataSourceName;
			int fnum = fCheckedFields.Count;
			if (fnum > 0)
			{
				if (fCheckedFields.IndexOf(null) != -1) // Если содержит null, то есть * - все поля
				{
					if (fnum - 1 > 0)
					{
						fCaption = "(*" + (fnum - 1).ToString() + ") " + fCaption;
					}
					else
					{
						fCaption = "(*) " + fCaption;
					}
				}
				else
				{
					fCaption = "(" + fnum.ToString() + ") " + fCaption;
				}
			}
			if (DSControl != null)
			{
				DSControl.RepaintNonClientArea();
			}
		}

        /// <summary>
        /// A non-empty alias replaces the name supplied by the base class.
        /// </summary>
        protected override String GetDataSourceName()
        {
            if (Alias != "")
            {
                return Alias;
            }
            else
            {
                return base.GetDataSourceName();
            }
        }

        #endregion

        #region virtual
		/// <summary>
		/// Сохраняет позиционную информацию о себе в XML документе.
		/// </summary>
		public override void SaveLayout(XmlDocument ADocument, XmlElement AUnionSubQuery)
		{
			// The element is keyed by the generated SQL, so the SQL text must match at load time
			// for this geometry to be found again.
			XmlElement el = ADocument.CreateElement("DataSource");
			AUnionSubQuery.AppendChild(el);
			el.SetAttribute("SQL", ResultSQL);
			el.SetAttribute("X", Left.ToString());
			el.SetAttribute("Y", Top.ToString());
			el.SetAttribute("Height", Height.ToString());
			el.SetAttribute("Width", Width.ToString());
		}
		
		public override void LoadLayout(XmlElement AUnionSubQuery)
		{
			// When no element matches, the geometry is left untouched. The values go through the
			// property setters, so they reach the control if one exists or wait in the cache. A
			// missing or non-numeric attribute makes int.Parse throw.
			XmlElement el = Helpers.FindChildByNameAndAttribute("DataSource", "SQL", ResultSQL, AUnionSubQuery);
			if (el != null) 
			{
				Left = int.Parse(el.GetAttribute("X"));
				Top = int.Parse(el.GetAttribute("Y"));
				Width = int.Parse(el.GetAttribute("Width"));
				Height = int.Parse(el.GetAttribute("Height"));
			}
		}

		/// <summary>
		/// Base loading, subquery loading and reclassification run inside an update bracket that is
		/// closed even on failure; the result is the base's change flag.
		/// </summary>
		public override bool LoadFromAST(SQLFromSource fs)
		{
			BeginUpdate();
			bool res;
			try
			{
				res = base.LoadFromAST(fs); // true if switched something
				LoadSubQueries(astFromSource);
				UpdateDatasourceType();
			}
			finally
			{
				EndUpdate();
			}
			return res;
		}
		
		/// <summary>
		/// Refreshes metadata of current tableref (actually asks database)
		/// </summary>
		public void RefreshMetadata()
		{
			// Collects the surrounding columns and tables, re-resolves the node against the
			// builder's metadata container, and refills the control's items from the node's field
			// list. ReloadFieldList then receives the syntax provider and Fields.
			ArrayList lColumns = new ArrayList();
			ArrayList lTables = new ArrayList();
			if (astFromSource != null && QueryBuilder != null)
			{
				GatherPrepareAndFixupContext(lColumns, lTables, false);
				astFromSource.PrepareAndFixupRecursive(lColumns, lTables, QueryBuilder.MetadataContainer);
                if (DSControl != null)
				{
					DSControl.FieldList.Items.Clear();
					for (int i = 0;i < ((SQLFromSource)astFromSource).FieldList.Count;i++)
				    {
						DSControl.FieldList.Items.Add(new TextAndObject(((SQLFromSource)astFromSource).FieldList[i].Name.QualifiedNameWithoutQuotes, ((SQLFromSource)astFromSource).FieldList[i].Name));
					}
				}
			}
			if (DSControl != null)
			{
				DSControl.ReloadFieldList(QueryBuilder.SyntaxProvider, Fields);
			}
		}

		/// <summary>
		/// Ticks or unticks the item only when the control exists and FieldNo is in range, but
		/// records the name only when ticked. This keeps fCheckedFields in item order even without
		/// a control.
		/// </summary>
		private void SetCheckInternal(int FieldNo, bool Value, SQLQualifiedName AFieldName)
		{
			if (DSControl != null)
			{
				if (FieldNo >= 0 && FieldNo < DSControl.FieldList.Items.Count)
				{
					DSControl.FieldList.SetItemChecked(FieldNo, Value);
				}
			}
			if (Value)
			{
				fCheckedFields.Add(AFieldName);
			}
		}

		/// <summary>
		/// The check list is cleared and rebuilt from the query's select list on every call;
		/// without a node nothing changes.
		/// </summary>
		public override void UpdateChecks()
		{
			if (astFromSource != null)
			{
				fCheckedFields.Clear();
				CriteriaItem cri;
				bool with_anything;
			    // The '*' row is ticked when any select item refers to this source with no column.
			    if (QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection())
			    {
			        with_anything = false;
			        for (int i = 0; i < Query.SelectList.Count; i++)
			        {
			            cri = Query.SelectList[i];
			            if ((cri.Datasource == astFromSource) && (cri.Column == null))
			            {
			                with_anything = true;
			                break;
			            }
			        }
			        SetCheckInternal(0, with_anything, null);
			    }

			    // Each field takes the Select flag of the first select item on this source whose
			    // column compares equal to the field's name, and stays unticked if none matches.
			    // base_shift skips the '*' item: with all-fields selection supported, field 0 is
			    // item 1.
			    int base_shift = QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection() ? 1 : 0;
			    for (int i = 0; i < ((SQLFromSource) astFromSource).FieldList.Count; i++)
			    {
			        with_anything = false;
			        SQLQualifiedName fn = ((SQLFromSource) astFromSource).FieldList[i].Name;
			        for (int j = 0; j < Query.SelectList.Count; j++)
			        {
			            cri = Query.SelectList[j];
			            if ((cri.Datasource == astFromSource) && (cri.Column != null) && (QueryBuilder.SyntaxProvider.CompareQualifiedNames(cri.Column, fn) == 0))
			            {
			                with_anything = cri.Select;
			                break;
			            }
			        }
			        SetCheckInternal(i + base_shift, with_anything, fn);
			    }
			    if (DSControl != null)
			    {
			        UpdateCaption();
			    }
			}
		}

		/// <summary>
		/// Prepends the node, so when a group visits its children from last to first the list ends
		/// in forward order.
		/// </summary>
		public override void GetDatasourcesBottomUp(ArrayList l)
		{
			if (astFromSource != null)
			{
				l.Insert(0, astFromSource);
			}
		}

        /// <summary>
        /// Without a control, an empty rectangle at the origin is returned.
        /// </summary>
        public System.Drawing.Rectangle CalcFieldRect(SQLQualifiedName Field, bool WithWindowFrame)
        {
            if (DSControl != null)
            {
                return DSControl.CalcFieldRect(Field, WithWindowFrame);
            }
            else
            {
                return new System.Drawing.Rectangle(0, 0, 0, 0);
            }
        }

		/// <summary>
		/// Returns the width drawn, or 0 when there is no icon index or no image list, so a caller
		/// can advance x by the result.
		/// </summary>
		public int DrawSmallIcon(System.Drawing.Graphics g, int x, int y)
		{
		    int ii = IconIndex;
		    if (ii == -1)
		        return 0;

		    ImageList il = QueryBuilder.AddObjectFormOptions.ImageListSmall;
		    if (il == null)
		        return 0;

		    il.Draw(g, x, y, ii);
		    return il.ImageSize.Width;
		}
		
		/// <summary>
		/// Rebuilds the builder's shared popup menu with localized Remove and Edit items and
		/// returns it.
		/// </summary>
		public override ContextMenuStrip GetPopupMenu()
		{
			QueryBuilder.PopupMenuClear();
			QueryBuilder.PopupMenuAddItem(null, Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "Remove"), new EventHandler(RemoveEvent), false, false, true, null);
			QueryBuilder.PopupMenuAddItem(null, Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "Edit"), new EventHandler(OnEditPropsEvent), true, false, true, null);
			QueryBuilder.PopupMenuCompleted();
			return QueryBuilder.PopupMenu;
		}
		
		/// <summary>
		/// A plain source contributes only itself; groups extend this to their children.
		/// </summary>
		public override void GetDatasources(ArrayList AList)
		{
			AList.Add(this);
		}

		#endregion
	}
}
