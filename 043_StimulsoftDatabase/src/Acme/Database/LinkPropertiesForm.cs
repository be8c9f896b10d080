/*
 * Dialog that edits one join link between two data sources. LoadProps strips any bracket wrappers
 * from the link's expression. If what remains is a binary operator between two column references,
 * the form shows a fixed column pair with an editable operator. Otherwise it shows the whole
 * expression as free text. On OK, CheckCanClose parses that text into newExpr, and SaveProps then
 * writes back either the operator or the parsed expression. SaveProps also turns the two "all
 * from" checkboxes into a join kind class, undoing any side swap made by LoadObjects.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	public class LinkPropertiesForm : BasePropertiesForm
	{
		private Link l = null;
		/// <summary>
		/// True when the form shows the link's right data source on the left and its left source on
		/// the right.
		/// </summary>
		private bool reverseDatasources = false;
		private DataSourceBase left;
		private DataSourceBase right;
		private SQLExpressionItem expr = null;
		private SQLExpressionItem newExpr = null;
		/// <summary>
		/// Column-to-column comparison found by LoadProps; SaveProps renames its operator in place
		/// rather than building a new expression.
		/// </summary>
		private SQLExpressionOperatorBinary ec = null;
		/// <summary>
		/// Chooses the save path: set together with panelSimple's visibility in LoadProps and read
		/// back in SaveProps.
		/// </summary>
		private bool showSimplePanel = false;
		private IContainer components;
		private Panel panelObjects;
		private Panel panelLeftObj;
		private CheckBox cbAllFromLeft;
		private TextBox textLeftObj;
		private Panel panelRightObj;
		private TextBox textRightObj;
		private CheckBox cbAllFromRight;
		private Panel panelSimple;
		private Panel panelLeftCol;
		private TextBox textLeftCol;
		private Panel panelOperator;
		private ComboBox comboOperator;
		private Panel panelRightCol;
		private TextBox textRightCol;
		private Panel panelExpression;
		private TextBox textExpression;
		private StiButton bOk;
		private StiButton bCancel;
		private Label labelLeftObject;
		private Label labelRightObject;
		private Label labelRightColumn;
		private Label labelLeftColumn;
		private Label labelJoinExpression;
		private StiButtonPanel panelButtons;
		private StiToolButton separatorButtons;

		public LinkPropertiesForm()
		{
			DoubleBuffered = true;
			InitializeComponent();
			if (!DesignMode)
				Localize();
		}

		private void Localize()
		{
			Text = StiLocalization.Get("QueryBuilder", "LinkProperties");
			bOk.Text = StiLocalization.Get("Buttons", "Ok");
			bCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			labelLeftColumn.Text = StiLocalization.Get("QueryBuilder", "LabelLeftColumn");
			labelRightColumn.Text = StiLocalization.Get("QueryBuilder", "LabelRightColumn");
			labelLeftObject.Text = StiLocalization.Get("QueryBuilder", "LabelLeftObject");
			labelRightObject.Text = StiLocalization.Get("QueryBuilder", "LabelRightObject");
			cbAllFromLeft.Text = StiLocalization.Get("QueryBuilder", "SelectAllFromLeft");
			cbAllFromRight.Text = StiLocalization.Get("QueryBuilder", "SelectAllFromRight");
			labelJoinExpression.Text = StiLocalization.Get("QueryBuilder", "LabelJoinExpression");
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
		}

		#region Event handlers

		private void checkAllFromLeft_CheckedChanged(object sender, EventArgs e)
		{
			// For a link placed in WHERE with Oracle-style joins supported, the two checkboxes are
			// kept mutually exclusive.
			if (cbAllFromLeft.Checked && (l.Place == LinkPlace.Where) && l.QueryBuilder.SyntaxProvider.IsSupportOracleJoins())
				cbAllFromRight.Checked = false;
		}

		private void checkAllFromRight_CheckedChanged(object sender, EventArgs e)
		{
			if (cbAllFromRight.Checked && (l.Place == LinkPlace.Where) && l.QueryBuilder.SyntaxProvider.IsSupportOracleJoins())
				cbAllFromLeft.Checked = false;
		}

		#endregion Event handlers

		#region Methods

		/// <summary>
		/// With AReverse set, the sides and their outer flags are swapped. For example, a link from
		/// A to B whose expression is B.x = A.y shows B as left, and the left checkbox reflects the
		/// link's RightType.
		/// </summary>
		private void LoadObjects(bool AReverse)
		{
			this.reverseDatasources = AReverse;
			if (!AReverse)
			{
				this.left = this.l.LeftDatasource;
				this.right = this.l.RightDatasource;
				this.cbAllFromLeft.Checked = (this.l.LeftType == LinkSideType.Outer);
				this.cbAllFromRight.Checked = (this.l.RightType == LinkSideType.Outer);
			}
			else
			{
				this.left = this.l.RightDatasource;
				this.right = this.l.LeftDatasource;
				this.cbAllFromLeft.Checked = (this.l.RightType == LinkSideType.Outer);
				this.cbAllFromRight.Checked = (this.l.LeftType == LinkSideType.Outer);
			}

			this.textLeftObj.Text = this.left.DataSourceName;
			this.textRightObj.Text = this.right.DataSourceName;

			// In WHERE placement the checkboxes are enabled only if the syntax provider supports
			// Oracle joins; in any other placement they stay enabled.
			if ((this.l.Place == LinkPlace.Where))
			{
				if (this.l.QueryBuilder.SyntaxProvider.IsSupportOracleJoins())
				{
					this.cbAllFromLeft.Enabled = true;
					this.cbAllFromRight.Enabled = true;
				}
				else
				{
					this.cbAllFromLeft.Enabled = false;
					this.cbAllFromRight.Enabled = false;
				}
			}
			else
			{
				this.cbAllFromLeft.Enabled = true;
				this.cbAllFromRight.Enabled = true;
			}
		}

		protected override void LoadProps()
		{
			base.LoadProps();
			this.l = ((Link)(this.obj));

			Size sz;
			this.expr = this.l.LinkExpression;
			SQLExpressionItem curr = this.expr;
			// Follows LExpression through any number of bracket nodes, so ((a.x = b.y)) reaches
			// the = node.
			while ((curr != null) && (curr is SQLExpressionBrackets))
				curr = ((SQLExpressionBrackets)curr).LExpression;
			if ((curr != null) && (curr is SQLExpressionOperatorBinary) && (((SQLExpressionOperatorBinary)curr).LExpression != null) && (((SQLExpressionOperatorBinary)curr).RExpression != null)
				&& (((SQLExpressionOperatorBinary)curr).LExpression is SQLExpressionColumn) && (((SQLExpressionOperatorBinary)curr).RExpression is SQLExpressionColumn))
			{
				this.ec = (SQLExpressionOperatorBinary)curr;
				this.panelSimple.Visible = this.showSimplePanel = true;

				SQLExpressionColumn leftc = (SQLExpressionColumn)this.ec.LExpression;
				this.textLeftCol.Text = leftc.Column.SimpleSQLFullName(IdentQuotation.IfNeed);
				SQLExpressionColumn rightc = (SQLExpressionColumn)this.ec.RExpression;
				this.textRightCol.Text = rightc.Column.SimpleSQLFullName(IdentQuotation.IfNeed);

				this.sp.GetComparisonOperators(this.comboOperator.Items);
				this.comboOperator.Text = this.ec.OperatorObj.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null);
				sz = this.ClientSize;
				// Fits the form height to the visible panels. At designer sizes this is 73 + 50 +
				// 50 = 173.
				this.ClientSize = new Size(sz.Width, this.panelObjects.Height + this.panelSimple.Height + this.panelButtons.Height);
				this.ActiveControl = this.comboOperator;

				// Swaps the displayed sides when the right column's data source is not the link's
				// right source, so the shown objects line up with the shown columns.
				this.LoadObjects(!Object.ReferenceEquals(rightc.Column.Datasource, this.l.RightDatasource.AstFromSource));
			}
			else
			{
				this.LoadObjects(false);
				this.panelExpression.Visible = true;
				// A null expression is shown as empty text.
				this.textExpression.Text = (this.expr != null) ? this.expr.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null) : String.Empty;
				sz = this.ClientSize;
				// At designer sizes this is 73 + 48 + 50 = 171.
				this.ClientSize = new Size(sz.Width, this.panelObjects.Height + this.panelExpression.Height + this.panelButtons.Height);
				this.ActiveControl = this.textExpression;
			}
		}

		protected override void SaveProps()
		{
			base.SaveProps();

			if (this.showSimplePanel)
			{
				// Only the operator is editable in this mode; both columns keep their references.
				this.ec.OperatorObj.OperatorName = this.comboOperator.Text;
				this.l.NotifySQLUpdated();
			}
			else
			{
				if (this.newExpr != null)
				{
					// Gathers the names and datasets known to the link so the parsed expression's
					// references can be resolved against MetadataContainer.
					ArrayList names = new ArrayList();
					ArrayList datasets = new ArrayList();
					this.l.GatherPrepareAndFixupContext(names, datasets, true);
					this.newExpr.PrepareAndFixupRecursive(names, datasets, this.MetadataContainer);
				}
				// A null newExpr is written to the link as is.
				this.l.LinkExpression = this.newExpr;
			}

			// Without reversal, both boxes give Full, left only gives Left, right only gives Right
			// and neither gives Inner. When reversed, Left and Right trade places because the
			// displayed sides are the link's opposite ones.
			Type jt;
			if (!this.reverseDatasources)
				if (this.cbAllFromLeft.Checked)
					if (this.cbAllFromRight.Checked)
						jt = typeof(SQLJoinKindFull);
					else
						jt = typeof(SQLJoinKindLeft);
				else
					if (this.cbAllFromRight.Checked)
						jt = typeof(SQLJoinKindRight);
					else
						jt = typeof(SQLJoinKindInner);
			else
				if (this.cbAllFromLeft.Checked)
					if (this.cbAllFromRight.Checked)
						jt = typeof(SQLJoinKindFull);
					else
						jt = typeof(SQLJoinKindRight);
				else
					if (this.cbAllFromRight.Checked)
						jt = typeof(SQLJoinKindLeft);
					else
						jt = typeof(SQLJoinKindInner);
			this.l.SetJoinKindClass(jt);

			// Notifies the owning data source, if any, after the join kind changes.
			if (this.l.DatasourceOwner != null)
				this.l.DatasourceOwner.NotifySQLUpdated();
		}

		protected override void CheckCanClose()
		{
			base.CheckCanClose();

			// Parses only for OK and only in free-text mode; SaveProps uses the resulting newExpr.
			if (this.DialogResult == DialogResult.OK)
				if (this.panelExpression.Visible)
					this.newExpr = (SQLExpressionItem)this.l.QueryBuilder.SyntaxProvider.ParseLogicalExpression(this.textExpression.Text, true);
		}

		#endregion Methods

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (this.components != null)
					this.components.Dispose();
			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Designer helpers
		private void InitializeComponent()
		{
			this.panelObjects = new System.Windows.Forms.Panel();
			this.panelRightObj = new System.Windows.Forms.Panel();
			this.labelRightObject = new System.Windows.Forms.Label();
			this.cbAllFromRight = new System.Windows.Forms.CheckBox();
			this.textRightObj = new System.Windows.Forms.TextBox();
			this.panelLeftObj = new System.Windows.Forms.Panel();
			this.labelLeftObject = new System.Windows.Forms.Label();
			this.cbAllFromLeft = new System.Windows.Forms.CheckBox();
			this.textLeftObj = new System.Windows.Forms.TextBox();
			this.panelSimple = new System.Windows.Forms.Panel();
			this.panelRightCol = new System.Windows.Forms.Panel();
			this.labelRightColumn = new System.Windows.Forms.Label();
			this.textRightCol = new System.Windows.Forms.TextBox();
			this.panelOperator = new System.Windows.Forms.Panel();
			this.comboOperator = new System.Windows.Forms.ComboBox();
			this.panelLeftCol = new System.Windows.Forms.Panel();
			this.labelLeftColumn = new System.Windows.Forms.Label();
			this.textLeftCol = new System.Windows.Forms.TextBox();
			this.panelExpression = new System.Windows.Forms.Panel();
			this.labelJoinExpression = new System.Windows.Forms.Label();
			this.textExpression = new System.Windows.Forms.TextBox();
			this.bOk = new Stimulsoft.Controls.StiButton();
			this.bCancel = new Stimulsoft.Controls.StiButton();
			this.panelButtons = new Stimulsoft.Controls.StiButtonPanel();
			this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
			this.panelObjects.SuspendLayout();
			this.panelRightObj.SuspendLayout();
			this.panelLeftObj.SuspendLayout();
			this.panelSimple.SuspendLayout();
			this.panelRightCol.SuspendLayout();
			this.panelOperator.SuspendLayout();
			this.panelLeftCol.SuspendLayout();
			this.panelExpression.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelObjects
			// 
			this.panelObjects.Controls.Add(this.panelRightObj);
			this.panelObjects.Controls.Add(this.panelLeftObj);
			this.panelObjects.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelObjects.Location = new System.Drawing.Point(0, 0);
			this.panelObjects.Name = "panelObjects";
			this.panelObjects.Size = new System.Drawing.Size(345, 73);
			this.panelObjects.TabIndex = 0;
			// 
			// panelRightObj
			// 
			this.panelRightObj.Controls.Add(this.labelRightObject);
			this.panelRightObj.Controls.Add(this.cbAllFromRight);
			this.panelRightObj.Controls.Add(this.textRightObj);
			this.panelRightObj.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRightObj.Location = new System.Drawing.Point(168, 0);
			this.panelRightObj.Name = "panelRightObj";
			this.panelRightObj.Size = new System.Drawing.Size(177, 73);
			this.panelRightObj.TabIndex = 1;
			// 
			// labelRightObject
			// 
			this.labelRightObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelRightObject.Location = new System.Drawing.Point(5, 6);
			this.labelRightObject.Name = "labelRightObject";
			this.labelRightObject.Size = new System.Drawing.Size(168, 13);
			this.labelRightObject.TabIndex = 0;
			this.labelRightObject.Text = "Right Object";
			this.labelRightObject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbAllFromRight
			// 
			this.cbAllFromRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbAllFromRight.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbAllFromRight.Location = new System.Drawing.Point(0, 48);
			this.cbAllFromRight.Name = "cbAllFromRight";
			this.cbAllFromRight.Size = new System.Drawing.Size(173, 17);
			this.cbAllFromRight.TabIndex = 2;
			this.cbAllFromRight.Text = "Select All From Right";
			this.cbAllFromRight.UseVisualStyleBackColor = true;
			this.cbAllFromRight.CheckedChanged += new System.EventHandler(this.checkAllFromRight_CheckedChanged);
			// 
			// textRightObj
			// 
			this.textRightObj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textRightObj.Location = new System.Drawing.Point(5, 24);
			this.textRightObj.Name = "textRightObj";
			this.textRightObj.ReadOnly = true;
			this.textRightObj.Size = new System.Drawing.Size(168, 20);
			this.textRightObj.TabIndex = 1;
			// 
			// panelLeftObj
			// 
			this.panelLeftObj.Controls.Add(this.labelLeftObject);
			this.panelLeftObj.Controls.Add(this.cbAllFromLeft);
			this.panelLeftObj.Controls.Add(this.textLeftObj);
			this.panelLeftObj.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftObj.Location = new System.Drawing.Point(0, 0);
			this.panelLeftObj.Name = "panelLeftObj";
			this.panelLeftObj.Size = new System.Drawing.Size(168, 73);
			this.panelLeftObj.TabIndex = 0;
			// 
			// labelLeftObject
			// 
			this.labelLeftObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelLeftObject.Location = new System.Drawing.Point(3, 6);
			this.labelLeftObject.Name = "labelLeftObject";
			this.labelLeftObject.Size = new System.Drawing.Size(161, 13);
			this.labelLeftObject.TabIndex = 2;
			this.labelLeftObject.Text = "Left Object";
			this.labelLeftObject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAllFromLeft
			// 
			this.cbAllFromLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbAllFromLeft.Location = new System.Drawing.Point(4, 48);
			this.cbAllFromLeft.Name = "cbAllFromLeft";
			this.cbAllFromLeft.Size = new System.Drawing.Size(160, 17);
			this.cbAllFromLeft.TabIndex = 1;
			this.cbAllFromLeft.Text = "Select All From Left";
			this.cbAllFromLeft.UseVisualStyleBackColor = true;
			this.cbAllFromLeft.CheckedChanged += new System.EventHandler(this.checkAllFromLeft_CheckedChanged);
			// 
			// textLeftObj
			// 
			this.textLeftObj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textLeftObj.Location = new System.Drawing.Point(4, 24);
			this.textLeftObj.Name = "textLeftObj";
			this.textLeftObj.ReadOnly = true;
			this.textLeftObj.Size = new System.Drawing.Size(160, 20);
			this.textLeftObj.TabIndex = 0;
			// 
			// panelSimple
			// 
			this.panelSimple.Controls.Add(this.panelRightCol);
			this.panelSimple.Controls.Add(this.panelOperator);
			this.panelSimple.Controls.Add(this.panelLeftCol);
			this.panelSimple.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSimple.Location = new System.Drawing.Point(0, 73);
			this.panelSimple.Name = "panelSimple";
			this.panelSimple.Size = new System.Drawing.Size(345, 50);
			this.panelSimple.TabIndex = 1;
			this.panelSimple.Visible = false;
			// 
			// panelRightCol
			// 
			this.panelRightCol.Controls.Add(this.labelRightColumn);
			this.panelRightCol.Controls.Add(this.textRightCol);
			this.panelRightCol.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRightCol.Location = new System.Drawing.Point(202, 0);
			this.panelRightCol.Name = "panelRightCol";
			this.panelRightCol.Size = new System.Drawing.Size(143, 50);
			this.panelRightCol.TabIndex = 2;
			// 
			// labelRightColumn
			// 
			this.labelRightColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelRightColumn.Location = new System.Drawing.Point(5, 4);
			this.labelRightColumn.Name = "labelRightColumn";
			this.labelRightColumn.Size = new System.Drawing.Size(134, 13);
			this.labelRightColumn.TabIndex = 0;
			this.labelRightColumn.Text = "Right Column";
			this.labelRightColumn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textRightCol
			// 
			this.textRightCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textRightCol.Location = new System.Drawing.Point(5, 22);
			this.textRightCol.Name = "textRightCol";
			this.textRightCol.ReadOnly = true;
			this.textRightCol.Size = new System.Drawing.Size(134, 20);
			this.textRightCol.TabIndex = 1;
			// 
			// panelOperator
			// 
			this.panelOperator.Controls.Add(this.comboOperator);
			this.panelOperator.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelOperator.Location = new System.Drawing.Point(137, 0);
			this.panelOperator.Name = "panelOperator";
			this.panelOperator.Size = new System.Drawing.Size(65, 50);
			this.panelOperator.TabIndex = 1;
			// 
			// comboOperator
			// 
			this.comboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOperator.FormattingEnabled = true;
			this.comboOperator.Location = new System.Drawing.Point(4, 22);
			this.comboOperator.Name = "comboOperator";
			this.comboOperator.Size = new System.Drawing.Size(57, 21);
			this.comboOperator.TabIndex = 0;
			// 
			// panelLeftCol
			// 
			this.panelLeftCol.Controls.Add(this.labelLeftColumn);
			this.panelLeftCol.Controls.Add(this.textLeftCol);
			this.panelLeftCol.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftCol.Location = new System.Drawing.Point(0, 0);
			this.panelLeftCol.Name = "panelLeftCol";
			this.panelLeftCol.Size = new System.Drawing.Size(137, 50);
			this.panelLeftCol.TabIndex = 0;
			// 
			// labelLeftColumn
			// 
			this.labelLeftColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelLeftColumn.Location = new System.Drawing.Point(3, 4);
			this.labelLeftColumn.Name = "labelLeftColumn";
			this.labelLeftColumn.Size = new System.Drawing.Size(130, 13);
			this.labelLeftColumn.TabIndex = 0;
			this.labelLeftColumn.Text = "Left Column";
			this.labelLeftColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textLeftCol
			// 
			this.textLeftCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textLeftCol.Location = new System.Drawing.Point(4, 22);
			this.textLeftCol.Name = "textLeftCol";
			this.textLeftCol.ReadOnly = true;
			this.textLeftCol.Size = new System.Drawing.Size(129, 20);
			this.textLeftCol.TabIndex = 1;
			// 
			// panelExpression
			// 
			this.panelExpression.Controls.Add(this.labelJoinExpression);
			this.panelExpression.Controls.Add(this.textExpression);
			this.panelExpression.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExpression.Location = new System.Drawing.Point(0, 123);
			this.panelExpression.Name = "panelExpression";
			this.panelExpression.Size = new System.Drawing.Size(345, 48);
			this.panelExpression.TabIndex = 2;
			this.panelExpression.Visible = false;
			// 
			// labelJoinExpression
			// 
			this.labelJoinExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelJoinExpression.Location = new System.Drawing.Point(3, 4);
			this.labelJoinExpression.Name = "labelJoinExpression";
			this.labelJoinExpression.Size = new System.Drawing.Size(338, 13);
			this.labelJoinExpression.TabIndex = 0;
			this.labelJoinExpression.Text = "Join Expression";
			this.labelJoinExpression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textExpression
			// 
			this.textExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textExpression.Location = new System.Drawing.Point(4, 22);
			this.textExpression.Name = "textExpression";
			this.textExpression.Size = new System.Drawing.Size(337, 20);
			this.textExpression.TabIndex = 1;
			// 
			// bOk
			// 
			this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.bOk.Location = new System.Drawing.Point(165, 12);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(80, 26);
			this.bOk.TabIndex = 0;
			this.bOk.Text = "OK";
			this.bOk.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.bCancel.Location = new System.Drawing.Point(253, 12);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(80, 26);
			this.bCancel.TabIndex = 1;
			this.bCancel.Text = "Cancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.bOk);
			this.panelButtons.Controls.Add(this.separatorButtons);
			this.panelButtons.Controls.Add(this.bCancel);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 178);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(345, 50);
			this.panelButtons.TabIndex = 4;
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(245, 12);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(8, 26);
			this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 14;
			// 
			// LinkPropertiesForm
			// 
			this.AcceptButton = this.bOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(345, 228);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelExpression);
			this.Controls.Add(this.panelSimple);
			this.Controls.Add(this.panelObjects);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(351, 200);
			this.Name = "LinkPropertiesForm";
			this.ShowInTaskbar = false;
			this.Text = "Link Properties";
			this.panelObjects.ResumeLayout(false);
			this.panelRightObj.ResumeLayout(false);
			this.panelRightObj.PerformLayout();
			this.panelLeftObj.ResumeLayout(false);
			this.panelLeftObj.PerformLayout();
			this.panelSimple.ResumeLayout(false);
			this.panelRightCol.ResumeLayout(false);
			this.panelRightCol.PerformLayout();
			this.panelOperator.ResumeLayout(false);
			this.panelLeftCol.ResumeLayout(false);
			this.panelLeftCol.PerformLayout();
			this.panelExpression.ResumeLayout(false);
			this.panelExpression.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Designer helpers
	}
}
