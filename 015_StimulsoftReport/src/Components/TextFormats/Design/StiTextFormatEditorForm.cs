/*
 * A dialog that lets the user pick and configure a text format for a component. The list holds
 * every registered format service, sorted by position, with the component's current format object
 * standing in for the service of its type and selected. Selecting an entry refreshes the sample
 * line and places that format's editor control in the properties box. The editor's UpdateSample
 * event keeps the sample current. OK writes a clone of the selected entry back to the component,
 * and value formats are edited through a small adapter that maps them onto TextFormat.
 */
#region using
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.Design;
#endregion

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	public class StiTextFormatEditorForm : System.Windows.Forms.Form
	{
		#region Components
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.GroupBox gbSample;
		private System.Windows.Forms.GroupBox gbProperties;
		private System.Windows.Forms.Label lbSample;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox gbFormats;
		private System.Windows.Forms.ListBox lbFormats;
		private Stimulsoft.Controls.StiGroupLine glButtons;
		#endregion

		#region Properties
		/// <summary>
		/// The target of the dialog: Build reads its TextFormat, and OK replaces it.
		/// </summary>
		IStiTextFormat textComponent;

		/// <summary>
		/// Stays null unless the designer passed in is a StiDesignerControl; it is handed to
		/// GetControlEditor.
		/// </summary>
		Stimulsoft.Report.Design.StiDesignerControl designer;
		#endregion

		#region Methods
		public StiTextFormatEditorForm(IStiTextFormat textComponent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.textComponent = textComponent;
			if (textComponent.TextFormat == null)
			{
				// Assigned to the component at once, before the dialog is shown, so Build always
				// finds a current format to select. The assignment stays even if the dialog is
				// cancelled.
				textComponent.TextFormat = new StiGeneralFormatService();
			}
			Build();
			
			// Localize is skipped while the form is hosted in a visual designer.
			if (!this.DesignMode)
			{
				Localize();
			}
		}

		/// <summary>
		/// The form as the designer opens it: the format of the component, with the designer that owns the form.
		/// </summary>
		public StiTextFormatEditorForm(IStiTextFormat textComponent, Stimulsoft.Report.Design.IStiDesignerBase designer)
			: this(textComponent)
		{
			SetDesigner(designer);
		}

		/// <summary>
		/// The form over the value format of a component (IStiNumberFormat): it edits that format as the text format.
		/// </summary>
		public StiTextFormatEditorForm(IStiNumberFormat numberFormat, Stimulsoft.Report.Design.IStiDesignerBase designer)
			: this(new StiNumberFormatAsTextFormat(numberFormat))
		{
			SetDesigner(designer);
		}

		/// <summary>
		/// The designer gives the format editors the report (its culture for the samples). The list
		/// was built (and the selected format's editor made) before the designer was known, so the
		/// editor is made again with it.
		/// </summary>
		private void SetDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
		{
			this.designer = designer as Stimulsoft.Report.Design.StiDesignerControl;

			if (this.designer != null && lbFormats.SelectedItem != null)
				lbCategory_SelectedIndexChanged(lbFormats, EventArgs.Empty);
		}

		/// <summary>
		/// Shows the value format of a component under the text format's name.
		/// </summary>
		private sealed class StiNumberFormatAsTextFormat : IStiTextFormat
		{
			private readonly IStiNumberFormat numberFormat;

			public StiNumberFormatAsTextFormat(IStiNumberFormat numberFormat)
			{
				this.numberFormat = numberFormat;
			}

			/// <summary>
			/// Reads and writes go straight to ValueFormat, so the clone assigned on OK becomes the
			/// component's value format.
			/// </summary>
			public StiFormatService TextFormat
			{
				get { return numberFormat.ValueFormat; }
				set { numberFormat.ValueFormat = value; }
			}
		}

		private void Localize()
		{
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			this.Text = StiLocalization.Get("FormFormatEditor", "title");
			this.gbFormats.Text = StiLocalization.Get("FormFormatEditor", "Formats");
			this.gbSample.Text = StiLocalization.Get("FormFormatEditor", "Sample");
			this.gbProperties.Text = StiLocalization.Get("FormFormatEditor", "Properties");
		}

		/// <summary>
		/// Создает список форматов в соответствие с текущим форматом компонента
		/// </summary>
		private void Build()
		{
			StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiFormatService));
			StiService[] servs = services.ToArray();
			// Registration order is not kept; the list follows StiTextFormatPositionComparer.
			Array.Sort(servs, StiTextFormatPositionComparer.Comparer);
			foreach (StiService fservice in servs)
			{
				// Matching by exact type lets the component's own instance, with its current
				// settings, replace the registered service of that type.
				if (textComponent.TextFormat != null &&
					fservice.GetType() == textComponent.TextFormat.GetType())
				{
					lbFormats.Items.Add(textComponent.TextFormat);
					// Setting the selection fires SelectedIndexChanged, which fills the sample and
					// the properties box.
					lbFormats.SelectedItem = textComponent.TextFormat;
				}
				else
				{
					lbFormats.Items.Add(fservice);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.gbFormats = new System.Windows.Forms.GroupBox();
			this.lbFormats = new System.Windows.Forms.ListBox();
			this.gbSample = new System.Windows.Forms.GroupBox();
			this.lbSample = new System.Windows.Forms.Label();
			this.gbProperties = new System.Windows.Forms.GroupBox();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.gbFormats.SuspendLayout();
			this.gbSample.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btOk.Location = new System.Drawing.Point(246, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(326, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// gbFormats
			// 
			this.gbFormats.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lbFormats});
			this.gbFormats.Location = new System.Drawing.Point(4, 4);
			this.gbFormats.Name = "gbFormats";
			this.gbFormats.Size = new System.Drawing.Size(144, 328);
			this.gbFormats.TabIndex = 2;
			this.gbFormats.TabStop = false;
			this.gbFormats.Text = "Formats";
			// 
			// lbFormats
			// 
			this.lbFormats.BackColor = System.Drawing.SystemColors.Window;
			this.lbFormats.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbFormats.IntegralHeight = false;
			this.lbFormats.Location = new System.Drawing.Point(8, 16);
			this.lbFormats.Name = "lbFormats";
			this.lbFormats.Size = new System.Drawing.Size(128, 303);
			this.lbFormats.TabIndex = 0;
			this.lbFormats.SelectedIndexChanged += new System.EventHandler(this.lbCategory_SelectedIndexChanged);
			// 
			// gbSample
			// 
			this.gbSample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSample.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lbSample});
			this.gbSample.Location = new System.Drawing.Point(152, 4);
			this.gbSample.Name = "gbSample";
			this.gbSample.Size = new System.Drawing.Size(254, 48);
			this.gbSample.TabIndex = 3;
			this.gbSample.TabStop = false;
			this.gbSample.Text = "Sample";
			// 
			// lbSample
			// 
			this.lbSample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbSample.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbSample.Location = new System.Drawing.Point(8, 16);
			this.lbSample.Name = "lbSample";
			this.lbSample.Size = new System.Drawing.Size(238, 24);
			this.lbSample.TabIndex = 0;
			this.lbSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbProperties
			// 
			this.gbProperties.Location = new System.Drawing.Point(152, 52);
			this.gbProperties.Name = "gbProperties";
			this.gbProperties.Size = new System.Drawing.Size(254, 280);
			this.gbProperties.TabIndex = 4;
			this.gbProperties.TabStop = false;
			this.gbProperties.Text = "Properties";
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.btCancel,
																				   this.btOk});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 335);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(410, 40);
			this.glButtons.TabIndex = 5;
			// 
			// StiTextFormatEditorForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(410, 375);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.glButtons,
																		  this.gbProperties,
																		  this.gbSample,
																		  this.gbFormats});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiTextFormatEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Format";
			this.gbFormats.ResumeLayout(false);
			this.gbSample.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// btCancel already carries DialogResult.Cancel, so closing here reports a cancel.
			Close();
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			// Cloning gives the component its own object rather than the instance held in the
			// list.
			textComponent.TextFormat = (StiFormatService)((ICloneable)lbFormats.SelectedItem).Clone();
			Close();
		}

		private void lbCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateSample(sender, e);

			StiFormatService fservice = lbFormats.SelectedItem as StiFormatService;
			StiFormatEditor editor = fservice.GetControlEditor(designer);
			// Only the editor of the current entry is kept in the properties box.
			gbProperties.Controls.Clear();
			if (editor != null)
			{
				// The editors take the report (the culture of the samples) from the designer given
				// to GetControlEditor.
				gbProperties.Controls.Add(editor);
				editor.Dock = DockStyle.Fill;
				editor.UpdateSample += new EventHandler(UpdateSample);
			}
		}

		private void UpdateSample(object sender, EventArgs e)
		{
			StiFormatService fservice = lbFormats.SelectedItem as StiFormatService;
			// When the format string comes from a variable, no sample is formatted and the label
			// keeps its previous text.
			if (!fservice.IsFormatStringFromVariable)
			{
				lbSample.Text = fservice.Format(fservice.Sample);
			}
		}
		#endregion
	}
}
