/*
 * A modal dialog that edits the MySQL-specific parts of one query: SELECT modifier flags, the
 * cache hint, an INTO OUTFILE or DUMPFILE clause, GROUP BY WITH ROLLUP, LIMIT/OFFSET and the lock
 * mode. LoadProps reads these from the query's extender objects into the controls, and SaveProps
 * writes the controls back into the same objects. The CheckedChanged handlers only switch controls
 * on and off, each cascading to the controls beneath it. LoadProps calls them directly, so the
 * enabled state matches the loaded values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;


namespace Stimulsoft.Database
{
	public class QueryPropertiesMySQLForm : BasePropertiesForm
	{
		/// <summary>
		/// Edited query object, cast from the base form's obj in LoadProps; the three fields below
		/// are all reached through it.
		/// </summary>
		private UnionSubQuery usq;
		private SQLSubQuerySelectExpression q;
		/// <summary>
		/// Holds the option flags, INTO clause, limit and lock that LoadProps reads and SaveProps
		/// overwrites. Inside the event handlers, the EventArgs parameter named e hides this field.
		/// </summary>
		private MySQLSubQuerySelectExpressionExtender e;
		/// <summary>
		/// Extender of the GROUP BY list, which carries only the WITH ROLLUP flag edited here.
		/// </summary>
		private MySQLGroupByListExtender ge;
		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.StiButton bOk;
		private Stimulsoft.Controls.StiTabControl tabControl;
		private Stimulsoft.Controls.StiTabPage pageOptions;
		private System.Windows.Forms.GroupBox groupBox1;
		private Stimulsoft.Controls.StiTabPage pageSelectInto;
		private Stimulsoft.Controls.StiTabPage pageLock;
		private System.Windows.Forms.CheckBox cbStraightJoin;
		private System.Windows.Forms.CheckBox cbHighPriority;
		private System.Windows.Forms.CheckBox cbCalcFoundRows;
		private System.Windows.Forms.CheckBox cbSmallResult;
		private System.Windows.Forms.CheckBox cbBufferResult;
		private System.Windows.Forms.CheckBox cbBigResult;
		private System.Windows.Forms.RadioButton rbCache;
		private System.Windows.Forms.CheckBox cbCacheOp;
		private System.Windows.Forms.RadioButton rbNoCache;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox cbGroupByWithRollup;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox eFTerm;
		private System.Windows.Forms.CheckBox cbFTerminated;
		private System.Windows.Forms.RadioButton rbOutFile;
		private System.Windows.Forms.RadioButton rbDumpFile;
		private System.Windows.Forms.TextBox eFileName;
		private System.Windows.Forms.CheckBox cbInto;
		private System.Windows.Forms.CheckBox cbFEnclosed;
		private System.Windows.Forms.TextBox eFEnc;
		private System.Windows.Forms.TextBox eFEsc;
		private System.Windows.Forms.CheckBox cbFEscaped;
		private System.Windows.Forms.CheckBox cbFEnclosedOpt;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox cbRStarting;
		private System.Windows.Forms.TextBox eRTerm;
		private System.Windows.Forms.CheckBox cbRTerminated;
		private System.Windows.Forms.TextBox eRStart;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox cbOffset;
		private System.Windows.Forms.TextBox eLimit;
		private System.Windows.Forms.CheckBox cbLimit;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.RadioButton rbLockInShareMode;
		private System.Windows.Forms.RadioButton rbLockForUpdate;
		private System.Windows.Forms.CheckBox cbLock;
		private System.Windows.Forms.TextBox eOffset;
		private Stimulsoft.Controls.StiButtonPanel glButtons;
		private Stimulsoft.Controls.StiToolButton separatorButtons;
		private Stimulsoft.Controls.StiButton bCancel;

		public QueryPropertiesMySQLForm()
		{
            this.DoubleBuffered = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Localized texts are skipped in the designer, where the designer's literal captions
            // stay in place.
            if (!DesignMode) Localize();
		}

		#region Localization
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
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.bOk = new Stimulsoft.Controls.StiButton();
            this.bCancel = new Stimulsoft.Controls.StiButton();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageOptions = new Stimulsoft.Controls.StiTabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbGroupByWithRollup = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbNoCache = new System.Windows.Forms.RadioButton();
            this.rbCache = new System.Windows.Forms.RadioButton();
            this.cbCacheOp = new System.Windows.Forms.CheckBox();
            this.cbCalcFoundRows = new System.Windows.Forms.CheckBox();
            this.cbSmallResult = new System.Windows.Forms.CheckBox();
            this.cbBufferResult = new System.Windows.Forms.CheckBox();
            this.cbBigResult = new System.Windows.Forms.CheckBox();
            this.cbStraightJoin = new System.Windows.Forms.CheckBox();
            this.cbHighPriority = new System.Windows.Forms.CheckBox();
            this.pageSelectInto = new Stimulsoft.Controls.StiTabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.eRTerm = new System.Windows.Forms.TextBox();
            this.cbRTerminated = new System.Windows.Forms.CheckBox();
            this.eRStart = new System.Windows.Forms.TextBox();
            this.cbRStarting = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.eFEsc = new System.Windows.Forms.TextBox();
            this.cbFEscaped = new System.Windows.Forms.CheckBox();
            this.cbFEnclosedOpt = new System.Windows.Forms.CheckBox();
            this.eFEnc = new System.Windows.Forms.TextBox();
            this.cbFEnclosed = new System.Windows.Forms.CheckBox();
            this.eFTerm = new System.Windows.Forms.TextBox();
            this.cbFTerminated = new System.Windows.Forms.CheckBox();
            this.rbOutFile = new System.Windows.Forms.RadioButton();
            this.rbDumpFile = new System.Windows.Forms.RadioButton();
            this.eFileName = new System.Windows.Forms.TextBox();
            this.cbInto = new System.Windows.Forms.CheckBox();
            this.pageLock = new Stimulsoft.Controls.StiTabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rbLockInShareMode = new System.Windows.Forms.RadioButton();
            this.rbLockForUpdate = new System.Windows.Forms.RadioButton();
            this.cbLock = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.eOffset = new System.Windows.Forms.TextBox();
            this.cbOffset = new System.Windows.Forms.CheckBox();
            this.eLimit = new System.Windows.Forms.TextBox();
            this.cbLimit = new System.Windows.Forms.CheckBox();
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
            this.glButtons.AutoSize = true;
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
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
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
		#endregion

		protected override void LoadProps()
		{
			base.LoadProps (); 

			// These casts need base.LoadProps to have set obj first. They throw
			// InvalidCastException when the query or its extenders are not the MySQL types.
			usq = (UnionSubQuery)this.obj;
			q = usq.QueryAST;
			e = (MySQLSubQuerySelectExpressionExtender)q.Extender;
			ge = (MySQLGroupByListExtender)usq.SelectList.GroupByAST.Extender;

			cbHighPriority.Checked = (e.Options & MySQLSubQuerySelectOption.HighPriority) == MySQLSubQuerySelectOption.HighPriority;
			cbStraightJoin.Checked = (e.Options & MySQLSubQuerySelectOption.StraightJoin) == MySQLSubQuerySelectOption.StraightJoin;
			cbSmallResult.Checked = (e.Options & MySQLSubQuerySelectOption.SQLSmallResult) == MySQLSubQuerySelectOption.SQLSmallResult;
			cbBigResult.Checked = (e.Options & MySQLSubQuerySelectOption.SQLBigResult) == MySQLSubQuerySelectOption.SQLBigResult;
			cbBufferResult.Checked = (e.Options & MySQLSubQuerySelectOption.SQLBufferResult) == MySQLSubQuerySelectOption.SQLBufferResult;
			cbCalcFoundRows.Checked = (e.Options & MySQLSubQuerySelectOption.SQLCalcFoundRows) == MySQLSubQuerySelectOption.SQLCalcFoundRows;
			// The checkbox is enabled only when the provider's ServerVersionInt exceeds 40000; its
			// checked state is still loaded and saved either way.
			cbCalcFoundRows.Enabled = ((MySQLSyntaxProvider)q.SyntaxProvider).ServerVersionInt > 40000;

			// The cache box is checked when either hint flag is present. Neither flag clears it
			// and leaves the radio buttons at their designer default.
			cbCacheOp.Checked = ((e.Options & MySQLSubQuerySelectOption.SQLNoCache) == MySQLSubQuerySelectOption.SQLNoCache) ||
				((e.Options & MySQLSubQuerySelectOption.SQLCache) == MySQLSubQuerySelectOption.SQLCache);

			// Setting Checked to its current value raises no CheckedChanged, so the handler is
			// called directly to sync the radio buttons' enabled state.
			cbCacheOp_CheckedChanged(this, new EventArgs());

			if (cbCacheOp.Checked)
			{
				rbCache.Checked = (e.Options & MySQLSubQuerySelectOption.SQLCache) == MySQLSubQuerySelectOption.SQLCache;
				if (!rbCache.Checked)
				{
					rbNoCache.Checked = (e.Options & MySQLSubQuerySelectOption.SQLNoCache) == MySQLSubQuerySelectOption.SQLNoCache;
				}
			}

			// A non-null IntoFile means an INTO clause exists; its runtime type then picks OUTFILE
			// or DUMPFILE below.
			cbInto.Checked = (e.IntoFile != null);

			cbInto_CheckedChanged(this, new EventArgs());

			if (cbInto.Checked)
			{
				if (e.IntoFile is MySQLSelectIntoOutfile)
				{
					rbOutFile.Checked = true;
					// Refreshes the field and line controls after the radio change, in case the
					// value did not actually change and no event fired.
					rbOutFile_CheckedChanged(this, new EventArgs());

					MySQLSelectIntoOutfile of = (MySQLSelectIntoOutfile)e.IntoFile;
					
					cbFTerminated.Checked = of.FieldsTerminatedBy != null;
					if (of.FieldsTerminatedBy != null)
					{
						// Tokens are stored quoted; Trim strips every leading and trailing ' and "
						// character. For example, the token ',' loads as , and SaveProps wraps it
						// back into ','.
						eFTerm.Text = of.FieldsTerminatedBy.Token.Trim(new char[] {'\'', '\"'});
					}
					else
					{
						eFTerm.Text = "";
					}

					cbFEnclosed.Checked = of.FieldsEnclosedBy != null;
					if (of.FieldsEnclosedBy != null)
					{
						eFEnc.Text = of.FieldsEnclosedBy.Token.Trim(new char[] {'\'', '\"'});
					}
					else
					{
						eFEnc.Text = "";
					}

					cbFEnclosedOpt.Checked = of.FieldsEnclosedByOptionally;

					cbFEscaped.Checked = of.FieldsEscapedBy != null;
					if (of.FieldsEscapedBy != null)
					{
						eFEsc.Text = of.FieldsEscapedBy.Token.Trim(new char[] {'\'', '\"'});
					}
					else
					{
						// With no ESCAPED BY clause, the box gets back the same text the designer
						// gives it.
						eFEsc.Text = "\\\\";
					}

					cbRStarting.Checked = of.LinesStartingBy != null;
					if (of.LinesStartingBy != null)
					{
						eRStart.Text = of.LinesStartingBy.Token.Trim(new char[] {'\'', '\"'});
					}
					else
					{
						eRStart.Text = "";
					}

					cbRTerminated.Checked = of.LinesTerminatedBy != null;
					if (of.LinesTerminatedBy != null)
					{
						eRTerm.Text = of.LinesTerminatedBy.Token.Trim(new char[] {'\'', '\"'});
					}
					else
					{
						eRTerm.Text = "";
					}

					// The file name is loaded for OUTFILE here and for DUMPFILE below, and
					// SaveProps writes that text back as the file name.
					eFileName.Text = e.IntoFile.FileName.Token.Trim(new char[] {'\'', '\"'});
				}
				else
				{
					rbDumpFile.Checked = true;
					// The DUMPFILE branch still runs the OUTFILE handler so it disables every
					// field and line option.
					rbOutFile_CheckedChanged(this, new EventArgs());
					eFileName.Text = e.IntoFile.FileName.Token.Trim(new char[] {'\'', '\"'});
				}
			}

			cbGroupByWithRollup.Checked = ge.WithRollup;

			cbLimit.Checked = e.Limit != null;
			cbLimit_CheckedChanged(this, new EventArgs());
			if (e.Limit != null)
			{
				eLimit.Text = e.Limit.Limit.ToString();
				// Both offset-bearing limit types check the OFFSET box. The type is kept in the
				// existing e.Limit so SaveProps can reuse it.
				cbOffset.Checked = (e.Limit is SQLOffsetLimit) || (e.Limit is SQLLimitOffset);
				cbOffset_CheckedChanged(this, new EventArgs());
				if (cbOffset.Checked)
				{
					if (e.Limit is SQLOffsetLimit)
					{
						eOffset.Text = ((SQLOffsetLimit)e.Limit).Offset.ToString();
					}
					else
					{
						eOffset.Text = ((SQLLimitOffset)e.Limit).Offset.ToString();
					}
				}
			}

			cbLock.Checked = e.Lock != MySQLSubQueryLockMode.None;
			cbLock_CheckedChanged(this, new EventArgs());
			if (e.Lock != MySQLSubQueryLockMode.None)
			{
				rbLockForUpdate.Checked = e.Lock == MySQLSubQueryLockMode.ForUpdate;
				rbLockInShareMode.Checked = e.Lock == MySQLSubQueryLockMode.LockInShare;
			}

			// The dialog always opens on the General page, whichever page was shown last.
			tabControl.SelectedTab = pageOptions;
		}

		/// <summary>
		/// Sets or clears one flag and leaves the others untouched. For example, Options =
		/// HighPriority | StraightJoin with b false and op StraightJoin gives HighPriority.
		/// </summary>
		private void ProcessOption(bool b, MySQLSubQuerySelectOption op)
		{
			if (b)
			{
				e.Options |= op;
			}
			else
			{
				e.Options &= ~op;
			}
		}

		/// <summary>
		/// Adds quotes to Text and stores it in the token, creating the token on first use. It sets
		/// the reference to null when the clause is unchecked, which removes that clause.
		/// </summary>
		private void ProcessStringLiteral(bool Used, ref AstTokenString AString, string Text)
		{
			if (Used)
			{
				if (AString == null)
				{
					AString = new AstTokenString(e.SyntaxProvider);
				}

				// No escaping is applied: Text goes between single quotes exactly as typed.
				AString.Token = "'" + Text + "'";
			}
			else
			{
				AString = null;
			}

		}

		protected override void SaveProps()
		{
			base.SaveProps ();          

			ProcessOption(cbHighPriority.Checked, MySQLSubQuerySelectOption.HighPriority);
			ProcessOption(cbBigResult.Checked, MySQLSubQuerySelectOption.SQLBigResult);
			ProcessOption(cbBufferResult.Checked, MySQLSubQuerySelectOption.SQLBufferResult);
			ProcessOption(cbStraightJoin.Checked, MySQLSubQuerySelectOption.StraightJoin);
			ProcessOption(cbSmallResult.Checked, MySQLSubQuerySelectOption.SQLSmallResult);
			ProcessOption(cbCalcFoundRows.Checked, MySQLSubQuerySelectOption.SQLCalcFoundRows);
			// With the cache option on, each radio button's flag is set or cleared separately.
			// When it is off, both hint flags are removed.
			if (cbCacheOp.Checked)
			{
				ProcessOption(rbCache.Checked, MySQLSubQuerySelectOption.SQLCache);
				ProcessOption(rbNoCache.Checked, MySQLSubQuerySelectOption.SQLNoCache);
			}
			else
			{
				e.Options = e.Options & ~MySQLSubQuerySelectOption.SQLCache;
				e.Options = e.Options & ~MySQLSubQuerySelectOption.SQLNoCache;
			}

			// The INTO clause is rebuilt from scratch on every save, so options from the previous
			// object are not carried over.
			e.IntoFile = null;
			if (cbInto.Checked)
			{
				if (rbOutFile.Checked)
				{
					MySQLSelectIntoOutfile of = new MySQLSelectIntoOutfile(e.SyntaxProvider);
					e.IntoFile = of;
					// Each FIELDS and LINES token is passed by ref, so ProcessStringLiteral can
					// assign a new token or null directly into the outfile object.
					ProcessStringLiteral(cbFTerminated.Checked, ref of.FieldsTerminatedBy, eFTerm.Text);
					ProcessStringLiteral(cbFEnclosed.Checked, ref of.FieldsEnclosedBy, eFEnc.Text);
					of.FieldsEnclosedByOptionally = cbFEnclosedOpt.Checked;
					ProcessStringLiteral(cbFEscaped.Checked, ref of.FieldsEscapedBy, eFEsc.Text);
					ProcessStringLiteral(cbRStarting.Checked, ref of.LinesStartingBy, eRStart.Text);
					ProcessStringLiteral(cbRTerminated.Checked, ref of.LinesTerminatedBy, eRTerm.Text);
				}
				else
				{
					e.IntoFile = new MySQLSelectIntoDumpFile(e.SyntaxProvider);
				}
				// OUTFILE and DUMPFILE share this step, wrapping the file name in single quotes to
				// match how LoadProps trims it.
				e.IntoFile.FileName = new AstTokenString(this.e.SyntaxProvider, "'" + this.eFileName.Text + "'");
			}

			ge.WithRollup = cbGroupByWithRollup.Checked;

			if (cbLimit.Checked)
			{
				if (cbOffset.Checked)
				{
					// An existing offset-bearing limit is reused, keeping its form. Any other case
					// gets a new SQLLimitOffset.
					if ((e.Limit == null) || !((e.Limit is SQLLimitOffset) || (e.Limit is SQLOffsetLimit)))
					{
						e.Limit = new SQLLimitOffset(e.SyntaxProvider);
					}
					if (e.Limit is SQLLimitOffset)
					{
						((SQLLimitOffset)e.Limit).Offset = int.Parse(eOffset.Text);
					}
					else
					{
						((SQLOffsetLimit)e.Limit).Offset = int.Parse(eOffset.Text);
					}
				}
				else
				{
					// This compares exact types, so an offset-bearing Limit object is replaced by
					// a plain SQLLimit when OFFSET is unchecked.
					if ((e.Limit == null) || (e.Limit.GetType() != typeof(SQLLimit)))
					{
						e.Limit = new SQLLimit(e.SyntaxProvider);
					}
				}
				// This runs after the type-specific branches so the count lands on whichever
				// object e.Limit now holds. int.Parse throws on non-numeric or out-of-range text.
				e.Limit.Limit = int.Parse(eLimit.Text);
			}
			else
			{
				e.Limit = null;
			}

			// LOCK checked with neither radio button selected saves as no lock, the same as
			// unchecked.
			if (cbLock.Checked)
			{
				if (rbLockForUpdate.Checked)
				{
					e.Lock = MySQLSubQueryLockMode.ForUpdate;
				}
				else if (rbLockInShareMode.Checked)
				{
					e.Lock = MySQLSubQueryLockMode.LockInShare;
				}
				else
				{
					e.Lock = MySQLSubQueryLockMode.None;
				}
			}
			else
			{
				e.Lock = MySQLSubQueryLockMode.None;
			}
		}

		/// <summary>
		/// int.Parse throws FormatException or OverflowException on bad LIMIT or OFFSET text, so
		/// those inputs raise here. The parsed values are discarded.
		/// </summary>
		protected override void CheckCanClose()
		{
			base.CheckCanClose();

			if (cbLimit.Checked)
			{
				int.Parse(eLimit.Text);
				if (cbOffset.Checked)
				{
					int.Parse(eOffset.Text);
				}
			}
		}

		private void cbCacheOp_CheckedChanged(object sender, EventArgs e)
		{
			rbCache.Enabled = cbCacheOp.Checked;
			rbNoCache.Enabled = cbCacheOp.Checked;
		}

		private void cbInto_CheckedChanged(object sender, EventArgs e)
		{
			// rbOutFile.Enabled must be set before the cascade call below, because that handler
			// reads it to enable the FIELDS and LINES options.
			rbOutFile.Enabled	= cbInto.Checked;
			rbDumpFile.Enabled = cbInto.Checked;
			rbOutFile_CheckedChanged(this, new EventArgs());

			eFileName.Enabled = cbInto.Checked;
		}

		private void cbFTerminated_CheckedChanged(object sender, EventArgs e)
		{
			// Each text box here requires its checkbox to be both checked and enabled, so
			// disabling a parent checkbox also greys out its text box.
			eFTerm.Enabled = cbFTerminated.Checked && cbFTerminated.Enabled;
		}

		private void cbFEnclosed_CheckedChanged(object sender, EventArgs e)
		{
			eFEnc.Enabled = cbFEnclosed.Checked && cbFEnclosed.Enabled;
			cbFEnclosedOpt.Enabled = cbFEnclosed.Checked && cbFEnclosed.Enabled;
		}

		private void cbFEscaped_CheckedChanged(object sender, EventArgs e)
		{
			eFEsc.Enabled = cbFEscaped.Checked && cbFEscaped.Enabled;
		}

		/// <summary>
		/// Also runs when DUMPFILE is picked, because rbOutFile unchecks and raises this event.
		/// Every field and line option is enabled only when INTO is on and OUTFILE is selected, and
		/// each child handler is then called to update its text box.
		/// </summary>
		private void rbOutFile_CheckedChanged(object sender, EventArgs e)
		{
			cbFTerminated.Enabled = rbOutFile.Checked && rbOutFile.Enabled;
			cbFTerminated_CheckedChanged(this, new EventArgs());

			cbFEnclosed.Enabled = rbOutFile.Checked && rbOutFile.Enabled;
			cbFEnclosed_CheckedChanged(this, new EventArgs());

			cbFEscaped.Enabled = rbOutFile.Checked && rbOutFile.Enabled;
			cbFEscaped_CheckedChanged(this, new EventArgs());

			cbRStarting.Enabled = rbOutFile.Checked && rbOutFile.Enabled;
			cbRStarting_CheckedChanged (this, new EventArgs());

			cbRTerminated.Enabled = rbOutFile.Checked && rbOutFile.Enabled;
			cbRTerminated_CheckedChanged (this, new EventArgs());
		}

		private void cbRStarting_CheckedChanged(object sender, EventArgs e)
		{
			eRStart.Enabled	= cbRStarting.Checked && cbRStarting.Enabled;
		}

		private void cbRTerminated_CheckedChanged(object sender, EventArgs e)
		{
			eRTerm.Enabled = cbRTerminated.Checked && cbRTerminated.Enabled;
		}

		private void cbLimit_CheckedChanged(object sender, EventArgs e)
		{
			eLimit.Enabled = cbLimit.Checked;
			cbOffset.Enabled = cbLimit.Checked;
			// Cascades so the offset text box turns off together with LIMIT, even while the OFFSET
			// box stays checked.
			cbOffset_CheckedChanged (this, new EventArgs());
		}

		private void cbOffset_CheckedChanged(object sender, EventArgs e)
		{
			eOffset.Enabled = cbOffset.Checked && cbOffset.Enabled;
		}

		private void cbLock_CheckedChanged(object sender, EventArgs e)
		{
			// Only the radio buttons' enabled state changes; their checked state is kept so
			// turning LOCK back on restores the last choice.
			rbLockForUpdate.Enabled = cbLock.Checked;
			rbLockInShareMode.Enabled = cbLock.Checked;
		}
	}
}
