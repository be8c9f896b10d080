/*
 * Edits the MySQL-specific parts of a union sub-query's SELECT through one dialog: option flags,
 * the cache hint, an INTO OUTFILE or DUMPFILE clause, GROUP BY WITH ROLLUP, LIMIT/OFFSET and the
 * lock mode. LoadProps casts the edited object and its AST extenders into the private fields, then
 * copies their values into checkboxes, radio buttons and text boxes. SaveProps writes the controls
 * back into those same extender objects, so LoadProps must run first. The CheckedChanged handlers
 * chain enable states: cbInto drives rbOutFile, rbOutFile drives the FIELDS and LINES checkboxes,
 * and each checkbox drives its text box.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
    public class QueryPropertiesMySQLForm : BasePropertiesForm
    {
        #region protected methods
        protected override void LoadProps()
        {
            base.LoadProps();
            // The edited object must be a UnionSubQuery. This cast and the extender and
            // syntax-provider casts after it throw InvalidCastException if the runtime types
            // differ.
            usq = (UnionSubQuery)this.obj;
            q = usq.QueryAST;
            e = (MySQLSubQuerySelectExpressionExtender)q.Extender; 
            ge = (MySQLGroupByListExtender)usq.SelectList.GroupByAST.Extender;
            // Each flag is tested by masking. For example, with Options = HighPriority | SQLCache,
            // cbHighPriority is checked and cbStraightJoin is left unchecked.
            cbHighPriority.Checked = (e.Options & MySQLSubQuerySelectOption.HighPriority) == MySQLSubQuerySelectOption.HighPriority;
            cbStraightJoin.Checked = (e.Options & MySQLSubQuerySelectOption.StraightJoin) == MySQLSubQuerySelectOption.StraightJoin;
            cbSmallResult.Checked = (e.Options & MySQLSubQuerySelectOption.SQLSmallResult) == MySQLSubQuerySelectOption.SQLSmallResult;
            cbBigResult.Checked = (e.Options & MySQLSubQuerySelectOption.SQLBigResult) == MySQLSubQuerySelectOption.SQLBigResult;
            cbBufferResult.Checked = (e.Options & MySQLSubQuerySelectOption.SQLBufferResult) == MySQLSubQuerySelectOption.SQLBufferResult;
            cbCalcFoundRows.Checked = (e.Options & MySQLSubQuerySelectOption.SQLCalcFoundRows) == MySQLSubQuerySelectOption.SQLCalcFoundRows;
            // The checkbox is enabled only when ServerVersionInt is greater than 40000, so a value
            // of exactly 40000 disables it. Its Checked state is still set above, and SaveProps
            // still saves it.
            cbCalcFoundRows.Enabled = ((MySQLSyntaxProvider)q.SyntaxProvider).ServerVersionInt > 40000;
            // The single "Cache Option" checkbox stands for either hint: it is checked if SQLCache
            // or SQLNoCache is present.
            cbCacheOp.Checked = (e.Options & MySQLSubQuerySelectOption.SQLNoCache) == MySQLSubQuerySelectOption.SQLNoCache ||
                                (e.Options & MySQLSubQuerySelectOption.SQLCache) == MySQLSubQuerySelectOption.SQLCache;
            // The handler is called directly because setting Checked to the value it already has
            // raises no CheckedChanged event. Without this call, the radio buttons' enabled state
            // could stay out of step with the loaded value.
            this.cbCacheOp_CheckedChanged(this, EventArgs.Empty);
            if (cbCacheOp.Checked)
            {
                rbCache.Checked = (e.Options & MySQLSubQuerySelectOption.SQLCache) == MySQLSubQuerySelectOption.SQLCache;
                // rbNoCache is set only when SQLCache is absent, so the SQLCache flag wins if both
                // flags are set.
                if (!rbCache.Checked) rbNoCache.Checked = (e.Options & MySQLSubQuerySelectOption.SQLNoCache) == MySQLSubQuerySelectOption.SQLNoCache;
            }
            // A non-null IntoFile means the query has an INTO clause. Its runtime type then
            // selects OUTFILE or DUMPFILE below.
            cbInto.Checked = e.IntoFile != null;
            cbInto_CheckedChanged(this, EventArgs.Empty);
            if (cbInto.Checked)
            {
                if (e.IntoFile is MySQLSelectIntoOutfile)
                {
                    rbOutFile.Checked = true;
                    // The checkbox enable states for FIELDS and LINES depend on rbOutFile, so they
                    // are refreshed here before their values are loaded.
                    rbOutFile_CheckedChanged(this, EventArgs.Empty);
                    MySQLSelectIntoOutfile iof = (MySQLSelectIntoOutfile)e.IntoFile;
                    cbFTerminated.Checked = iof.FieldsTerminatedBy != null;
                    // Trim removes every leading and trailing single or double quote. For example,
                    // the token "';'" becomes ";", but a token whose content is itself only quote
                    // characters becomes an empty string.
                    if (iof.FieldsTerminatedBy != null) eFTerm.Text = iof.FieldsTerminatedBy.Token.Trim(new char[] {'\'', '"'});
                    else eFTerm.Text = "";
                    cbFEnclosed.Checked = iof.FieldsEnclosedBy != null;
                    if (iof.FieldsEnclosedBy != null) eFEnc.Text = iof.FieldsEnclosedBy.Token.Trim(new char[] {'\'', '"'});
                    else eFEnc.Text = "";
                    cbFEnclosedOpt.Checked = iof.FieldsEnclosedByOptionally;
                    cbFEscaped.Checked = iof.FieldsEscapedBy != null;
                    if (iof.FieldsEscapedBy != null) eFEsc.Text = iof.FieldsEscapedBy.Token.Trim(new char[] {'\'', '"'});
                    else eFEsc.Text = "\\\\";
                    cbRStarting.Checked = iof.LinesStartingBy != null;
                    if (iof.LinesStartingBy != null) eRStart.Text = iof.LinesStartingBy.Token.Trim(new char[] {'\'', '"'});
                    else eRStart.Text = "";
                    cbRTerminated.Checked = iof.LinesTerminatedBy != null;
                    if (iof.LinesTerminatedBy != null) eRTerm.Text = iof.LinesTerminatedBy.Token.Trim(new char[] {'\'', '"'});
                    else eRTerm.Text = "";
                    eFileName.Text = e.IntoFile.FileName.Token.Trim(new char[] {'\'', '"'});
                }
                else 
                {
                    rbDumpFile.Checked = true;
                    // rbOutFile is now unchecked, so this call disables every FIELDS and LINES
                    // control for the DUMPFILE case.
                    rbOutFile_CheckedChanged(this, EventArgs.Empty);
                    eFileName.Text = e.IntoFile.FileName.Token.Trim(new char[] {'\'', '"'});
                }
            }
            cbGroupByWithRollup.Checked = ge.WithRollup;
            cbLimit.Checked = e.Limit != null;
            this.cbLimit_CheckedChanged(this, EventArgs.Empty);
            if (e.Limit != null)
            {
                eLimit.Text = e.Limit.Limit.ToString();
                // OFFSET counts as present if the limit object is either of the two offset-bearing
                // classes. A plain SQLLimit leaves it unchecked.
                cbOffset.Checked = (e.Limit is SQLOffsetLimit) || (e.Limit is SQLLimitOffset);
                this.cbOffset_CheckedChanged(this, EventArgs.Empty);
                if (cbOffset.Checked)
                {
                    // Each offset class keeps its own Offset property, so the code casts to the
                    // matching class to read it.
                    if (e.Limit is SQLOffsetLimit)  eOffset.Text = ((SQLOffsetLimit)e.Limit).Offset.ToString();
                    else eOffset.Text = ((SQLLimitOffset)e.Limit).Offset.ToString();
                }
            }
            cbLock.Checked = e.Lock != MySQLSubQueryLockMode.None;
            this.cbLock_CheckedChanged(this, EventArgs.Empty);
            if (e.Lock != MySQLSubQueryLockMode.None)
            {
                // When lock mode is None, neither radio button is touched and both keep their
                // previous state.
                rbLockForUpdate.Checked = e.Lock == MySQLSubQueryLockMode.ForUpdate;
                rbLockInShareMode.Checked = e.Lock == MySQLSubQueryLockMode.LockInShare;
            }
            // The dialog always opens on the General page, whichever tab was last shown.
            this.tabControl.SelectedTab = this.pageOptions;
        }

        /// <summary>
        /// Clear Or Set a flag if b equals true
        /// </summary>
        /// <param name="b">Need to set</param>
        /// <param name="op">Flag</param>
        private void ProcessOption(bool b, MySQLSubQuerySelectOption op)
        {
            // For example, with Options = HighPriority | StraightJoin, op = StraightJoin and b =
            // false, the result is HighPriority. Setting or clearing a flag leaves all other bits
            // unchanged.
            if (b) e.Options = e.Options | op;
            else e.Options = e.Options & ~op;
        }

        /// <summary>
        /// Create a string literral and assign it to astring if Used,
        /// null otherwise
        /// </summary>
        private void ProcessStringLiteral(bool Used, ref AstTokenString AString, string Text)
        {
            // An existing token object is reused and only its Token text is replaced. The text is
            // wrapped in single quotes exactly as typed, so typing "\t" gives the token "'\t'"
            // with a literal backslash and t.
            if (Used)
            {
                if (AString == null) AString = new AstTokenString(e.SyntaxProvider);
                AString.Token = "'" + Text + "'";
            }
            else
                AString = null;
        }
        protected override void SaveProps()
        {
            base.SaveProps();
            // Each flag is set or cleared from its checkbox, so flags on the extender that have no
            // checkbox here are left unchanged.
            this.ProcessOption(cbHighPriority.Checked, MySQLSubQuerySelectOption.HighPriority);
            this.ProcessOption(cbBigResult.Checked, MySQLSubQuerySelectOption.SQLBigResult);
            this.ProcessOption(cbBufferResult.Checked, MySQLSubQuerySelectOption.SQLBufferResult);
            this.ProcessOption(cbStraightJoin.Checked, MySQLSubQuerySelectOption.StraightJoin);
            this.ProcessOption(cbSmallResult.Checked, MySQLSubQuerySelectOption.SQLSmallResult);
            this.ProcessOption(cbCalcFoundRows.Checked, MySQLSubQuerySelectOption.SQLCalcFoundRows);
            if (cbCacheOp.Checked)
            {
                // Each cache flag follows its own radio button. If neither radio button is
                // checked, both flags end up cleared.
                this.ProcessOption(rbCache.Checked, MySQLSubQuerySelectOption.SQLCache);
                this.ProcessOption(rbNoCache.Checked, MySQLSubQuerySelectOption.SQLNoCache);
            } 
            else 
            {
                e.Options = e.Options & ~MySQLSubQuerySelectOption.SQLCache;
                e.Options = e.Options & ~MySQLSubQuerySelectOption.SQLNoCache;
            }

            // Any existing INTO object is discarded and a new one is built from the controls, so
            // no earlier OUTFILE settings carry over.
            e.IntoFile = null;
            if (cbInto.Checked)
            {
                if (rbOutFile.Checked)
                {
                    MySQLSelectIntoOutfile iof = new MySQLSelectIntoOutfile(e.SyntaxProvider);
                    e.IntoFile = iof;
                    // The fields are passed by ref so that ProcessStringLiteral can create or null
                    // the token on the new OUTFILE object itself.
                    ProcessStringLiteral(cbFTerminated.Checked, ref iof.FieldsTerminatedBy, eFTerm.Text);
                    ProcessStringLiteral(cbFEnclosed.Checked, ref iof.FieldsEnclosedBy, eFEnc.Text);
                    iof.FieldsEnclosedByOptionally = cbFEnclosedOpt.Checked;
                    ProcessStringLiteral(cbFEscaped.Checked, ref iof.FieldsEscapedBy, eFEsc.Text);
                    ProcessStringLiteral(cbRStarting.Checked, ref iof.LinesStartingBy, eRStart.Text);
                    ProcessStringLiteral(cbRTerminated.Checked, ref iof.LinesTerminatedBy, eRTerm.Text);
                }
                else
                    e.IntoFile = new MySQLSelectIntoDumpFile(e.SyntaxProvider);
                // The file name goes into whichever INTO object was just created, wrapped in
                // single quotes.
                e.IntoFile.FileName = new AstTokenString(e.SyntaxProvider, "'" + eFileName.Text + "'");
            }
            ge.WithRollup = cbGroupByWithRollup.Checked;
            if (cbLimit.Checked)
            {
                if (cbOffset.Checked)
                {
                    // An existing offset-bearing limit of either class is kept, so its form is
                    // preserved. Anything else is replaced with a new SQLLimitOffset.
                    if (e.Limit == null || !((e.Limit is SQLLimitOffset) || (e.Limit is SQLOffsetLimit)))
                        e.Limit = new SQLLimitOffset(e.SyntaxProvider);
                    if (e.Limit is SQLLimitOffset)
                        ((SQLLimitOffset)e.Limit).Offset = Int32.Parse(eOffset.Text);
                    else
                        ((SQLOffsetLimit)e.Limit).Offset = Int32.Parse(eOffset.Text);
                }
                else if (e.Limit == null || e.Limit.GetType() != typeof(SQLLimit))
                    e.Limit = new SQLLimit(e.SyntaxProvider);
                // Int32.Parse throws FormatException on non-numeric text and OverflowException
                // beyond Int32. For example, "10" is accepted and "ten" throws.
                e.Limit.Limit = Int32.Parse(eLimit.Text);
            }
            else e.Limit = null;
            if (cbLock.Checked)
            {
                // If cbLock is checked but neither radio button is, the lock mode is saved as
                // None.
                if (rbLockForUpdate.Checked) 
                    e.Lock = MySQLSubQueryLockMode.ForUpdate;
                else if (rbLockInShareMode.Checked)
                    e.Lock = MySQLSubQueryLockMode.LockInShare;
                else e.Lock = MySQLSubQueryLockMode.None;
            } 
            else e.Lock = MySQLSubQueryLockMode.None;
            
        }
        /// <summary>
        /// The parse results are discarded. These calls only make the same invalid LIMIT or OFFSET
        /// text throw here that SaveProps would otherwise fail on.
        /// </summary>
        protected override void CheckCanClose()
        {
            base.CheckCanClose();
            if (cbLimit.Checked)
            {
                Int32.Parse(eLimit.Text);
                if (cbOffset.Checked) Int32.Parse(eOffset.Text);
            }
        }

        #endregion
        #region private methods
        private void cbCacheOp_CheckedChanged(object sender, EventArgs e)
        {
            this.rbCache.Enabled = this.cbCacheOp.Checked;
            this.rbNoCache.Enabled = this.cbCacheOp.Checked;
        }
        /// <summary>
        /// The radio buttons' Enabled state is set before the rbOutFile handler runs, because that
        /// handler reads rbOutFile.Enabled.
        /// </summary>
        private void cbInto_CheckedChanged(object sender, EventArgs e)
        {
            this.rbOutFile.Enabled = this.cbInto.Checked; 
            this.rbDumpFile.Enabled = this.cbInto.Checked;
            this.rbOutFile_CheckedChanged(this, EventArgs.Empty);
            this.eFileName.Enabled = this.cbInto.Checked;
        }
        private void cbFTerminated_CheckedChanged(object sender, EventArgs e)
        {
            // Requiring both Checked and Enabled lets disabling a parent control switch off its
            // text box, even while the checkbox stays checked.
            this.eFTerm.Enabled = this.cbFTerminated.Checked && this.cbFTerminated.Enabled;
        }
        private void cbFEnclosed_CheckedChanged(object sender, EventArgs e)
        {
            this.eFEnc.Enabled = this.cbFEnclosed.Checked && this.cbFEnclosed.Enabled;
            // OPTIONALLY only makes sense with ENCLOSED BY, so it follows the same condition as
            // the ENCLOSED BY text box.
            this.cbFEnclosedOpt.Enabled = this.cbFEnclosed.Checked && this.cbFEnclosed.Enabled;
        }
        private void cbFEscaped_CheckedChanged(object sender, EventArgs e)
        {
            this.eFEsc.Enabled = this.cbFEscaped.Checked && this.cbFEscaped.Enabled;
        }
        /// <summary>
        /// Each checkbox's Enabled is set first and then its handler runs, so each text box
        /// reflects the new parent state. rbDumpFile has no handler of its own; this one also runs
        /// when rbOutFile becomes unchecked because rbDumpFile was chosen.
        /// </summary>
        private void rbOutFile_CheckedChanged(object sender, EventArgs e)
        {
            this.cbFTerminated.Enabled = this.rbOutFile.Checked && this.rbOutFile.Enabled;
            this.cbFTerminated_CheckedChanged(this, EventArgs.Empty);
            this.cbFEnclosed.Enabled = this.rbOutFile.Checked && this.rbOutFile.Enabled;
            this.cbFEnclosed_CheckedChanged(this, EventArgs.Empty);
            this.cbFEscaped.Enabled = this.rbOutFile.Checked && this.rbOutFile.Enabled;
            this.cbFEscaped_CheckedChanged(this, EventArgs.Empty);
            this.cbRStarting.Enabled = this.rbOutFile.Checked && this.rbOutFile.Enabled;
            this.cbRStarting_CheckedChanged(this, EventArgs.Empty);
            this.cbRTerminated.Enabled = this.rbOutFile.Checked && this.rbOutFile.Enabled; 
            this.cbRTerminated_CheckedChanged(this, EventArgs.Empty);
        }
        private void cbRStarting_CheckedChanged(object sender, EventArgs e)
        {
            this.eRStart.Enabled = this.cbRStarting.Checked && this.cbRStarting.Enabled;
        }
        private void cbRTerminated_CheckedChanged(object sender, EventArgs e)
        {
            this.eRTerm.Enabled = this.cbRTerminated.Checked && this.cbRTerminated.Enabled;
        }

        private void cbLimit_CheckedChanged(object sender, EventArgs e)
        {
            this.eLimit.Enabled = this.cbLimit.Checked;
            this.cbOffset.Enabled = this.cbLimit.Checked;
            // eOffset depends on cbOffset.Enabled, which the line above just changed.
            this.cbOffset_CheckedChanged(this, EventArgs.Empty);
        }

        private void cbOffset_CheckedChanged(object sender, EventArgs e)
        {
            this.eOffset.Enabled = this.cbOffset.Checked && this.cbOffset.Enabled;
        }

        private void cbLock_CheckedChanged(object sender, EventArgs e)
        {
            this.rbLockForUpdate.Enabled = this.cbLock.Checked;
            this.rbLockInShareMode.Enabled = this.cbLock.Checked;
        }

        #endregion 
        #region private vars
        /// <summary>
        /// These four fields are assigned only in LoadProps and are then read by SaveProps and
        /// ProcessStringLiteral.
        /// </summary>
        private UnionSubQuery usq;
        private SQLSubQuerySelectExpression q;
        private MySQLSubQuerySelectExpressionExtender e;
        private MySQLGroupByListExtender ge;
        #endregion
        public QueryPropertiesMySQLForm()
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            // Localize replaces only the window title and the OK and Cancel captions. All other
            // captions keep their designer text.
            if (!this.DesignMode)
                this.Localize();
        }
        #region Localize
        private void Localize()
        {
            this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("QueryBuilder", "QueryProperties");
            this.bOk.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.bCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only when disposing is true and the container
            // is not null.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Generated Code

        private System.ComponentModel.IContainer components;

		#endregion

        private Stimulsoft.Controls.StiButton bOk;
        private Stimulsoft.Controls.StiTabControl tabControl;
        private Stimulsoft.Controls.StiTabPage pageOptions;
        private Stimulsoft.Controls.StiGroupBox groupBox1;
        private Stimulsoft.Controls.StiTabPage pageSelectInto;
        private Stimulsoft.Controls.StiTabPage pageLock;
        private Stimulsoft.Controls.StiCheckBox cbStraightJoin;
        private Stimulsoft.Controls.StiCheckBox cbHighPriority;
        private Stimulsoft.Controls.StiCheckBox cbCalcFoundRows;
        private Stimulsoft.Controls.StiCheckBox cbSmallResult;
        private Stimulsoft.Controls.StiCheckBox cbBufferResult;
        private Stimulsoft.Controls.StiCheckBox cbBigResult;
        private Stimulsoft.Controls.StiRadioButton rbCache;
        private Stimulsoft.Controls.StiCheckBox cbCacheOp;
        private Stimulsoft.Controls.StiRadioButton rbNoCache;
        private Stimulsoft.Controls.StiGroupBox groupBox2;
        private Stimulsoft.Controls.StiCheckBox cbGroupByWithRollup;
        private Stimulsoft.Controls.StiGroupBox groupBox3;
        private Stimulsoft.Controls.StiTextBox eFTerm;
        private Stimulsoft.Controls.StiCheckBox cbFTerminated;
        private Stimulsoft.Controls.StiRadioButton rbOutFile;
        private Stimulsoft.Controls.StiRadioButton rbDumpFile;
        private Stimulsoft.Controls.StiTextBox eFileName;
        private Stimulsoft.Controls.StiCheckBox cbInto;
        private Stimulsoft.Controls.StiCheckBox cbFEnclosed;
        private Stimulsoft.Controls.StiTextBox eFEnc;
        private Stimulsoft.Controls.StiTextBox eFEsc;
        private Stimulsoft.Controls.StiCheckBox cbFEscaped;
        private Stimulsoft.Controls.StiCheckBox cbFEnclosedOpt;
        private Stimulsoft.Controls.StiGroupBox groupBox4;
        private Stimulsoft.Controls.StiCheckBox cbRStarting;
        private Stimulsoft.Controls.StiTextBox eRTerm;
        private Stimulsoft.Controls.StiCheckBox cbRTerminated;
        private Stimulsoft.Controls.StiTextBox eRStart;
        private Stimulsoft.Controls.StiGroupBox groupBox5;
        private Stimulsoft.Controls.StiCheckBox cbOffset;
        private Stimulsoft.Controls.StiTextBox eLimit;
        private Stimulsoft.Controls.StiCheckBox cbLimit;
        private Stimulsoft.Controls.StiGroupBox groupBox6;
        private Stimulsoft.Controls.StiRadioButton rbLockInShareMode;
        private Stimulsoft.Controls.StiRadioButton rbLockForUpdate;
        private Stimulsoft.Controls.StiCheckBox cbLock;
        private Stimulsoft.Controls.StiTextBox eOffset;
        private Stimulsoft.Controls.StiButtonPanel glButtons;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        private Stimulsoft.Controls.StiButton bCancel;

        /// <summary>
        /// Designer layout. The starting values (tab and newline escapes as typed text, two
        /// backslashes, "filename.dat", limits of "0", OUTFILE and SQL_CACHE selected) appear only
        /// when LoadProps leaves a control unset. For example, eFileName keeps "filename.dat" when
        /// there is no INTO clause.
        /// </summary>
        private void InitializeComponent()
        {
            this.bOk = new Stimulsoft.Controls.StiButton();
            this.bCancel = new Stimulsoft.Controls.StiButton();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageOptions = new Stimulsoft.Controls.StiTabPage();
            this.groupBox2 = new Stimulsoft.Controls.StiGroupBox();
            this.cbGroupByWithRollup = new Stimulsoft.Controls.StiCheckBox();
            this.groupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.rbNoCache = new Stimulsoft.Controls.StiRadioButton();
            this.rbCache = new Stimulsoft.Controls.StiRadioButton();
            this.cbCacheOp = new Stimulsoft.Controls.StiCheckBox();
            this.cbCalcFoundRows = new Stimulsoft.Controls.StiCheckBox();
            this.cbSmallResult = new Stimulsoft.Controls.StiCheckBox();
            this.cbBufferResult = new Stimulsoft.Controls.StiCheckBox();
            this.cbBigResult = new Stimulsoft.Controls.StiCheckBox();
            this.cbStraightJoin = new Stimulsoft.Controls.StiCheckBox();
            this.cbHighPriority = new Stimulsoft.Controls.StiCheckBox();
            this.pageSelectInto = new Stimulsoft.Controls.StiTabPage();
            this.groupBox4 = new Stimulsoft.Controls.StiGroupBox();
            this.eRTerm = new Stimulsoft.Controls.StiTextBox();
            this.cbRTerminated = new Stimulsoft.Controls.StiCheckBox();
            this.eRStart = new Stimulsoft.Controls.StiTextBox();
            this.cbRStarting = new Stimulsoft.Controls.StiCheckBox();
            this.groupBox3 = new Stimulsoft.Controls.StiGroupBox();
            this.eFEsc = new Stimulsoft.Controls.StiTextBox();
            this.cbFEscaped = new Stimulsoft.Controls.StiCheckBox();
            this.cbFEnclosedOpt = new Stimulsoft.Controls.StiCheckBox();
            this.eFEnc = new Stimulsoft.Controls.StiTextBox();
            this.cbFEnclosed = new Stimulsoft.Controls.StiCheckBox();
            this.eFTerm = new Stimulsoft.Controls.StiTextBox();
            this.cbFTerminated = new Stimulsoft.Controls.StiCheckBox();
            this.rbOutFile = new Stimulsoft.Controls.StiRadioButton();
            this.rbDumpFile = new Stimulsoft.Controls.StiRadioButton();
            this.eFileName = new Stimulsoft.Controls.StiTextBox();
            this.cbInto = new Stimulsoft.Controls.StiCheckBox();
            this.pageLock = new Stimulsoft.Controls.StiTabPage();
            this.groupBox6 = new Stimulsoft.Controls.StiGroupBox();
            this.rbLockInShareMode = new Stimulsoft.Controls.StiRadioButton();
            this.rbLockForUpdate = new Stimulsoft.Controls.StiRadioButton();
            this.cbLock = new Stimulsoft.Controls.StiCheckBox();
            this.groupBox5 = new Stimulsoft.Controls.StiGroupBox();
            this.eOffset = new Stimulsoft.Controls.StiTextBox();
            this.cbOffset = new Stimulsoft.Controls.StiCheckBox();
            this.eLimit = new Stimulsoft.Controls.StiTextBox();
            this.cbLimit = new Stimulsoft.Controls.StiCheckBox();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.tabControl.SuspendLayout();
            this.pageOptions.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pageSelectInto.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pageLock.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.bOk.Location = new System.Drawing.Point(331, 12);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 26);
            this.bOk.TabIndex = 0;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.bCancel.Location = new System.Drawing.Point(414, 12);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 26);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageOptions);
            this.tabControl.Controls.Add(this.pageSelectInto);
            this.tabControl.Controls.Add(this.pageLock);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(476, 283);
            this.tabControl.TabIndex = 0;
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.groupBox2);
            this.pageOptions.Controls.Add(this.groupBox1);
            this.pageOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageOptions.Location = new System.Drawing.Point(0, 34);
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.Size = new System.Drawing.Size(476, 249);
            this.pageOptions.TabIndex = 0;
            this.pageOptions.Text = "General";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbGroupByWithRollup);
            this.groupBox2.Location = new System.Drawing.Point(8, 154);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(460, 44);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "GROUP BY";
            // 
            // cbGroupByWithRollup
            // 
            this.cbGroupByWithRollup.AutoSize = true;
            this.cbGroupByWithRollup.Location = new System.Drawing.Point(6, 19);
            this.cbGroupByWithRollup.Name = "cbGroupByWithRollup";
            this.cbGroupByWithRollup.Size = new System.Drawing.Size(101, 17);
            this.cbGroupByWithRollup.TabIndex = 0;
            this.cbGroupByWithRollup.Text = "WITH ROLLUP";
            this.cbGroupByWithRollup.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbNoCache);
            this.groupBox1.Controls.Add(this.rbCache);
            this.groupBox1.Controls.Add(this.cbCacheOp);
            this.groupBox1.Controls.Add(this.cbCalcFoundRows);
            this.groupBox1.Controls.Add(this.cbSmallResult);
            this.groupBox1.Controls.Add(this.cbBufferResult);
            this.groupBox1.Controls.Add(this.cbBigResult);
            this.groupBox1.Controls.Add(this.cbStraightJoin);
            this.groupBox1.Controls.Add(this.cbHighPriority);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 146);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // rbNoCache
            // 
            this.rbNoCache.AutoSize = true;
            this.rbNoCache.Location = new System.Drawing.Point(248, 56);
            this.rbNoCache.Name = "rbNoCache";
            this.rbNoCache.Size = new System.Drawing.Size(110, 17);
            this.rbNoCache.TabIndex = 8;
            this.rbNoCache.Text = "SQL_NO_CACHE";
            this.rbNoCache.UseVisualStyleBackColor = true;
            // 
            // rbCache
            // 
            this.rbCache.AutoSize = true;
            this.rbCache.Checked = true;
            this.rbCache.Location = new System.Drawing.Point(248, 33);
            this.rbCache.Name = "rbCache";
            this.rbCache.Size = new System.Drawing.Size(88, 17);
            this.rbCache.TabIndex = 7;
            this.rbCache.TabStop = true;
            this.rbCache.Text = "SQL_CACHE";
            this.rbCache.UseVisualStyleBackColor = true;
            // 
            // cbCacheOp
            // 
            this.cbCacheOp.Location = new System.Drawing.Point(229, 11);
            this.cbCacheOp.Name = "cbCacheOp";
            this.cbCacheOp.Size = new System.Drawing.Size(219, 17);
            this.cbCacheOp.TabIndex = 6;
            this.cbCacheOp.Text = "Cache Option:";
            this.cbCacheOp.UseVisualStyleBackColor = true;
            this.cbCacheOp.CheckedChanged += new System.EventHandler(this.cbCacheOp_CheckedChanged);
            // 
            // cbCalcFoundRows
            // 
            this.cbCalcFoundRows.AutoSize = true;
            this.cbCalcFoundRows.Location = new System.Drawing.Point(6, 126);
            this.cbCalcFoundRows.Name = "cbCalcFoundRows";
            this.cbCalcFoundRows.Size = new System.Drawing.Size(164, 17);
            this.cbCalcFoundRows.TabIndex = 5;
            this.cbCalcFoundRows.Text = "SQL_CALC_FOUND_ROWS";
            this.cbCalcFoundRows.UseVisualStyleBackColor = true;
            // 
            // cbSmallResult
            // 
            this.cbSmallResult.AutoSize = true;
            this.cbSmallResult.Location = new System.Drawing.Point(6, 103);
            this.cbSmallResult.Name = "cbSmallResult";
            this.cbSmallResult.Size = new System.Drawing.Size(137, 17);
            this.cbSmallResult.TabIndex = 4;
            this.cbSmallResult.Text = "SQL_SMALL_RESULT";
            this.cbSmallResult.UseVisualStyleBackColor = true;
            // 
            // cbBufferResult
            // 
            this.cbBufferResult.AutoSize = true;
            this.cbBufferResult.Location = new System.Drawing.Point(6, 80);
            this.cbBufferResult.Name = "cbBufferResult";
            this.cbBufferResult.Size = new System.Drawing.Size(144, 17);
            this.cbBufferResult.TabIndex = 3;
            this.cbBufferResult.Text = "SQL_BUFFER_RESULT";
            this.cbBufferResult.UseVisualStyleBackColor = true;
            // 
            // cbBigResult
            // 
            this.cbBigResult.AutoSize = true;
            this.cbBigResult.Location = new System.Drawing.Point(6, 57);
            this.cbBigResult.Name = "cbBigResult";
            this.cbBigResult.Size = new System.Drawing.Size(120, 17);
            this.cbBigResult.TabIndex = 2;
            this.cbBigResult.Text = "SQL_BIG_RESULT";
            this.cbBigResult.UseVisualStyleBackColor = true;
            // 
            // cbStraightJoin
            // 
            this.cbStraightJoin.AutoSize = true;
            this.cbStraightJoin.Location = new System.Drawing.Point(6, 34);
            this.cbStraightJoin.Name = "cbStraightJoin";
            this.cbStraightJoin.Size = new System.Drawing.Size(111, 17);
            this.cbStraightJoin.TabIndex = 1;
            this.cbStraightJoin.Text = "STRAIGHT_JOIN";
            this.cbStraightJoin.UseVisualStyleBackColor = true;
            // 
            // cbHighPriority
            // 
            this.cbHighPriority.AutoSize = true;
            this.cbHighPriority.Location = new System.Drawing.Point(6, 11);
            this.cbHighPriority.Name = "cbHighPriority";
            this.cbHighPriority.Size = new System.Drawing.Size(110, 17);
            this.cbHighPriority.TabIndex = 0;
            this.cbHighPriority.Text = "HIGH_PRIORITY";
            this.cbHighPriority.UseVisualStyleBackColor = true;
            // 
            // pageSelectInto
            // 
            this.pageSelectInto.Controls.Add(this.groupBox4);
            this.pageSelectInto.Controls.Add(this.groupBox3);
            this.pageSelectInto.Controls.Add(this.rbOutFile);
            this.pageSelectInto.Controls.Add(this.rbDumpFile);
            this.pageSelectInto.Controls.Add(this.eFileName);
            this.pageSelectInto.Controls.Add(this.cbInto);
            this.pageSelectInto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSelectInto.Location = new System.Drawing.Point(0, 34);
            this.pageSelectInto.Name = "pageSelectInto";
            this.pageSelectInto.Size = new System.Drawing.Size(476, 249);
            this.pageSelectInto.TabIndex = 0;
            this.pageSelectInto.Text = "INTO Clause";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.eRTerm);
            this.groupBox4.Controls.Add(this.cbRTerminated);
            this.groupBox4.Controls.Add(this.eRStart);
            this.groupBox4.Controls.Add(this.cbRStarting);
            this.groupBox4.Location = new System.Drawing.Point(112, 174);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(356, 66);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "LINES";
            // 
            // eRTerm
            // 
            this.eRTerm.Location = new System.Drawing.Point(126, 40);
            this.eRTerm.Name = "eRTerm";
            this.eRTerm.Size = new System.Drawing.Size(42, 20);
            this.eRTerm.TabIndex = 3;
            this.eRTerm.Text = "\\n";
            // 
            // cbRTerminated
            // 
            this.cbRTerminated.AutoSize = true;
            this.cbRTerminated.Location = new System.Drawing.Point(6, 42);
            this.cbRTerminated.Name = "cbRTerminated";
            this.cbRTerminated.Size = new System.Drawing.Size(114, 17);
            this.cbRTerminated.TabIndex = 1;
            this.cbRTerminated.Text = "TERMINATED BY";
            this.cbRTerminated.UseVisualStyleBackColor = true;
            this.cbRTerminated.CheckedChanged += new System.EventHandler(this.cbRTerminated_CheckedChanged);
            // 
            // eRStart
            // 
            this.eRStart.Location = new System.Drawing.Point(126, 17);
            this.eRStart.Name = "eRStart";
            this.eRStart.Size = new System.Drawing.Size(42, 20);
            this.eRStart.TabIndex = 2;
            // 
            // cbRStarting
            // 
            this.cbRStarting.AutoSize = true;
            this.cbRStarting.Location = new System.Drawing.Point(6, 19);
            this.cbRStarting.Name = "cbRStarting";
            this.cbRStarting.Size = new System.Drawing.Size(98, 17);
            this.cbRStarting.TabIndex = 0;
            this.cbRStarting.Text = "STARTING BY";
            this.cbRStarting.UseVisualStyleBackColor = true;
            this.cbRStarting.CheckedChanged += new System.EventHandler(this.cbRStarting_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.eFEsc);
            this.groupBox3.Controls.Add(this.cbFEscaped);
            this.groupBox3.Controls.Add(this.cbFEnclosedOpt);
            this.groupBox3.Controls.Add(this.eFEnc);
            this.groupBox3.Controls.Add(this.cbFEnclosed);
            this.groupBox3.Controls.Add(this.eFTerm);
            this.groupBox3.Controls.Add(this.cbFTerminated);
            this.groupBox3.Location = new System.Drawing.Point(112, 78);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(356, 94);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "FIELDS";
            // 
            // eFEsc
            // 
            this.eFEsc.Location = new System.Drawing.Point(126, 63);
            this.eFEsc.Name = "eFEsc";
            this.eFEsc.Size = new System.Drawing.Size(42, 20);
            this.eFEsc.TabIndex = 5;
            this.eFEsc.Text = "\\\\";
            // 
            // cbFEscaped
            // 
            this.cbFEscaped.AutoSize = true;
            this.cbFEscaped.Location = new System.Drawing.Point(6, 65);
            this.cbFEscaped.Name = "cbFEscaped";
            this.cbFEscaped.Size = new System.Drawing.Size(93, 17);
            this.cbFEscaped.TabIndex = 2;
            this.cbFEscaped.Text = "ESCAPED BY";
            this.cbFEscaped.UseVisualStyleBackColor = true;
            this.cbFEscaped.CheckedChanged += new System.EventHandler(this.cbFEscaped_CheckedChanged);
            // 
            // cbFEnclosedOpt
            // 
            this.cbFEnclosedOpt.AutoSize = true;
            this.cbFEnclosedOpt.Location = new System.Drawing.Point(174, 42);
            this.cbFEnclosedOpt.Name = "cbFEnclosedOpt";
            this.cbFEnclosedOpt.Size = new System.Drawing.Size(93, 17);
            this.cbFEnclosedOpt.TabIndex = 6;
            this.cbFEnclosedOpt.Text = "OPTIONALLY";
            this.cbFEnclosedOpt.UseVisualStyleBackColor = true;
            // 
            // eFEnc
            // 
            this.eFEnc.Location = new System.Drawing.Point(126, 40);
            this.eFEnc.Name = "eFEnc";
            this.eFEnc.Size = new System.Drawing.Size(42, 20);
            this.eFEnc.TabIndex = 4;
            // 
            // cbFEnclosed
            // 
            this.cbFEnclosed.AutoSize = true;
            this.cbFEnclosed.Location = new System.Drawing.Point(6, 42);
            this.cbFEnclosed.Name = "cbFEnclosed";
            this.cbFEnclosed.Size = new System.Drawing.Size(101, 17);
            this.cbFEnclosed.TabIndex = 1;
            this.cbFEnclosed.Text = "ENCLOSED BY";
            this.cbFEnclosed.UseVisualStyleBackColor = true;
            this.cbFEnclosed.CheckedChanged += new System.EventHandler(this.cbFEnclosed_CheckedChanged);
            // 
            // eFTerm
            // 
            this.eFTerm.Location = new System.Drawing.Point(126, 17);
            this.eFTerm.Name = "eFTerm";
            this.eFTerm.Size = new System.Drawing.Size(42, 20);
            this.eFTerm.TabIndex = 3;
            this.eFTerm.Text = "\\t";
            // 
            // cbFTerminated
            // 
            this.cbFTerminated.AutoSize = true;
            this.cbFTerminated.Location = new System.Drawing.Point(6, 19);
            this.cbFTerminated.Name = "cbFTerminated";
            this.cbFTerminated.Size = new System.Drawing.Size(114, 17);
            this.cbFTerminated.TabIndex = 0;
            this.cbFTerminated.Text = "TERMINATED BY";
            this.cbFTerminated.UseVisualStyleBackColor = true;
            this.cbFTerminated.CheckedChanged += new System.EventHandler(this.cbFTerminated_CheckedChanged);
            // 
            // rbOutFile
            // 
            this.rbOutFile.AutoSize = true;
            this.rbOutFile.Checked = true;
            this.rbOutFile.Location = new System.Drawing.Point(112, 55);
            this.rbOutFile.Name = "rbOutFile";
            this.rbOutFile.Size = new System.Drawing.Size(70, 17);
            this.rbOutFile.TabIndex = 3;
            this.rbOutFile.TabStop = true;
            this.rbOutFile.Text = "OUTFILE";
            this.rbOutFile.UseVisualStyleBackColor = true;
            this.rbOutFile.CheckedChanged += new System.EventHandler(this.rbOutFile_CheckedChanged);
            // 
            // rbDumpFile
            // 
            this.rbDumpFile.AutoSize = true;
            this.rbDumpFile.Location = new System.Drawing.Point(27, 55);
            this.rbDumpFile.Name = "rbDumpFile";
            this.rbDumpFile.Size = new System.Drawing.Size(79, 17);
            this.rbDumpFile.TabIndex = 2;
            this.rbDumpFile.Text = "DUMPFILE";
            this.rbDumpFile.UseVisualStyleBackColor = true;
            // 
            // eFileName
            // 
            this.eFileName.Location = new System.Drawing.Point(27, 29);
            this.eFileName.Name = "eFileName";
            this.eFileName.Size = new System.Drawing.Size(435, 20);
            this.eFileName.TabIndex = 1;
            this.eFileName.Text = "filename.dat";
            // 
            // cbInto
            // 
            this.cbInto.AutoSize = true;
            this.cbInto.Location = new System.Drawing.Point(8, 6);
            this.cbInto.Name = "cbInto";
            this.cbInto.Size = new System.Drawing.Size(52, 17);
            this.cbInto.TabIndex = 0;
            this.cbInto.Text = "INTO";
            this.cbInto.UseVisualStyleBackColor = true;
            this.cbInto.CheckedChanged += new System.EventHandler(this.cbInto_CheckedChanged);
            // 
            // pageLock
            // 
            this.pageLock.Controls.Add(this.groupBox6);
            this.pageLock.Controls.Add(this.groupBox5);
            this.pageLock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageLock.Location = new System.Drawing.Point(0, 34);
            this.pageLock.Name = "pageLock";
            this.pageLock.Size = new System.Drawing.Size(476, 249);
            this.pageLock.TabIndex = 2;
            this.pageLock.Text = "Lock";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rbLockInShareMode);
            this.groupBox6.Controls.Add(this.rbLockForUpdate);
            this.groupBox6.Controls.Add(this.cbLock);
            this.groupBox6.Location = new System.Drawing.Point(8, 54);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(460, 48);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            // 
            // rbLockInShareMode
            // 
            this.rbLockInShareMode.AutoSize = true;
            this.rbLockInShareMode.Location = new System.Drawing.Point(166, 18);
            this.rbLockInShareMode.Name = "rbLockInShareMode";
            this.rbLockInShareMode.Size = new System.Drawing.Size(111, 17);
            this.rbLockInShareMode.TabIndex = 2;
            this.rbLockInShareMode.TabStop = true;
            this.rbLockInShareMode.Text = "IN SHARE MODE";
            this.rbLockInShareMode.UseVisualStyleBackColor = true;
            // 
            // rbLockForUpdate
            // 
            this.rbLockForUpdate.AutoSize = true;
            this.rbLockForUpdate.Location = new System.Drawing.Point(66, 18);
            this.rbLockForUpdate.Name = "rbLockForUpdate";
            this.rbLockForUpdate.Size = new System.Drawing.Size(94, 17);
            this.rbLockForUpdate.TabIndex = 1;
            this.rbLockForUpdate.TabStop = true;
            this.rbLockForUpdate.Text = "FOR UPDATE";
            this.rbLockForUpdate.UseVisualStyleBackColor = true;
            // 
            // cbLock
            // 
            this.cbLock.AutoSize = true;
            this.cbLock.Location = new System.Drawing.Point(6, 19);
            this.cbLock.Name = "cbLock";
            this.cbLock.Size = new System.Drawing.Size(54, 17);
            this.cbLock.TabIndex = 0;
            this.cbLock.Text = "LOCK";
            this.cbLock.UseVisualStyleBackColor = true;
            this.cbLock.CheckedChanged += new System.EventHandler(this.cbLock_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.eOffset);
            this.groupBox5.Controls.Add(this.cbOffset);
            this.groupBox5.Controls.Add(this.eLimit);
            this.groupBox5.Controls.Add(this.cbLimit);
            this.groupBox5.Location = new System.Drawing.Point(8, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(460, 48);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            // 
            // eOffset
            // 
            this.eOffset.Location = new System.Drawing.Point(219, 17);
            this.eOffset.Name = "eOffset";
            this.eOffset.Size = new System.Drawing.Size(68, 20);
            this.eOffset.TabIndex = 3;
            this.eOffset.Text = "0";
            // 
            // cbOffset
            // 
            this.cbOffset.AutoSize = true;
            this.cbOffset.Location = new System.Drawing.Point(146, 19);
            this.cbOffset.Name = "cbOffset";
            this.cbOffset.Size = new System.Drawing.Size(67, 17);
            this.cbOffset.TabIndex = 2;
            this.cbOffset.Text = "OFFSET";
            this.cbOffset.UseVisualStyleBackColor = true;
            this.cbOffset.CheckedChanged += new System.EventHandler(this.cbOffset_CheckedChanged);
            // 
            // eLimit
            // 
            this.eLimit.Location = new System.Drawing.Point(66, 17);
            this.eLimit.Name = "eLimit";
            this.eLimit.Size = new System.Drawing.Size(68, 20);
            this.eLimit.TabIndex = 1;
            this.eLimit.Text = "0";
            // 
            // cbLimit
            // 
            this.cbLimit.AutoSize = true;
            this.cbLimit.Location = new System.Drawing.Point(6, 19);
            this.cbLimit.Name = "cbLimit";
            this.cbLimit.Size = new System.Drawing.Size(54, 17);
            this.cbLimit.TabIndex = 0;
            this.cbLimit.Text = "LIMIT";
            this.cbLimit.UseVisualStyleBackColor = true;
            this.cbLimit.CheckedChanged += new System.EventHandler(this.cbLimit_CheckedChanged);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.bOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.bCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 309);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(501, 50);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(406, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 15;
            // 
            // QueryPropertiesMySQLForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(501, 359);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueryPropertiesMySQLForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Query Properties";
            this.tabControl.ResumeLayout(false);
            this.pageOptions.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pageSelectInto.ResumeLayout(false);
            this.pageSelectInto.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pageLock.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
