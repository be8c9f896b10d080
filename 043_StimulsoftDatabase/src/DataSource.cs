/*
 * Represents one FROM source of a query as a diagram node. It wraps the parsed FROM entry
 * (astFromSource) and owns a single DataSourceControl on the union page's diagram pane. Position,
 * size, field list and check marks are kept in step between the two, and cached geometry lets
 * bounds survive while no control exists and be saved to or read from XML layout. UpdateChecks
 * derives each field's check state from the query's select list and records the checked names,
 * which UpdateCaption turns into a count prefix. Disposal tells the owning group and the query
 * before detaching from the group.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing;
using System.Collections;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database {
	#region DataSource
	[ToolboxItem(false)]
	public class DataSource : DataSourceBase {
		/// <summary>
		/// Set only by UpdateDatasourceType, which LoadFromAST calls.
		/// </summary>
		private DataSourceType fDatasourceType;
		private string fCaption;
		/// <summary>
		/// Names of the fields checked by the last UpdateChecks; a null entry stands for the "*"
		/// all-fields row.
		/// </summary>
		private ArrayList fCheckedFields;
		/// <summary>
		/// Cached bounds for the four geometry fields. All four at zero means no stored layout,
		/// which RestoreControlParams treats as "size to fit and find a free spot".
		/// </summary>
		private int fLeft;
		private int fTop;
		private int fWidth;
		private int fHeight;

		public DataSource(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
			: base(AOwner, qb, usq) {
			fCheckedFields = new ArrayList();
		}

		/// <summary>
		/// The group and query are notified only while the builder as a whole is not being torn
		/// down. The reorder request, the query notice and clearing Group share one
		/// BeginUpdate/EndUpdate so the query refreshes once.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if ((!this.QueryBuilder.IsDisposing) && (Query != null) && (Group != null)) {
				Query.BeginUpdate();
				try {
					Group.NotifyReorderNeeded();
					Query.NotifyDatasourceDestroying(this);
					Group = null;
				} finally {
					Query.EndUpdate();
				}
			}
			fCheckedFields.Clear();
			base.Dispose(disposing);
		}

		public DataSourceType DatasourceType { get { return fDatasourceType; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Alias {
			get {
				return GetAlias();
			}
			set {
				SetAlias(value);
			}
		}
		public string Caption { get { return fCaption; } }

		public MetadataFieldList Fields { get { return GetFields(); } }
		internal DataSourceControl DSControl { get { return GetDSControl(); } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Left {
			get {
				return GetLeft();
			}
			set {
				SetLeft(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Top {
			get {
				return GetTop();
			}
			set {
				SetTop(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width {
			get {
				return GetWidth();
			}
			set {
				SetWidth(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Height {
			get {
				return GetHeight();
			}
			set {
				SetHeight(value);
			}
		}

		public int IconIndex { get { return GetIconIndex(); } }

		/// <summary>
		/// Returns "" instead of null when any link of the alias chain is missing, so callers such
		/// as GetDataSourceName can compare against "".
		/// </summary>
		private string GetAlias() {
			if (astFromSource == null || astFromSource.Alias == null || astFromSource.Alias.Alias == null)
				return "";
			else
				return astFromSource.Alias.Alias.Token;
		}

		#region RefreshMetadata
		/// <summary>
		/// Re-resolves the AST against the metadata container, then refills the control's list from
		/// the fresh FieldList. The final ReloadFieldList runs whenever a control exists, even with
		/// no AST.
		/// </summary>
		public void RefreshMetadata() {
			ArrayList prepareContext = new ArrayList();
			ArrayList fixupContext = new ArrayList();
			if ((astFromSource != null) && (QueryBuilder != null)) {
				GatherPrepareAndFixupContext(prepareContext, fixupContext, false);
				astFromSource.PrepareAndFixupRecursive(prepareContext, fixupContext, this.QueryBuilder.MetadataContainer);
				if (DSControl != null) {
					// Each item shows the unquoted qualified name and carries the name object
					// itself.
					DSControl.FieldList.Items.Clear();
					for (int i = 0; i < astFromSource.FieldList.Count; i++)
						DSControl.FieldList.Items.Add(new TextAndObject(astFromSource.FieldList[i].Name.QualifiedNameWithoutQuotes,
							astFromSource.FieldList[i].Name));
				}
			}
			if (DSControl != null)
				DSControl.ReloadFieldList(this.QueryBuilder.SyntaxProvider, Fields);
		}
		#endregion
		#region Set/Get
		/// <summary>
		/// Equal values do nothing. An existing alias is retokenized, or removed for "". A missing
		/// alias is created only for a nonempty value. With no AST the call throws.
		/// </summary>
		protected virtual void SetAlias(string Value) {
			if (Alias != Value) {
				if (astFromSource != null) {
					if (astFromSource.Alias != null) {
						if (Value != "") {
							astFromSource.Alias.Alias.Token = Value;
							astFromSource.Alias.Alias.CaseSensitive = false;
						} else
							astFromSource.Alias = null;
					} else {
						if (Value != "") {
							astFromSource.Alias = new SQLAliasObjectAlias(astFromSource.SyntaxProvider);
							astFromSource.Alias.Alias = new AstTokenIdentifier(astFromSource.SyntaxProvider, Value, false);
						}
					}
					Query.NotifySQLUpdatedRecursive();
				} else
					throw new Exception("Cannot assign alias if astFromSource == null");
			}
		}

		/// <summary>
		/// Each getter refreshes the cache from the control when there is one, so the cache follows
		/// drags and resizes.
		/// </summary>
		private int GetHeight() {
			Control C = DSControl;
			if (C != null)
				fHeight = C.Height;
			return fHeight;
		}


		private int GetLeft() {
			Control C = DSControl;
			if (C != null)
				fLeft = C.Left;
			return fLeft;
		}

		private int GetTop() {
			Control C = DSControl;
			if (C != null)
				fTop = C.Top;
			return fTop;
		}

		private int GetWidth() {
			Control C = DSControl;
			if (C != null)
				fWidth = C.Width;
			return fWidth;
		}

		/// <summary>
		/// Each setter caches what the control actually holds after assignment, not the requested
		/// value; without a control only the cache changes.
		/// </summary>
		private void SetHeight(int Value) {
			Control C = DSControl;
			if (C != null) {
				C.Height = Value;
				fHeight = C.Height;
			} else
				fHeight = Value;
		}

		private void SetLeft(int Value) {
			Control C = DSControl;
			if (C != null) {
				C.Left = Value;
				fLeft = C.Left;
			} else
				fLeft = Value;
		}

		private void SetTop(int Value) {
			Control C = DSControl;
			if (C != null) {
				C.Top = Value;
				fTop = C.Top;
			} else
				fTop = Value;
		}

		private void SetWidth(int Value) {
			Control C = DSControl;
			if (C != null) {
				C.Width = Value;
				fWidth = C.Width;
			} else
				fWidth = Value;
		}
		#endregion

		/// <summary>
		/// The control is always at index 0: GetControlCount reports one control and
		/// CreateControlInternal builds it only for index 0.
		/// </summary>
		private DataSourceControl GetDSControl() {
			if (this.Controls.Count >= 1)
				return (DataSourceControl)this.Controls[0];
			else
				return null;
		}

		/// <summary>
		/// Table, Function and Other all fall to the table image.
		/// </summary>
		private int GetIconIndex() {
			int result;

			switch (DatasourceType) {
				case DataSourceType.View:
					result = this.QueryBuilder.AddObjectFormOptions.ImageIndexViews;
					break;
				case DataSourceType.StoredProc:
					result = this.QueryBuilder.AddObjectFormOptions.ImageIndexProcs;
					break;
				case DataSourceType.SubQuery:
					result = this.QueryBuilder.AddObjectFormOptions.ImageIndexQueries;
					break;
				default:
					result = this.QueryBuilder.AddObjectFormOptions.ImageIndexTables;
					break;
			}
			return result;

		}

		private MetadataFieldList GetFields() {
			if (astFromSource != null && astFromSource.FieldList != null)
				return astFromSource.FieldList;
			else
				return null;
		}

		protected override void DoAfterUpdated() {
			base.DoAfterUpdated();
			UpdateCaption();
		}
		protected override int GetControlCount() {
			return 1;
		}

		/// <summary>
		/// The control is placed on the union page's diagram pane and given a reference to it.
		/// </summary>
		protected override Control CreateControlInternal(int i) {
			if (i == 0) {
				DataSourceControl result = new DataSourceControl(this);
				this.Query.UnionPage.DiagramPane.Controls.Add(result);
				result.DiagramPane = this.Query.UnionPage.DiagramPane;
				return result;
			} else
				return null;
		}

		/// <summary>
		/// Captures the control's bounds into the cache; DSControl must exist when this runs.
		/// </summary>
		protected override void SaveControlParams(int i) {
			base.SaveControlParams(i);
			fLeft = DSControl.Left;
			fTop = DSControl.Top;
			fWidth = DSControl.Width;
			fHeight = DSControl.Height;
		}

		/// <summary>
		/// When the syntax allows it, a "*" row is inserted at index 0, shifting every field row by
		/// one; UpdateChecks uses the same offset.
		/// </summary>
		protected override void RestoreControlParams(int i) {
			DSControl.FieldList.BackColor = this.QueryBuilder.DiagramObjectColor;
			DSControl.FieldList.ForeColor = this.QueryBuilder.DiagramForeColor;
			DSControl.FieldList.Font = this.QueryBuilder.DiagramObjectFont;
			if (astFromSource != null) {
				DSControl.FieldList.Items.Clear();
				for (int j = 0; j < astFromSource.FieldList.Count; j++) {
					SQLQualifiedName s = astFromSource.FieldList[j].Name;
					DSControl.FieldList.Items.Add(new TextAndObject(s.QualifiedNameWithoutQuotes, s));
				}
				if (this.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection())
					DSControl.FieldList.Items.Insert(0, new TextAndObject("*", null));
			}
			// Example: a new source at (0,0,0,0) is sized to fit and placed by FindPos. A loaded
			// layout of X=100, Y=50, Width=0, Height=120 keeps its position but is sized to fit.
			if (fWidth == 0 && fHeight == 0 && fTop == 0 && fLeft == 0) {
				DSControl.TuneSize();
				fWidth = DSControl.Width;
				fHeight = DSControl.Height;
				System.Drawing.Point pt = Query.DiagramPane.FindPos(DSControl);
				DSControl.Left = pt.X;
				DSControl.Top = pt.Y;
			} else {
				DSControl.Left = fLeft;
				DSControl.Top = fTop;
				if (fWidth == 0 || fHeight == 0) {
					DSControl.TuneSize();
					fWidth = DSControl.Width;
					fHeight = DSControl.Height;
				} else {
					DSControl.Width = fWidth;
					DSControl.Height = fHeight;
				}
			}
			// Rebuilding the item list clears its checks, so they are reapplied last.
			UpdateChecks();
		}

		protected override void UpdateContolParams(int i) {
			base.UpdateContolParams(i);
			if (i == 0) {
				DSControl.FieldList.BackColor = this.QueryBuilder.DiagramObjectColor;
				DSControl.FieldList.ForeColor = this.QueryBuilder.DiagramForeColor;
				DSControl.FieldList.Font = this.QueryBuilder.DiagramObjectFont;
				// Set through the property so the cache updates too. Example: a default width of
				// 150 with a frame border of 4 gives 158.
				Width = this.QueryBuilder.DefaultDiagramObjectWidth + SystemInformation.FrameBorderSize.Width * 2;
				DSControl.RepaintNonClientArea();
			}
		}

		/// <summary>
		/// Order matters: view is tested before procedure, then table. Function is chosen only when
		/// a single-part function name is a procedure name. Any exception falls back to Table.
		/// </summary>
		protected void UpdateDatasourceType() {
			try {
				if (astFromSource != null)
					if (astFromSource is SQLFromObject) {
						SQLFromObject fo = (SQLFromObject)astFromSource;
						if (QueryBuilder.IsNameOfView(fo.FromObj))
							fDatasourceType = DataSourceType.View;
						else if (QueryBuilder.IsNameOfProcedure(fo.FromObj))
							fDatasourceType = DataSourceType.StoredProc;
						else if (QueryBuilder.IsNameOfTable(fo.FromObj))
							fDatasourceType = DataSourceType.Table;
						else
							fDatasourceType = DataSourceType.Other;
					} else if (astFromSource is SQLFromQuery)
						fDatasourceType = DataSourceType.SubQuery;
					else if (astFromSource is SQLFromFunction && ((SQLFromFunction)astFromSource).FromFunc.FunctionName.Count == 1 && QueryBuilder.IsNameOfProcedure(((SQLFromFunction)astFromSource).FromFunc.FunctionName))
						fDatasourceType = DataSourceType.Function;
					else
						fDatasourceType = DataSourceType.Other;
				else
					fDatasourceType = DataSourceType.Other;
			} catch {
				fDatasourceType = DataSourceType.Table;
			}
		}

		/// <summary>
		/// Example: checked [null, A, B] gives "(*2) Name", [null] gives "(*) Name", [A, B] gives
		/// "(2) Name", and none gives "Name".
		/// </summary>
		protected void UpdateCaption() {
			fCaption = DataSourceName;
			int i = fCheckedFields.Count;
			if (i > 0) {
				if (fCheckedFields.IndexOf(null) != -1)
					if (i - 1 > 0)
						fCaption = "(*" + (i - 1).ToString() + ") " + fCaption;
					else
						fCaption = "(*) " + fCaption;
				else
					fCaption = "(" + i.ToString() + ") " + fCaption;
			}
			if (DSControl != null)
				DSControl.RepaintNonClientArea();
		}

		/// <summary>
		/// A nonempty alias takes precedence over the base name.
		/// </summary>
		protected override string GetDataSourceName() {
			if (Alias != "")
				return Alias;
			else
				return base.GetDataSourceName();
		}

		#region LoadLayout
		/// <summary>
		/// Geometry is read through the properties, so a live control's current bounds are written.
		/// </summary>
		public override void SaveLayout(XmlDocument ADocument, XmlElement AUnionSubQuery) {
			XmlElement el = ADocument.CreateElement("DataSource");
			AUnionSubQuery.AppendChild(el);
			el.SetAttribute("SQL", ResultSQL);
			el.SetAttribute("X", Left.ToString());
			el.SetAttribute("Y", Top.ToString());
			el.SetAttribute("Height", Height.ToString());
			el.SetAttribute("Width", Width.ToString());
		}

		/// <summary>
		/// The element is matched by its SQL attribute; with no match the geometry stays as it was.
		/// int.Parse throws on a missing or malformed attribute.
		/// </summary>
		public override void LoadLayout(XmlElement AUnionSubQuery) {
			XmlElement el = Helpers.FindChildByNameAndAttribute("DataSource", "SQL", ResultSQL, AUnionSubQuery);
			if (el != null) {
				Left = int.Parse(el.GetAttribute("X"));
				Top = int.Parse(el.GetAttribute("Y"));
				Width = int.Parse(el.GetAttribute("Width"));
				Height = int.Parse(el.GetAttribute("Height"));
			}
		}
		#endregion

		#region Update Checks
		/// <summary>
		/// An out-of-range index only skips the UI update; a true value is still recorded in
		/// fCheckedFields.
		/// </summary>
		private void SetCheckInternal(int FieldNo, bool Value, SQLQualifiedName AFieldName) {
			if (DSControl != null && FieldNo >= 0 && FieldNo < (DSControl.FieldList.Items.Count))
				DSControl.FieldList.SetItemChecked(FieldNo, Value);
			if (Value)
				fCheckedFields.Add(AFieldName);
		}

		/// <summary>
		/// The "*" row is checked when any select item on this source has no column. Each field
		/// takes the Select flag of the first select item whose column matches under the syntax
		/// provider's comparison, otherwise false. The caption is refreshed only when a control
		/// exists.
		/// </summary>
		public override void UpdateChecks() {
			if (astFromSource != null) {
				fCheckedFields.Clear();
				CriteriaItem crit;
				bool Checked;
				if (this.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection()) {
					Checked = false;
					for (int i = 0; i < Query.SelectList.Count; i++) {
						crit = Query.SelectList[i];
						if (crit.Datasource == astFromSource && crit.Column == null) {
							Checked = true;
							break;
						}
					}
					SetCheckInternal(0, Checked, null);
				}
				int CheckIndex = this.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection() ? 1 : 0;
				for (int i = 0; i < astFromSource.FieldList.Count; i++) {
					Checked = false;
					SQLQualifiedName FieldName = astFromSource.FieldList[i].Name;
					for (int j = 0; j < Query.SelectList.Count; j++) {
						crit = Query.SelectList[j];
						if (crit.Datasource == astFromSource && crit.Column != null &&
							this.QueryBuilder.SyntaxProvider.CompareQualifiedNames(crit.Column, FieldName) == 0) {
							Checked = crit.Select;
							break;
						}
					}
					SetCheckInternal(i + CheckIndex, Checked, FieldName);
				}
				if (DSControl != null)
					UpdateCaption();
			}
		}
		#endregion

		#region Enum
		/// <summary>
		/// Inserting at the front means a parent group walking its children in reverse ends up with
		/// them in forward order.
		/// </summary>
		public override void GetDatasourcesBottomUp(ArrayList l) {
			if (astFromSource != null)
				l.Insert(0, astFromSource);
		}
		#endregion
		/// <summary>
		/// The base load runs first, then subqueries and type classification, all under one update
		/// bracket.
		/// </summary>
		public override bool LoadFromAST(SQLFromSource fs) {
			bool Result;

			BeginUpdate();
			try {
				Result = base.LoadFromAST(fs);
				LoadSubQueries(astFromSource);
				UpdateDatasourceType();
			} finally {
				EndUpdate();
			}
			return Result;
		}

		public Rectangle CalcFieldRect(SQLQualifiedName Field, bool WithWindowFrame) {
			if (DSControl != null)
				return DSControl.CalcFieldRect(Field, WithWindowFrame);
			else
				return new Rectangle(0, 0, 0, 0);
		}

		/// <summary>
		/// Returns the width drawn so callers can advance x; returns 0 when there is no icon or no
		/// image list.
		/// </summary>
		public int DrawSmallIcon(Graphics g, int x, int y) {
			int Idx = IconIndex;
			if (Idx != -1) {
				ImageList ImgList = this.QueryBuilder.AddObjectFormOptions.ImageListSmall;
				if (ImgList != null) {
					ImgList.Draw(g, x, y, Idx);
					return ImgList.ImageSize.Width;
				} else
					return 0;
			} else
				return 0;
		}

		/// <summary>
		/// The shared menu is cleared and rebuilt on every call, with Remove and Edit items.
		/// </summary>
		public override ContextMenuStrip GetPopupMenu() {
			this.QueryBuilder.PopupMenuClear();
			this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Remove"), new EventHandler(RemoveEvent), false, false, true, null);
			this.QueryBuilder.PopupMenuAddItem(null, StiLocalization.Get("QueryBuilder", "Edit"), new EventHandler(OnEditPropsEvent), true, false, true, null);
			this.QueryBuilder.PopupMenuCompleted();
			return this.QueryBuilder.PopupMenu;
		}

		public override void GetDatasources(ArrayList AList) {
			AList.Add(this);
		}
	}
	#endregion
}
