/*
 * A Windows Forms dialog that edits an Azure Blob Storage connection for a report dictionary. Its
 * properties read and write the controls directly, and ConnectionString joins them into one
 * semicolon-separated string, adding CSV or Excel options depending on the content type. The
 * container and blob drop-downs check the account fields, then fill their lists through a
 * connector built from that string. Editing the blob name restarts a one-second timer whose tick
 * detects the content type, which shows the matching options panel and resizes the form. OK checks
 * the required fields and that the name is unique before setting DialogResult.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dictionary
{
	public class StiAzureBlobStorageDatabaseEditForm : StiForm
	{
		#region Fields
		/// <summary>
		/// Report whose connections are searched when OK checks that the name is unique.
		/// </summary>
		private StiReport report;
		/// <summary>
		/// Text of the name box when it gained focus; TextBoxName_Leave compares the alias against
		/// it.
		/// </summary>
		private string oldValue;
		/// <summary>
		/// Name the connection had when the dialog opened, so an unchanged name is not reported as
		/// already existing.
		/// </summary>
		private string originalName;
		/// <summary>
		/// Visibility wanted for the options panels; set by the content type handler and applied by
		/// RedrawContentOptionsPanels.
		/// </summary>
		private bool panelCsvOptionsShouldBeVisible;
		private bool panelExcelOptionsShouldBeVisible;
		/// <summary>
		/// Values matching the first five delimiter combo entries by index; index
		/// csvDelimiters.Length (5) is the extra custom entry, whose value comes from
		/// tbCsvCustomDelimeter.
		/// </summary>
		private readonly string[] csvDelimiters = new string[] { string.Empty, "\t", ";", ",", " " };
		/// <summary>
		/// Captions built in Localize and added to cbCsvDelimiter by the constructor, so Localize
		/// must run first.
		/// </summary>
		private string[] csvDelimiterOptionsNames;
		/// <summary>
		/// Caption of the custom delimiter entry; the delimiter handler compares the selected item
		/// against it to show the custom text box.
		/// </summary>
		private string csvCustomDelimiterOptionName;
		#endregion


		#region Properties
		/// <summary>
		/// Values are inserted as typed. For example, content type Excel with the box checked ends
		/// in "BlobContentType=Excel;FirstRowIsHeader=True;", and a CSV blob with a ';' delimiter
		/// adds Delimiter=";" in quotes.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				var builder = new StringBuilder($"AccountKey={this.AccountKey};AccountName={this.AccountName};ContainerName={this.ContainerName};BlobName={this.BlobName};BlobContentType={this.BlobContentType};");
				if (this.BlobContentType == "CSV")
					builder.Append($"CodePage={this.CodePage};Delimiter=\"{this.Delimiter}\";");
				else if (this.BlobContentType == "Excel")
					builder.Append($"FirstRowIsHeader={this.FirstRowIsHeader};");

				return builder.ToString();
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AccountKey
		{
			get
			{
				return this.tbAccountKey.Text;
			}
			set
			{
				this.tbAccountKey.Text = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AccountName
		{
			get
			{
				return this.tbAccountName.Text;
			}
			set
			{
				this.tbAccountName.Text = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ContainerName
		{
			get
			{
				return this.cbContainerName.Text;
			}
			set
			{
				this.cbContainerName.Text = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string BlobName
		{
			get
			{
				return this.cbBlobName.Text;
			}
			set
			{
				this.cbBlobName.Text = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string BlobContentType
		{
			get
			{
				return this.cbBlobContentType.Text;
			}
			set
			{
				// Null selects index 0, the empty content type, which hides both options panels.
				if (value is null)
				{
					this.cbBlobContentType.SelectedIndex = 0;
					return;
				}

				// A value not in the list gives IndexOf -1, so it also falls back to the empty
				// entry.
				var index = this.cbBlobContentType.Items.IndexOf(value);
				this.cbBlobContentType.SelectedIndex = index > 0 ? index : 0;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CodePage
		{
			get
			{
				// Relies on the encoding combo holding StiCsvHelper.CodePageNames in the same
				// order as CodePageCodes.
				return StiCsvHelper.CodePageCodes[this.cbCsvEncoding.SelectedIndex];
			}
			set
			{
				// A code page not in the table leaves the index at -1, which is then replaced by
				// the first entry.
				this.cbCsvEncoding.SelectedIndex = Array.FindIndex(StiCsvHelper.CodePageCodes, c => c == value);
				if (this.cbCsvEncoding.SelectedIndex == -1)
					this.cbCsvEncoding.SelectedIndex = 0;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Delimiter
		{
			get
			{
				// Index 5 or more can only be the custom entry, so its value is the custom text
				// box rather than the table.
				if (this.cbCsvDelimiter.SelectedIndex >= this.csvDelimiters.Length)
					return this.tbCsvCustomDelimeter.Text;

				return this.csvDelimiters[this.cbCsvDelimiter.SelectedIndex];
			}
			set
			{
				if (value is null)
				{
					this.cbCsvDelimiter.SelectedIndex = 0;
					return;
				}

				// Example: ";" is found at index 2 and selects that entry; "|" is not found, so
				// the custom entry (index 5) is selected and "|" goes into the text box.
				var selectedIndex = Array.FindIndex(this.csvDelimiters, d => d == value);
				if (selectedIndex == -1)
				{
					this.cbCsvDelimiter.SelectedIndex = this.csvDelimiters.Length;
					this.tbCsvCustomDelimeter.Text = value;
				}
				else
				{
					this.cbCsvDelimiter.SelectedIndex = selectedIndex;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FirstRowIsHeader
		{
			get
			{
				return this.checkFirstRowIsHeader.Checked;
			}
			set
			{
				this.checkFirstRowIsHeader.Checked = value;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Fills captions from the localization tables and prepares the delimiter captions that the
		/// constructor adds to the combo.
		/// </summary>
		public void Localize()
		{
			this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
			this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
			this.labelAccountName.Text = Loc.Get("FormDatabaseEdit", "AccountName");
			this.labelAccountKey.Text = Loc.Get("FormDatabaseEdit", "AccountKey");
			this.labelContainerName.Text = Loc.Get("FormDatabaseEdit", "ContainerName");
			this.labelBlobName.Text = Loc.Get("FormDatabaseEdit", "BlobName");
			this.labelBlobContentType.Text = Loc.Get("FormDatabaseEdit", "BlobContentType");
			this.csvDelimiterOptionsNames = new[] {
				StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSystem"),
				StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorTab"),
				StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSemicolon"),
				StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorComma"),
				StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSpace") };
			this.csvCustomDelimiterOptionName = StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther");
			this.checkFirstRowIsHeader.Text = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		private void DoScaling()
		{
			// Fix of a Custom Delimeter textbox's position when Windows scaling is different from 100%,
			// because StiTextBox control is not inherited from the ScalingTextbox class, so it does not
			// support scaling. To fix this, we change the X,Y of the textbaox, taking into account the difference
			// in absolute height of two fields - a textbox and a combobox.
			tbCsvCustomDelimeter.Location = new System.Drawing.Point
			{
				X = tbCsvCustomDelimeter.Location.X,
				Y = tbCsvCustomDelimeter.Location.Y - (tbCsvCustomDelimeter.Height - cbCsvDelimiter.Height) / 2
			};

			this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());

			// Matches widths at runtime: the account name box takes the key box's width, and the
			// content type and CSV combos take the blob name combo's width.
			this.tbAccountName.Width = this.tbAccountKey.Width;
			this.cbBlobContentType.Width = this.cbCsvEncoding.Width = this.cbCsvDelimiter.Width = this.cbBlobName.Width;
		}

		/// <summary>
		/// The form height is the main panel plus the button bar plus each visible options panel.
		/// With the designer sizes, 547 + 100 = 647; CSV makes it 778, and Excel makes it 710.
		/// </summary>
		private void RedrawContentOptionsPanels()
		{
			this.panelCsvOptions.Visible = this.panelCsvOptionsShouldBeVisible;
			this.panelExcelOptions.Visible = this.panelExcelOptionsShouldBeVisible;

			var appropriateHeight = this.panelMain.Height + this.glButtons.Height;
			if (this.panelExcelOptionsShouldBeVisible)
				appropriateHeight += this.panelExcelOptions.Height;
			if (this.panelCsvOptionsShouldBeVisible)
				appropriateHeight += this.panelCsvOptions.Height;
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, appropriateHeight);
		}

		/// <summary>
		/// Text that is only whitespace counts as empty. It then focuses the control, shows the
		/// localized required message naming the label, and returns true; otherwise it clears that
		/// control's error and returns false.
		/// </summary>
		bool SetContolErrorAndFocusIfEmpty(Control control, Label label)
		{
			if (control.Text.Trim().Length == 0)
			{
				var error = string.Format(StiLocalization.Get("Errors", "FieldRequire"), label.Text);
				control.Focus();
				this.errorProvider.SetError(control, error);
				return true;
			}
			this.errorProvider.SetError(control, string.Empty);
			return false;
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Remembers the name on entry so that Leave can tell whether the alias was still following
		/// it.
		/// </summary>
		private void TextBoxName_Enter(object sender, EventArgs e)
		{
			this.oldValue = this.tbName.Text;
		}

		private void TextBoxName_Leave(object sender, EventArgs e)
		{
			// The alias follows the name only while they matched. With name "A" and alias "A",
			// renaming to "B" sets the alias to "B"; a different alias is kept.
			if (this.oldValue == this.tbAlias.Text)
				this.tbAlias.Text = this.tbName.Text;
		}

		/// <summary>
		/// Validates the key first, then the account name, and stops at the first empty one,
		/// widening that box to the form width less 48 scaled pixels without contacting storage.
		/// </summary>
		private void ComboBoxContainerName_DropDown(object sender, EventArgs e)
		{
			errorProvider.SetError(cbContainerName, string.Empty);

			if (SetContolErrorAndFocusIfEmpty(this.tbAccountKey, this.labelAccountKey))
			{
				this.tbAccountKey.Width = this.Width - this.tbAccountKey.Left - StiScaleUI.I(48);
				return;
			}

			if (SetContolErrorAndFocusIfEmpty(this.tbAccountName, this.labelAccountName))
			{
				this.tbAccountName.Width = this.Width - this.tbAccountName.Left - StiScaleUI.I(48);
				return;
			}

			// Any exception from the connector empties the list instead of propagating, so the
			// drop-down simply opens blank.
			try
			{
				var connector = StiAzureBlobStorageConnector.Get(this.ConnectionString);
				this.cbContainerName.DataSource = connector.GetContainerNamesList();
			}
			catch
			{
				this.cbContainerName.DataSource = null;
			}
		}

		/// <summary>
		/// Same checks as the container drop-down, plus a required container name, before the blob
		/// list is requested.
		/// </summary>
		private void ComboBoxBlobName_DropDown(object sender, EventArgs e)
		{
			errorProvider.SetError(cbBlobName, string.Empty);

			if (SetContolErrorAndFocusIfEmpty(this.tbAccountKey, this.labelAccountKey))
			{
				this.tbAccountKey.Width = this.Width - this.tbAccountKey.Left - StiScaleUI.I(48);
				return;
			}

			if (SetContolErrorAndFocusIfEmpty(this.tbAccountName, this.labelAccountName))
			{
				this.tbAccountName.Width = this.Width - this.tbAccountName.Left - StiScaleUI.I(48);
				return;
			}

			if (SetContolErrorAndFocusIfEmpty(this.cbContainerName, this.labelContainerName))
				return;

			try
			{
				var connector = StiAzureBlobStorageConnector.Get(this.ConnectionString);
				this.cbBlobName.DataSource = connector.GetBlobNamesList();
			}
			catch
			{
				this.cbBlobName.DataSource = null;
			}
		}

		/// <summary>
		/// Debounces typing: each change restarts the 1000 ms timer, so detection runs one second
		/// after the last change. OK stays disabled until a tick succeeds.
		/// </summary>
		private void ComboBoxBlobName_TextChanged(object sender, EventArgs e)
		{
			if (this.timerContentTypeUpdateDelay.Enabled)
				this.timerContentTypeUpdateDelay.Stop();
			this.timerContentTypeUpdateDelay.Start();
			this.btOk.Enabled = false;
		}

		private void TimerContentTypeUpdateDelay_Tick(object sender, EventArgs e)
		{
			// While any of the four fields is blank, the tick returns with the timer still
			// running, so it retries every second and OK stays disabled.
			if (string.IsNullOrWhiteSpace(this.tbAccountName.Text) ||
				string.IsNullOrWhiteSpace(this.tbAccountKey.Text) ||
				string.IsNullOrWhiteSpace(this.cbContainerName.Text) ||
				string.IsNullOrWhiteSpace(this.cbBlobName.Text))
				return;

			var connector = StiAzureBlobStorageConnector.Get(this.ConnectionString);
			// Assigning the detected type goes through the BlobContentType setter, so an unknown
			// result becomes the empty entry; the SelectedIndexChanged handler then updates the
			// panels.
			this.BlobContentType = connector.GetBlobContentTypeOrDefault();
			this.timerContentTypeUpdateDelay.Stop();
			this.btOk.Enabled = true;
		}

		/// <summary>
		/// CSV shows the CSV panel, Excel shows the Excel panel, and JSON, XML or empty hide both;
		/// the form height is then recomputed.
		/// </summary>
		private void ComboBlobContentType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.BlobContentType == "CSV")
			{
				this.panelCsvOptionsShouldBeVisible = true;
				this.panelExcelOptionsShouldBeVisible = false;
			}
			else if (this.BlobContentType == "Excel")
			{
				this.panelCsvOptionsShouldBeVisible = false;
				this.panelExcelOptionsShouldBeVisible = true;
			}
			else
			{
				this.panelCsvOptionsShouldBeVisible = false;
				this.panelExcelOptionsShouldBeVisible = false;
			}

			this.RedrawContentOptionsPanels();
		}

		private void ComboBoxCsvDelimiter_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The custom delimiter box is visible only while the custom entry, the last item, is
			// selected; the match is by caption text.
			this.tbCsvCustomDelimeter.Visible = this.cbCsvDelimiter.SelectedItem.ToString().Equals(this.csvCustomDelimiterOptionName);
		}

		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
		}

		private void This_OkClick(object sender, EventArgs e)
		{
			// Leave has not fired while the name box still has focus, so the alias sync runs here
			// first.
			if (this.tbName.Focused) TextBoxName_Leave(null, null);

			bool isErrors = false;
			if (SetContolErrorAndFocusIfEmpty(this.tbAccountKey, this.labelAccountKey))
			{
				this.tbAccountKey.Width = this.Width - this.tbAccountKey.Left - StiScaleUI.I(48);
				isErrors = true;
			}

			if (SetContolErrorAndFocusIfEmpty(this.tbAccountName, this.labelAccountName))
			{
				this.tbAccountName.Width = this.Width - this.tbAccountName.Left - StiScaleUI.I(48);
				isErrors = true;
			}

			// Uses the non-short-circuit | so every field is checked and marked even after one
			// fails; the last failing check ends up holding focus.
			isErrors |= SetContolErrorAndFocusIfEmpty(this.cbBlobContentType, this.labelBlobContentType) | SetContolErrorAndFocusIfEmpty(this.cbBlobName, this.labelBlobName)
				| SetContolErrorAndFocusIfEmpty(this.cbContainerName, this.labelContainerName) | isErrors;
			if (this.BlobContentType == "CSV" && this.tbCsvCustomDelimeter.Visible)
				isErrors |= SetContolErrorAndFocusIfEmpty(this.tbCsvCustomDelimeter, this.labelCsvDelimiter);

			if (this.tbName.Text.Trim().Length == 0)
			{
				this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
				this.tbName.Focus();
				isErrors = true;
			}

			// Only a changed name is looked up among the report's connections, so reopening a
			// connection under its own name passes.
			if ((this.tbName.Text != originalName) && StiNameCreation.IsConnectionNameExists(report, this.tbName.Text))
			{
				this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
				this.tbName.Focus();
				isErrors = true;
			}

			if (isErrors) return;

			// Setting DialogResult closes the modal form; on any error the form stays open with
			// the error icons shown.
			this.DialogResult = DialogResult.OK;
		}

		private void This_Load(object sender, EventArgs e)
		{
			this.tbName.Focus();
			// Subscribed here rather than in InitializeComponent, so blob name changes made before
			// Load do not start the timer or disable OK.
			this.cbBlobName.TextChanged += ComboBoxBlobName_TextChanged;
		}

		#endregion

		/// <summary>
		/// Inside the designer only the layout is built. At runtime Localize must run before the
		/// delimiter combo is filled, because it creates the captions.
		/// </summary>
		public StiAzureBlobStorageDatabaseEditForm(StiReport report, string originalName)
		{
			StiFormExt.InitializeNetCoreFont(this);
			DoubleBuffered = true;
			InitializeComponent();
			if (DesignMode) return;

			this.report = report;
			this.originalName = originalName;
			this.ShowIcon = false;

			if (StiOptions.Appearance.ShowFormsHelp) HelpButton = true;
			Localize();
			DoScaling();

			// The empty entry comes first, as index 0 is the fallback of the BlobContentType
			// setter.
			this.cbBlobContentType.Items.Add(string.Empty);
			this.cbBlobContentType.Items.Add("CSV");
			this.cbBlobContentType.Items.Add("Excel");
			this.cbBlobContentType.Items.Add("JSON");
			this.cbBlobContentType.Items.Add("XML");
			// Moving from -1 to 0 raises SelectedIndexChanged, which hides both options panels and
			// shrinks the form to the main panel and the button bar.
			this.cbBlobContentType.SelectedIndex = 0;
			// Five named entries plus the custom one give six items, so the custom entry's index
			// equals csvDelimiters.Length.
			this.cbCsvDelimiter.Items.AddRange(this.csvDelimiterOptionsNames);
			this.cbCsvDelimiter.Items.Add(this.csvCustomDelimiterOptionName);
			this.cbCsvDelimiter.SelectedIndex = 0;
			this.cbCsvEncoding.Items.AddRange(StiCsvHelper.CodePageNames);
		}

		#region Windows Form Designer generated code
		private IContainer components;
		private StiButtonPanel glButtons;
		private StiButton btOk;
		private StiButton btCancel;
		private StiLabel labelAlias;
		public StiTextBox tbAlias;
		private StiLabel labelName;
		public StiTextBox tbName;
		private StiLabel labelAccountName;
		public StiTextBox tbAccountName;
		private ErrorProvider errorProvider;
		private StiLabel labelAccountKey;
		private StiLabel labelContainerName;
		private StiLabel labelBlobName;
		private StiComboBox cbBlobName;
		private StiComboBox cbContainerName;
		private StiLabel labelBlobContentType;
		private StiComboBox cbBlobContentType;
		private StiTextBox tbAccountKey;
		private Timer timerContentTypeUpdateDelay;
		public StiTextBox tbCsvCustomDelimeter;
		private StiComboBox cbCsvDelimiter;
		private StiLabel labelCsvDelimiter;
		private StiLabel labelCsvEncoding;
		private StiComboBox cbCsvEncoding;
		public StiCheckBox checkFirstRowIsHeader;
		private StiPanel panelExcelOptions;
		private StiPanel panelCsvOptions;
		private StiPanel panelMain;
		private StiToolButton separatorButtons;

		/// <summary>
		/// The components container owns the error provider and the timer, so disposing it releases
		/// both.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The three panels dock to the top in reverse order of addition, giving
		/// main, then CSV, then Excel, with the button bar docked at the bottom. The content type
		/// timer fires every 1000 ms once started.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.labelAlias = new StiLabel();
			this.labelName = new StiLabel();
			this.labelAccountName = new StiLabel();
			this.errorProvider = new ErrorProvider(this.components);
			this.labelAccountKey = new StiLabel();
			this.labelBlobName = new StiLabel();
			this.labelContainerName = new StiLabel();
			this.labelBlobContentType = new StiLabel();
			this.tbAccountKey = new StiTextBox();
			this.timerContentTypeUpdateDelay = new Timer(this.components);
			this.labelCsvDelimiter = new StiLabel();
			this.labelCsvEncoding = new StiLabel();
			this.checkFirstRowIsHeader = new StiCheckBox();
			this.tbCsvCustomDelimeter = new StiTextBox();
			this.cbCsvDelimiter = new StiComboBox();
			this.cbCsvEncoding = new StiComboBox();
			this.cbBlobContentType = new StiComboBox();
			this.cbBlobName = new StiComboBox();
			this.cbContainerName = new StiComboBox();
			this.tbAccountName = new StiTextBox();
			this.tbAlias = new StiTextBox();
			this.tbName = new StiTextBox();
			this.panelExcelOptions = new StiPanel();
			this.panelCsvOptions = new StiPanel();
			this.btOk = new StiButton();
			this.btCancel = new StiButton();
			this.glButtons = new StiButtonPanel();
			this.separatorButtons = new StiToolButton();
			this.panelMain = new StiPanel();
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.panelExcelOptions.SuspendLayout();
			this.panelCsvOptions.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelAlias
			// 
			this.labelAlias.Location = new System.Drawing.Point(24, 93);
			this.labelAlias.Margin = new Padding(6, 0, 6, 0);
			this.labelAlias.Name = "labelAlias";
			this.labelAlias.Size = new System.Drawing.Size(384, 38);
			this.labelAlias.TabIndex = 7;
			this.labelAlias.Text = "Alias";
			this.labelAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(24, 28);
			this.labelName.Margin = new Padding(6, 0, 6, 0);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(384, 38);
			this.labelName.TabIndex = 6;
			this.labelName.Text = "Name";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAccountName
			// 
			this.labelAccountName.Location = new System.Drawing.Point(24, 157);
			this.labelAccountName.Margin = new Padding(6, 0, 6, 0);
			this.labelAccountName.Name = "labelAccountName";
			this.labelAccountName.Size = new System.Drawing.Size(384, 38);
			this.labelAccountName.TabIndex = 9;
			this.labelAccountName.Text = "Account Name";
			this.labelAccountName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			this.errorProvider.DataMember = "";
			this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
			// 
			// labelAccountKey
			// 
			this.labelAccountKey.Location = new System.Drawing.Point(24, 219);
			this.labelAccountKey.Margin = new Padding(6, 0, 6, 0);
			this.labelAccountKey.Name = "labelAccountKey";
			this.labelAccountKey.Size = new System.Drawing.Size(384, 38);
			this.labelAccountKey.TabIndex = 13;
			this.labelAccountKey.Text = "Account Key";
			this.labelAccountKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBlobName
			// 
			this.labelBlobName.Location = new System.Drawing.Point(24, 421);
			this.labelBlobName.Margin = new Padding(6, 0, 6, 0);
			this.labelBlobName.Name = "labelBlobName";
			this.labelBlobName.Size = new System.Drawing.Size(384, 38);
			this.labelBlobName.TabIndex = 14;
			this.labelBlobName.Text = "Blob Name";
			this.labelBlobName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelContainerName
			// 
			this.labelContainerName.Location = new System.Drawing.Point(24, 357);
			this.labelContainerName.Margin = new Padding(6, 0, 6, 0);
			this.labelContainerName.Name = "labelContainerName";
			this.labelContainerName.Size = new System.Drawing.Size(384, 38);
			this.labelContainerName.TabIndex = 15;
			this.labelContainerName.Text = "Container Name";
			this.labelContainerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBlobContentType
			// 
			this.labelBlobContentType.Location = new System.Drawing.Point(24, 484);
			this.labelBlobContentType.Margin = new Padding(6, 0, 6, 0);
			this.labelBlobContentType.Name = "labelBlobContentType";
			this.labelBlobContentType.Size = new System.Drawing.Size(384, 38);
			this.labelBlobContentType.TabIndex = 16;
			this.labelBlobContentType.Text = "Blob Content Type";
			this.labelBlobContentType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAccountKey
			// 
			this.tbAccountKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbAccountKey.Location = new System.Drawing.Point(420, 216);
			this.tbAccountKey.Margin = new Padding(6);
			this.tbAccountKey.Multiline = true;
			this.tbAccountKey.Name = "tbAccountKey";
			this.tbAccountKey.Size = new System.Drawing.Size(646, 121);
			this.tbAccountKey.TabIndex = 3;
			// 
			// timerContentTypeUpdateDelay
			// 
			this.timerContentTypeUpdateDelay.Interval = 1000;
			this.timerContentTypeUpdateDelay.Tick += new EventHandler(this.TimerContentTypeUpdateDelay_Tick);
			// 
			// labelCsvDelimiter
			// 
			this.labelCsvDelimiter.Location = new System.Drawing.Point(24, 68);
			this.labelCsvDelimiter.Margin = new Padding(6, 0, 6, 0);
			this.labelCsvDelimiter.Name = "labelCsvDelimiter";
			this.labelCsvDelimiter.Size = new System.Drawing.Size(384, 38);
			this.labelCsvDelimiter.TabIndex = 21;
			this.labelCsvDelimiter.Text = "Delimiter";
			this.labelCsvDelimiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCsvEncoding
			// 
			this.labelCsvEncoding.Location = new System.Drawing.Point(24, 4);
			this.labelCsvEncoding.Margin = new Padding(6, 0, 6, 0);
			this.labelCsvEncoding.Name = "labelCsvEncoding";
			this.labelCsvEncoding.Size = new System.Drawing.Size(384, 38);
			this.labelCsvEncoding.TabIndex = 20;
			this.labelCsvEncoding.Text = "Encoding";
			this.labelCsvEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkFirstRowIsHeader
			// 
			this.checkFirstRowIsHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.checkFirstRowIsHeader.Checked = true;
			this.checkFirstRowIsHeader.CheckState = CheckState.Checked;
			this.checkFirstRowIsHeader.Location = new System.Drawing.Point(420, 0);
			this.checkFirstRowIsHeader.Margin = new Padding(6);
			this.checkFirstRowIsHeader.Name = "checkFirstRowIsHeader";
			this.checkFirstRowIsHeader.Size = new System.Drawing.Size(628, 48);
			this.checkFirstRowIsHeader.TabIndex = 7;
			this.checkFirstRowIsHeader.Text = "First Row is Header";
			// 
			// tbCsvCustomDelimeter
			// 
			this.tbCsvCustomDelimeter.Location = new System.Drawing.Point(834, 64);
			this.tbCsvCustomDelimeter.Margin = new Padding(6);
			this.tbCsvCustomDelimeter.Name = "tbCsvCustomDelimeter";
			this.tbCsvCustomDelimeter.Size = new System.Drawing.Size(232, 48);
			this.tbCsvCustomDelimeter.TabIndex = 9;
			// 
			// cbCsvDelimiter
			// 
			this.cbCsvDelimiter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbCsvDelimiter.DropDownWidth = 250;
			this.cbCsvDelimiter.Location = new System.Drawing.Point(420, 64);
			this.cbCsvDelimiter.Margin = new Padding(6);
			this.cbCsvDelimiter.MaxDropDownItems = 20;
			this.cbCsvDelimiter.Name = "cbCsvDelimiter";
			this.cbCsvDelimiter.Size = new System.Drawing.Size(398, 48);
			this.cbCsvDelimiter.TabIndex = 8;
			this.cbCsvDelimiter.SelectedIndexChanged += new EventHandler(this.ComboBoxCsvDelimiter_SelectedIndexChanged);
			// 
			// cbCsvEncoding
			// 
			this.cbCsvEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbCsvEncoding.DropDownWidth = 250;
			this.cbCsvEncoding.Location = new System.Drawing.Point(420, 0);
			this.cbCsvEncoding.Margin = new Padding(6);
			this.cbCsvEncoding.MaxDropDownItems = 20;
			this.cbCsvEncoding.Name = "cbCsvEncoding";
			this.cbCsvEncoding.Size = new System.Drawing.Size(398, 48);
			this.cbCsvEncoding.TabIndex = 7;
			// 
			// cbBlobContentType
			// 
			this.cbBlobContentType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbBlobContentType.Location = new System.Drawing.Point(420, 481);
			this.cbBlobContentType.Margin = new Padding(4);
			this.cbBlobContentType.Name = "cbBlobContentType";
			this.cbBlobContentType.Size = new System.Drawing.Size(398, 48);
			this.cbBlobContentType.TabIndex = 6;
			this.cbBlobContentType.SelectedIndexChanged += new EventHandler(this.ComboBlobContentType_SelectedIndexChanged);
			// 
			// cbBlobName
			// 
			this.cbBlobName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cbBlobName.Location = new System.Drawing.Point(420, 417);
			this.cbBlobName.Margin = new Padding(4);
			this.cbBlobName.Name = "cbBlobName";
			this.cbBlobName.Size = new System.Drawing.Size(398, 48);
			this.cbBlobName.TabIndex = 5;
			this.cbBlobName.DropDown += new EventHandler(this.ComboBoxBlobName_DropDown);
			// 
			// cbContainerName
			// 
			this.cbContainerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cbContainerName.Location = new System.Drawing.Point(420, 353);
			this.cbContainerName.Margin = new Padding(4);
			this.cbContainerName.Name = "cbContainerName";
			this.cbContainerName.Size = new System.Drawing.Size(398, 48);
			this.cbContainerName.TabIndex = 4;
			this.cbContainerName.DropDown += new EventHandler(this.ComboBoxContainerName_DropDown);
			// 
			// tbAccountName
			// 
			this.tbAccountName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbAccountName.Location = new System.Drawing.Point(420, 152);
			this.tbAccountName.Margin = new Padding(6);
			this.tbAccountName.Name = "tbAccountName";
			this.tbAccountName.Size = new System.Drawing.Size(646, 48);
			this.tbAccountName.TabIndex = 2;
			// 
			// tbAlias
			// 
			this.tbAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbAlias.Location = new System.Drawing.Point(420, 88);
			this.tbAlias.Margin = new Padding(6);
			this.tbAlias.Name = "tbAlias";
			this.tbAlias.Size = new System.Drawing.Size(398, 48);
			this.tbAlias.TabIndex = 1;
			// 
			// tbName
			// 
			this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbName.Location = new System.Drawing.Point(420, 24);
			this.tbName.Margin = new Padding(6);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(398, 48);
			this.tbName.TabIndex = 0;
			this.tbName.Enter += new EventHandler(this.TextBoxName_Enter);
			this.tbName.Leave += new EventHandler(this.TextBoxName_Leave);
			// 
			// panelExcelOptions
			// 
			this.panelExcelOptions.Controls.Add(this.checkFirstRowIsHeader);
			this.panelExcelOptions.Dock = DockStyle.Top;
			this.panelExcelOptions.Location = new System.Drawing.Point(0, 678);
			this.panelExcelOptions.Margin = new Padding(4);
			this.panelExcelOptions.Name = "panelExcelOptions";
			this.panelExcelOptions.Size = new System.Drawing.Size(1090, 63);
			this.panelExcelOptions.TabIndex = 1;
			// 
			// panelCsvOptions
			// 
			this.panelCsvOptions.Controls.Add(this.cbCsvDelimiter);
			this.panelCsvOptions.Controls.Add(this.cbCsvEncoding);
			this.panelCsvOptions.Controls.Add(this.tbCsvCustomDelimeter);
			this.panelCsvOptions.Controls.Add(this.labelCsvEncoding);
			this.panelCsvOptions.Controls.Add(this.labelCsvDelimiter);
			this.panelCsvOptions.Dock = DockStyle.Top;
			this.panelCsvOptions.Location = new System.Drawing.Point(0, 547);
			this.panelCsvOptions.Margin = new Padding(4);
			this.panelCsvOptions.Name = "panelCsvOptions";
			this.panelCsvOptions.Size = new System.Drawing.Size(1090, 131);
			this.panelCsvOptions.TabIndex = 1;
			// 
			// btOk
			// 
			this.btOk.Dock = DockStyle.Right;
			this.btOk.Location = new System.Drawing.Point(750, 24);
			this.btOk.Margin = new Padding(6);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(150, 52);
			this.btOk.TabIndex = 10;
			this.btOk.Text = "Ok";
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Click += new EventHandler(this.This_OkClick);
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Dock = DockStyle.Right;
			this.btCancel.Location = new System.Drawing.Point(916, 24);
			this.btCancel.Margin = new Padding(6);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(150, 52);
			this.btCancel.TabIndex = 11;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// glButtons
			// 
			this.glButtons.Controls.Add(this.btOk);
			this.glButtons.Controls.Add(this.separatorButtons);
			this.glButtons.Controls.Add(this.btCancel);
			this.glButtons.Dock = DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 729);
			this.glButtons.Margin = new Padding(6);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(1090, 100);
			this.glButtons.TabIndex = 2;
			this.glButtons.TabStop = false;
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(900, 24);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(16, 52);
			this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 12;
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.labelName);
			this.panelMain.Controls.Add(this.tbName);
			this.panelMain.Controls.Add(this.tbAlias);
			this.panelMain.Controls.Add(this.tbAccountKey);
			this.panelMain.Controls.Add(this.labelAlias);
			this.panelMain.Controls.Add(this.cbBlobContentType);
			this.panelMain.Controls.Add(this.tbAccountName);
			this.panelMain.Controls.Add(this.labelBlobContentType);
			this.panelMain.Controls.Add(this.labelAccountName);
			this.panelMain.Controls.Add(this.cbBlobName);
			this.panelMain.Controls.Add(this.labelAccountKey);
			this.panelMain.Controls.Add(this.cbContainerName);
			this.panelMain.Controls.Add(this.labelBlobName);
			this.panelMain.Controls.Add(this.labelContainerName);
			this.panelMain.Dock = DockStyle.Top;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Margin = new Padding(4);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(1090, 547);
			this.panelMain.TabIndex = 0;
			// 
			// StiAzureBlobStorageDatabaseEditForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(1090, 829);
			this.Controls.Add(this.panelExcelOptions);
			this.Controls.Add(this.panelCsvOptions);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.glButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(6);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiAzureBlobStorageDatabaseEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "StiAzureBlobStorageDatabaseEditForm";
			this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
			this.Load += new EventHandler(this.This_Load);
			((ISupportInitialize)this.errorProvider).EndInit();
			this.panelExcelOptions.ResumeLayout(false);
			this.panelCsvOptions.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
