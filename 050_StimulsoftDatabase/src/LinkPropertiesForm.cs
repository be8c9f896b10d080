/*
 * Edits one query-builder link, meaning the join between two data sources, in a fixed-size dialog.
 * LoadProps reads the link's expression and picks a layout. If, under any outer brackets, the
 * expression is a binary operator with a column on each side, only the operator can be changed.
 * Otherwise the whole expression is edited as text. CheckCanClose parses that text when OK is
 * pressed, and SaveProps then writes the operator or the parsed expression back. SaveProps also
 * turns the two "all from" checkboxes into a join kind. The fields set in LoadProps are read by
 * the handlers and SaveProps, so LoadProps must run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Plans;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
	public class LinkPropertiesForm : Stimulsoft.Report.Dialogs.BasePropertiesForm
	{
        /// <summary>
        /// The link being edited, cast from obj in LoadProps.
        /// </summary>
        private Link l;
        /// <summary>
        /// True when the link's right data source is shown on the left side. SaveProps uses it to
        /// map the checkboxes back to the link's own sides.
        /// </summary>
        private bool reverseDatasources;
        /// <summary>
        /// The data sources as displayed, which may be swapped relative to the link.
        /// </summary>
        private DataSourceBase left, right;
        /// <summary>
        /// The link's expression exactly as loaded, brackets included; the complex layout displays
        /// this one.
        /// </summary>
        private SQLExpressionItem expr;
        /// <summary>
        /// Parsed by CheckCanClose in the complex layout; SaveProps runs fixup on it only when it
        /// is non-null.
        /// </summary>
        private SQLExpressionItem newExpr;
        /// <summary>
        /// The binary comparison found inside a simple expression; SaveProps renames its operator
        /// in place instead of building a new expression.
        /// </summary>
        private SQLExpressionOperatorBinary ec; 

        /// <summary>
        /// Records which layout LoadProps chose, and so which branch SaveProps takes.
        /// </summary>
        private bool showSimplePanel;

        #region Controls
        private IContainer components;
        private System.Windows.Forms.Panel panelObjects;
        private System.Windows.Forms.Panel panelLeftObj;
        private System.Windows.Forms.CheckBox cbAllFromLeft;
        private System.Windows.Forms.TextBox textLeftObj;
        private System.Windows.Forms.Panel panelRightObj;
        private System.Windows.Forms.TextBox textRightObj;
        private System.Windows.Forms.CheckBox cbAllFromRight;

        private System.Windows.Forms.Panel panelSimple;
        private System.Windows.Forms.Panel panelLeftCol;
        private System.Windows.Forms.TextBox textLeftCol;
        private System.Windows.Forms.Panel panelOperator;
        private System.Windows.Forms.ComboBox comboOperator;
        private System.Windows.Forms.Panel panelRightCol;
        private System.Windows.Forms.TextBox textRightCol;
        private System.Windows.Forms.Panel panelExpression;
        private System.Windows.Forms.TextBox textExpression;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Label labelLeftObject;
        private System.Windows.Forms.Label labelRightObject;
        private System.Windows.Forms.Label labelRightColumn;
        private System.Windows.Forms.Label labelLeftColumn;
        private System.Windows.Forms.Label labelJoinExpression;
        private StiGroupLine panelButtons;
        #endregion

        /// <summary>
        /// Localized captions replace the designer's default texts outside design mode.
        /// </summary>
        public LinkPropertiesForm()
        {
            DoubleBuffered = true;
            InitializeComponent();
            if (!DesignMode)
            {
                Localize();
            }
        }

        #region LocalizeForm
        private void Localize()
        {
            Text = StiLocalization.Get("QueryBuilder", "LinkProperties");
            
            this.bOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.bCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.labelLeftColumn.Text = StiLocalization.Get("QueryBuilder", "LabelLeftColumn");
            this.labelRightColumn.Text = StiLocalization.Get("QueryBuilder", "LabelRightColumn");
            this.labelLeftObject.Text = StiLocalization.Get("QueryBuilder", "LabelLeftObject");
            this.labelRightObject.Text = StiLocalization.Get("QueryBuilder", "LabelRightObject");
            this.cbAllFromLeft.Text = StiLocalization.Get("QueryBuilder", "SelectAllFromLeft");
            this.cbAllFromRight.Text = StiLocalization.Get("QueryBuilder", "SelectAllFromRight");
            this.labelJoinExpression.Text = StiLocalization.Get("QueryBuilder", "LabelJoinExpression");
        }
        #endregion


        #region Overrided members
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged (e);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// For a link placed in WHERE, with a syntax provider that supports Oracle-style joins, the
        /// two checkboxes exclude each other: checking one clears the other. In any other case both
        /// may be checked.
        /// </summary>
        private void checkAllFromLeft_CheckedChanged(object sender, EventArgs e)
        {
            if ((cbAllFromLeft.Checked) && (l.Place == LinkPlace.Where)
                && (l.QueryBuilder.SyntaxProvider.IsSupportOracleJoins()))
            {
                cbAllFromRight.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the left handler, clearing the left box instead.
        /// </summary>
        private void checkAllFromRight_CheckedChanged(object sender, EventArgs e)
        {
            if ((cbAllFromRight.Checked) && (l.Place == LinkPlace.Where)
                && (l.QueryBuilder.SyntaxProvider.IsSupportOracleJoins()))
            {
                cbAllFromLeft.Checked = false;
            }       
        }
        #endregion

        #region PropertiesForm overrides
        /// <summary>
        /// AReverse swaps which side of the link appears on the left. For example, with AReverse
        /// true and the link's RightType Outer, the left box shows the link's right data source and
        /// the left checkbox is checked.
        /// </summary>
        private void LoadObjects(bool AReverse)
        {
            reverseDatasources = AReverse;
            if (!AReverse)
            {
                left = l.LeftDatasource;
                right = l.RightDatasource;
                // These assignments fire the CheckedChanged handlers. In the exclusive WHERE mode,
                // a link with both sides Outer therefore loads with only the right box checked.
                cbAllFromLeft.Checked = (l.LeftType == LinkSideType.Outer);
                cbAllFromRight.Checked = (l.RightType == LinkSideType.Outer);
            }
            else
            {
                left = l.RightDatasource;
                right = l.LeftDatasource;
                cbAllFromLeft.Checked = (l.RightType == LinkSideType.Outer);
                cbAllFromRight.Checked = (l.LeftType == LinkSideType.Outer);
            }

            textLeftObj.Text = left.DataSourceName;
            textRightObj.Text = right.DataSourceName;

            //I have to check provider type of syntax provider. 
            if (l.Place == LinkPlace.Where)
            {
                if (l.QueryBuilder.SyntaxProvider.IsSupportOracleJoins())
                {
                    cbAllFromLeft.Enabled = true;
                    cbAllFromRight.Enabled = true;
                }
                else
                {
                    cbAllFromLeft.Enabled = false;
                    cbAllFromRight.Enabled = false;
                }
            }
            else
            {
                cbAllFromLeft.Enabled = true;
                cbAllFromRight.Enabled = true;
            }

        }

        protected override void LoadProps()
        {
            base.LoadProps();

            l = (Link)obj;

            expr = l.LinkExpression;

            //Ignore all brackets
            SQLExpressionItem e = expr;
            // Unwraps nested brackets through LExpression, so ((A.id = B.id)) is still treated as
            // simple.
            while ((e != null) && (e is SQLExpressionBrackets))
            {
                e = ((SQLExpressionBrackets)e).LExpression;
            }

            // Simple only when both operands are columns. A.id = B.id qualifies; A.id = 5, or any
            // AND or OR chain, falls to the text editor.
            if ((e != null) && (e is SQLExpressionOperatorBinary) 
                && (((SQLExpressionOperatorBinary)e).LExpression != null)
                && (((SQLExpressionOperatorBinary)e).RExpression != null)
                && (((SQLExpressionOperatorBinary)e).LExpression is SQLExpressionColumn)
                && (((SQLExpressionOperatorBinary)e).RExpression is SQLExpressionColumn) )
            {
                //Simple expression
                ec = (SQLExpressionOperatorBinary)e;
                panelSimple.Visible = showSimplePanel = true;
    
                SQLExpressionColumn c = (SQLExpressionColumn)ec.LExpression;
                this.textLeftCol.Text = c.Column.SimpleSQLFullName(IdentQuotation.IfNeed);
                c = (SQLExpressionColumn)ec.RExpression;
                this.textRightCol.Text = c.Column.SimpleSQLFullName(IdentQuotation.IfNeed);
                sp.GetComparisonOperators(this.comboOperator.Items);
                this.comboOperator.Text = ec.OperatorObj.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null);

                // Sizes the client area to the visible panels only, so the hidden alternative
                // panel leaves no gap: 73 + 50 + 46 = 169 here.
                ClientSize = new Size(
                    ClientSize.Width,
                    panelObjects.Height + panelSimple.Height + panelButtons.Height);
                ActiveControl = comboOperator;
                // Here c is the right operand. If its data source is the link's right source,
                // nothing is swapped. For Customers.id = Orders.cid, where the link's right source
                // is Customers, the right operand is on Orders, so the display is reversed and
                // shows Customers on the left, matching the operand order.
                LoadObjects(!(c.Column.Datasource == l.RightDatasource.AstFromSource));
            }
            else
            {
                //Complex expression
                LoadObjects(false);
                this.panelExpression.Visible = true;
                this.textExpression.Text = expr.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null);

                // Height is 73 + 48 + 46 = 167 for this layout.
                ClientSize = new Size(
                    ClientSize.Width,
                    panelObjects.Height + panelExpression.Height  + panelButtons.Height);

                ActiveControl = this.textExpression;
            }
        }

        protected override void SaveProps()
        {
            base.SaveProps();

            Type t;
            ArrayList arrcpc = new ArrayList();
            ArrayList arrimc = new ArrayList();

            if (showSimplePanel) 
            {
                // Only the operator name changes; both column operands stay the same objects.
                ec.OperatorObj.OperatorName = comboOperator.Text;
                l.NotifySQLUpdated();
            }
            else
            {
                if (newExpr != null)
                {
                    // The context is gathered from the link, then the freshly parsed expression is
                    // fixed up against it and the metadata container before it replaces the old
                    // expression.
                    l.GatherPrepareAndFixupContext(arrcpc, arrimc, true);
                    newExpr.PrepareAndFixupRecursive(arrcpc, arrimc, this.MetadataContainer);
                }
                l.LinkExpression = newExpr;
            }

            // Both boxes checked gives a Full join and neither gives Inner. With a single box
            // checked, the displayed left side becomes a Left join when not reversed. When
            // reversed it becomes a Right join, because the displayed left is then the link's
            // right side.
            if (!reverseDatasources)
            {
                if (cbAllFromLeft.Checked)
                {
                    if (cbAllFromRight.Checked)
                    {
                        t = typeof(SQLJoinKindFull);
                    }
                    else
                    {
                        t = typeof(SQLJoinKindLeft);
                    }
                }
                else
                {
                    if (cbAllFromRight.Checked)
                    {
                        t = typeof(SQLJoinKindRight);
                    }
                    else
                    {
                        t = typeof(SQLJoinKindInner);
                    }
                }
            }
            else
            {
                if (cbAllFromLeft.Checked)
                {
                    if (cbAllFromRight.Checked)
                    {
                        t = typeof(SQLJoinKindFull);
                    }
                    else
                    {
                        t = typeof(SQLJoinKindRight);
                    }
                }
                else
                {
                    if (cbAllFromRight.Checked)
                    {
                        t = typeof(SQLJoinKindLeft);
                    }
                    else
                    {
                        t = typeof(SQLJoinKindInner);
                    }
                }
            }
            l.SetJoinKindClass(t);
            // The owner is notified only when the link has one.
            if (l.DatasourceOwner != null)
            {
                l.DatasourceOwner.NotifySQLUpdated();
            }
        }

        /// <summary>
        /// This runs before SaveProps, and on OK in the text layout it fills newExpr, which
        /// SaveProps assigns. In the simple layout, or on Cancel, it parses nothing.
        /// </summary>
        protected override void CheckCanClose()
        {
            base.CheckCanClose();

            if ((DialogResult == DialogResult.OK) && (panelExpression.Visible))
            {
                newExpr = this.l.QueryBuilder.SyntaxProvider.ParseLogicalExpression(textExpression.Text, true);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
	
		#region Designer
        /// <summary>
        /// Layout: panelObjects docks at the top at 73 high and panelButtons at the bottom at 46.
        /// panelSimple (50) and panelExpression (48) both start hidden until LoadProps shows one of
        /// them.
        /// </summary>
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
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.panelButtons = new Stimulsoft.Controls.StiGroupLine();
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
            this.bOk.Location = new System.Drawing.Point(165, 12);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(80, 24);
            this.bOk.TabIndex = 0;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(251, 12);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(80, 24);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.bOk);
            this.panelButtons.Controls.Add(this.bCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.panelButtons.LineStyle = Stimulsoft.Controls.StiLineStyle.Dot;
            this.panelButtons.Location = new System.Drawing.Point(0, 182);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(345, 46);
            this.panelButtons.TabIndex = 4;
            // 
            // LinkPropertiesForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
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
            this.ResumeLayout(false);

		}
		#endregion
	}
}
