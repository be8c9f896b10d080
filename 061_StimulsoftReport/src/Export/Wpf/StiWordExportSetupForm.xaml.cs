#pragma warning disable 1591

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Export.Wpf;
using Stimulsoft.Report.Wpf;
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Export.Wpf
{
	/// <summary>
	/// Provides a common setup form for Word 2007+ (docx) export dialog. 
	/// </summary>
	public partial class StiWordExportSetupForm : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
	{
		#region Properties
		/// <summary>
		/// Gets a diapason of pages for export.
		/// </summary>
		public StiPagesRange PagesRange
		{
			// Every option property forwards to the inner control, so it can be read after the
			// dialog closes, for as long as the form object is alive.
			get
			{
				return this.wordExportSetupControl.PagesRange;
			}
		}

		/// <summary>
		/// Gets a value which describes should disabled report viewer be shown immediately after export is finished.
		/// </summary>
		public bool OpenAfterExport
		{
			get
			{
				return this.wordExportSetupControl.OpenAfterExport;
			}
		}

		/// <summary>
		/// Gets or sets the current page.
		/// </summary>
		public int CurrentPage
		{
			get
			{
				return this.wordExportSetupControl.CurrentPage;
			}
			// This only passes the page number to the control, and it is safe to call before the
			// dialog is shown.
			set
			{
				this.wordExportSetupControl.CurrentPage = value;
			}
		}
		
		/// <summary>
		/// Gets or sets value, which shows, should be visible checkbox "Open After Export" or not.
		/// </summary>
		public bool OpenAfterExportVisible
		{
			get
			{
				return this.wordExportSetupControl.OpenAfterExportVisible;
			}
			set
			{
				this.wordExportSetupControl.OpenAfterExportVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets value, which shows, should be checkbox "Open After Export" enabled or not.
		/// </summary>
		public bool OpenAfterExportEnabled
		{
			get
			{
				return this.wordExportSetupControl.OpenAfterExportEnabled;
			}
			set
			{
				this.wordExportSetupControl.OpenAfterExportEnabled = value;
			}
		}

		/// <summary>
		/// Gets a current image format.
		/// </summary>
		public ImageFormat ImageFormat
		{
			get
			{
				return this.wordExportSetupControl.ImageFormat;
			}
		}

		/// <summary>
		/// Gets a current image resolution mode.
		/// </summary>
		public StiImageResolutionMode ImageResolutionMode
		{
			get
			{
				return this.wordExportSetupControl.ImageResolutionMode;
			}
		}

		/// <summary>
		/// Gets a resolution for raster image.
		/// </summary>
		public float Resolution
		{
			get
			{
				return this.wordExportSetupControl.Resolution;
			}
		}

		/// <summary>
		/// Gets a current value which specifies the image quality.
		/// </summary>
		public float ImageQuality
		{
			get
			{
				return this.wordExportSetupControl.ImageQuality;
			}
		}

		/// <summary>
		/// Gets a value which indicates should export page header and footer or not.
		/// </summary>
		public bool UsePageHeadersAndFooters
		{
			get
			{
				return this.wordExportSetupControl.UsePageHeadersAndFooters;
			}
		}

		/// <summary>
		/// Gets a value which indicates should export remove empty lines in the bottom.
		/// </summary>
		public bool RemoveEmptySpaceAtBottom
		{
			get
			{
				return this.wordExportSetupControl.RemoveEmptySpaceAtBottom;
			}
		}

		/// <summary>
		/// Gets a value which indicates should Embedded True Type Fonts or not. 
		/// </summary>
		public bool EmbeddedFonts
		{
			get
			{
				return this.wordExportSetupControl.EmbeddedFonts;
			}
		}

		/// <summary>
		/// Gets a value which describes the mode of restricting editing.
		/// </summary>
		public StiWord2007RestrictEditing RestrictEditing
		{
			get
			{
				return this.wordExportSetupControl.RestrictEditing;
			}
		}

		/// <summary>
		/// Gets a value which describes the password for decryption.
		/// </summary>
		public string EncryptionPassword
		{
			get
			{
				return this.wordExportSetupControl.EncryptionPassword;
			}
		}

		/// <summary>
		/// Gets a value which describes password for restricting editing.
		/// </summary>
		public string ProtectionPassword
		{
			get
			{
				return this.wordExportSetupControl.ProtectionPassword;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fills the window title and button captions from the localization tables instead of fixed
		/// text.
		/// </summary>
		private void Localize()
		{
			// Localized strings carry "&" as the access-key marker, while WPF uses "_", hence the
			// replacement. The "..." is stripped because this text also serves as a menu caption
			// that opens a dialog.
			this.Title = string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypeWord2007File").Replace("...", ""), StiLocalization.Get("Export", "title").Replace("&", "_"));
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
		}
		#endregion

		#region Handlers
		private void This_Closed(object sender, EventArgs e)
		{
			// The save runs on every close, whether by OK, Cancel or the title bar, so the options
			// are kept even when the user cancels the export.
			this.wordExportSetupControl.SaveSettings();
		}

		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			// Marking the event handled keeps the click from bubbling further up the element tree.
			e.Handled = true;
			// In WPF, setting DialogResult on a window shown with ShowDialog closes it. That close
			// raises Closed, so the settings are saved before ShowDialog returns true.
			this.DialogResult = true;
		}	
		#endregion

		/// <summary>
		/// Creates a common Settings form for Word Export. 
		/// </summary>
		public StiWordExportSetupForm()
		{
			this.InitializeComponent();
            // The inner control exists only after InitializeComponent, so loading the saved
            // settings must come after it; the option values the control shows on opening come
            // from this call.
            this.wordExportSetupControl.LoadSettings();
		    this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Viewer.ExportsWord;
		    this.Icon = StiAppIconHelper.Get();

			// Localize needs the named buttons, so it must follow InitializeComponent.
			this.Localize();

		}
	}
}

#pragma warning restore 1591
