/*
 * Lets the user choose which parts of a report's preview window are shown, and shows the result in
 * a live preview before the choice is saved. The constructor binds an embedded StiPreviewControl
 * to the report, reads the report's PreviewSettings bit flags and sets one checkbox per flag. Each
 * checkbox's CheckedChanged handler copies that box's state into the matching Show* property of
 * the preview control, so the preview changes as the user clicks. Only the OK handler writes back
 * to the report: it stores the preview control's PreviewSettings as an int. Cancel and Escape
 * close the dialog without touching the report.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Resources;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;




#endregion

namespace Stimulsoft.Report.Render.Design
{
	/// <summary>
	/// A fixed-size modal dialog. The report's PreviewSettings is an int, and it is cast to and
	/// from the StiPreviewSettings flags enum at the two ends of the dialog's life.
	/// </summary>
	public class StiPreviewSettingsEditorForm : System.Windows.Forms.Form
	{
        #region Variables
        /// <summary>
        /// Live preview docked at the top. It shows the same report that is being edited, and it is
        /// the only place the pending choices are held until OK is pressed.
        /// </summary>
        private StiPreviewControl PreviewControl;
        private CheckBox cbToolbar;
        private CheckBox cbVerScrollBar;
        private CheckBox cbHorScrollBar;
        private CheckBox cbStatusBar;
        private CheckBox cbCloseButton;
        private CheckBox cbContextMenu;
        private CheckBox cbPrint;
        private CheckBox cbOpen;
        private CheckBox cbSave;
        private CheckBox cbExport;
        private CheckBox cbPageNew;
        private CheckBox cbPageDelete;
        private CheckBox cbPageDesign;
        private CheckBox cbZoom;
        private CheckBox cbPageControl;
        private StiGroupLine glButtons;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        /// <summary>
        /// Holds all 24 option checkboxes in three columns, at x = 8, 216 and 424, one row every 16
        /// pixels.
        /// </summary>
        private StiGroupBox gbOrientation;
        private System.ComponentModel.IContainer components;
        private CheckBox cbPageViewMode;
        /// <summary>
        /// Report whose PreviewSettings is read in the constructor and replaced in btOk_Click.
        /// </summary>
        private StiReport report = null;
        /// <summary>
        /// Every CheckedChanged handler returns early while this is true. The constructor leaves it
        /// false, so loading the checkboxes also drives the preview.
        /// </summary>
        private bool locked = false;
        private CheckBox cbPageSize;
        private CheckBox cbSendEMail;
        private CheckBox cbSelectTool;
        private CheckBox cbHandTool;
        private CheckBox cbEditorTool;
        private CheckBox cbFindTool;
        private CheckBox cbBookmarks;
        private CheckBox cbThumbs;
        #endregion

        /// <summary>
        /// InitializeComponent must run first: it creates the checkboxes, ticks them all and wires
        /// their handlers, and the flag decoding below relies on all of that.
        /// </summary>
        public StiPreviewSettingsEditorForm(StiReport report)
		{
			this.InitializeComponent();
            this.report = report;
            this.PreviewControl.Report = report;

            // Each following line tests a single bit. A box ends up unchecked exactly when its
            // flag is clear in the report's value.
            StiPreviewSettings ps = (StiPreviewSettings)report.PreviewSettings;

            // Every box starts ticked, so only a box whose flag is clear changes state here. For
            // example, if the settings contain Print but not Export, cbPrint stays checked and
            // raises no event. cbExport goes from true to false, so cbExport_CheckedChanged runs
            // and sets ShowExport to false on the preview.
            this.cbPageViewMode.Checked = (ps & StiPreviewSettings.PageViewMode) != 0;
            this.cbVerScrollBar.Checked = (ps & StiPreviewSettings.ScrollBarVertical) != 0;
            this.cbHorScrollBar.Checked = (ps & StiPreviewSettings.ScrollBarHorizontal) != 0;
            this.cbStatusBar.Checked = (ps & StiPreviewSettings.StatusBar) != 0;

            this.cbPrint.Checked = (ps & StiPreviewSettings.Print) != 0;
            this.cbOpen.Checked = (ps & StiPreviewSettings.Open) != 0;
            this.cbSave.Checked = (ps & StiPreviewSettings.Save) != 0;
            this.cbExport.Checked = (ps & StiPreviewSettings.Export) != 0;
            this.cbSendEMail.Checked = (ps & StiPreviewSettings.SendEMail) != 0;

            this.cbPageNew.Checked = (ps & StiPreviewSettings.PageNew) != 0;
            this.cbPageDelete.Checked = (ps & StiPreviewSettings.PageDelete) != 0;
            this.cbPageDesign.Checked = (ps & StiPreviewSettings.PageDesign) != 0;
            this.cbPageSize.Checked = (ps & StiPreviewSettings.PageSize) != 0;

            this.cbSelectTool.Checked = (ps & StiPreviewSettings.ToolSelect) != 0;
            this.cbHandTool.Checked = (ps & StiPreviewSettings.ToolHand) != 0;
            this.cbEditorTool.Checked = (ps & StiPreviewSettings.ToolEditor) != 0;
            this.cbFindTool.Checked = (ps & StiPreviewSettings.ToolFind) != 0;
            this.cbZoom.Checked = (ps & StiPreviewSettings.Zoom) != 0;
            this.cbPageControl.Checked = (ps & StiPreviewSettings.PageControl) != 0;
            this.cbBookmarks.Checked = (ps & StiPreviewSettings.Bookmarks) != 0;
            this.cbThumbs.Checked = (ps & StiPreviewSettings.Thumbnails) != 0;
            this.cbContextMenu.Checked = (ps & StiPreviewSettings.ContextMenu) != 0;
            this.cbCloseButton.Checked = (ps & StiPreviewSettings.CloseButton) != 0;
            this.cbToolbar.Checked = (ps & StiPreviewSettings.Toolbar) != 0;

            // Already false at this point, so none of the handlers triggered by the assignments
            // above were skipped.
            this.locked = false;

            // Localization is applied only at run time, so in the designer the captions stay as
            // they were set in InitializeComponent.
            if (!DesignMode)
            {
                Localize();
            }
		}

        /// <summary>
        /// Replaces each checkbox caption, the dialog title and the button captions with strings
        /// from the "FormPreview" and "Buttons" sections of the localization tables.
        /// </summary>
        private void Localize()
        {
            // Any exception from a lookup is swallowed by the empty catch below. Assignments made
            // before the failure keep their localized text, and the rest keep the English captions
            // from InitializeComponent.
            try 
            {
                this.cbPageNew.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageNew"));
                this.cbPageDelete.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageDelete"));
                this.cbPageDesign.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageDesign"));
                this.cbPageSize.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageSize"));

                this.cbCloseButton.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Close"));
                this.cbZoom.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Zoom"));

                this.cbPrint.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Print"));
                this.cbOpen.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Open"));
                this.cbSave.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Save"));
                this.cbBookmarks.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Bookmarks"));
                this.cbThumbs.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Thumbnails"));

                this.cbExport.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Export"));
                this.cbSendEMail.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "SendEMail"));

                this.cbSelectTool.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolSelect"));
                this.cbHandTool.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolHand"));
                this.cbFindTool.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolFind"));
                this.cbEditorTool.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolEditor"));

                this.cbPageControl.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageControl"));
                this.cbPageViewMode.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "ViewMode"));
                this.cbHorScrollBar.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "HorScrollBar"));
                this.cbVerScrollBar.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "VerScrollBar"));
                this.cbToolbar.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "Toolbar"));
                this.cbContextMenu.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "ContextMenu"));
                this.cbStatusBar.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "StatusBar"));

                this.Text = StiHint.CreateHint(StiLocalization.Get("FormPreview", "titlePageSettings"));

                // The button captions are used as returned, without being passed through
                // StiHint.CreateHint like the other captions.
                this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
                this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            }
            catch{}
        }

		/// <summary>
		/// Disposes the designer container only for an explicit dispose, not during finalization,
		/// and then always lets the base form release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Sizes add up to the 536-pixel client height: the preview docked at the top takes 336
		/// pixels, the options box runs from 344 to 488, and the button strip docked at the bottom
		/// takes the last 40. Both buttons set a DialogResult, so either one closes a modal showing
		/// of the dialog.
		/// </summary>
		private void InitializeComponent()
		{
            this.PreviewControl = new Stimulsoft.Report.Render.StiPreviewControl();
            this.cbToolbar = new System.Windows.Forms.CheckBox();
            this.cbVerScrollBar = new System.Windows.Forms.CheckBox();
            this.cbHorScrollBar = new System.Windows.Forms.CheckBox();
            this.cbStatusBar = new System.Windows.Forms.CheckBox();
            this.cbCloseButton = new System.Windows.Forms.CheckBox();
            this.cbContextMenu = new System.Windows.Forms.CheckBox();
            this.cbPrint = new System.Windows.Forms.CheckBox();
            this.cbOpen = new System.Windows.Forms.CheckBox();
            this.cbSave = new System.Windows.Forms.CheckBox();
            this.cbExport = new System.Windows.Forms.CheckBox();
            this.cbPageNew = new System.Windows.Forms.CheckBox();
            this.cbPageDelete = new System.Windows.Forms.CheckBox();
            this.cbPageDesign = new System.Windows.Forms.CheckBox();
            this.cbBookmarks = new System.Windows.Forms.CheckBox();
            this.cbThumbs = new System.Windows.Forms.CheckBox();
            this.cbSelectTool = new System.Windows.Forms.CheckBox();
            this.cbHandTool = new System.Windows.Forms.CheckBox();
            this.cbEditorTool = new System.Windows.Forms.CheckBox();
            this.cbFindTool = new System.Windows.Forms.CheckBox();
            this.cbZoom = new System.Windows.Forms.CheckBox();
            this.cbPageControl = new System.Windows.Forms.CheckBox();
            this.cbSendEMail = new System.Windows.Forms.CheckBox();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.gbOrientation = new Stimulsoft.Controls.StiGroupBox();
            this.cbPageSize = new System.Windows.Forms.CheckBox();
            this.cbPageViewMode = new System.Windows.Forms.CheckBox();
            this.glButtons.SuspendLayout();
            this.gbOrientation.SuspendLayout();
            this.SuspendLayout();
            // 
            // PreviewControl
            // 
            this.PreviewControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.PreviewControl.Name = "PreviewControl";
            this.PreviewControl.Report = null;
            this.PreviewControl.Size = new System.Drawing.Size(712, 336);
            this.PreviewControl.TabIndex = 0;
            // 
            // cbToolbar
            // 
            this.cbToolbar.Checked = true;
            this.cbToolbar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbToolbar.Location = new System.Drawing.Point(424, 40);
            this.cbToolbar.Name = "cbToolbar";
            this.cbToolbar.Size = new System.Drawing.Size(264, 16);
            this.cbToolbar.TabIndex = 18;
            this.cbToolbar.Text = "Toolbar";
            this.cbToolbar.CheckedChanged += new System.EventHandler(this.cbToolbar_CheckedChanged);
            // 
            // cbVerScrollBar
            // 
            this.cbVerScrollBar.Checked = true;
            this.cbVerScrollBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbVerScrollBar.Location = new System.Drawing.Point(424, 56);
            this.cbVerScrollBar.Name = "cbVerScrollBar";
            this.cbVerScrollBar.Size = new System.Drawing.Size(264, 16);
            this.cbVerScrollBar.TabIndex = 19;
            this.cbVerScrollBar.Text = "Ver ScrollBar";
            this.cbVerScrollBar.CheckedChanged += new System.EventHandler(this.cbVerScrollBar_CheckedChanged);
            // 
            // cbHorScrollBar
            // 
            this.cbHorScrollBar.Checked = true;
            this.cbHorScrollBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHorScrollBar.Location = new System.Drawing.Point(424, 72);
            this.cbHorScrollBar.Name = "cbHorScrollBar";
            this.cbHorScrollBar.Size = new System.Drawing.Size(264, 16);
            this.cbHorScrollBar.TabIndex = 20;
            this.cbHorScrollBar.Text = "Hor ScrollBar";
            this.cbHorScrollBar.CheckedChanged += new System.EventHandler(this.cbHorScrollBar_CheckedChanged);
            // 
            // cbStatusBar
            // 
            this.cbStatusBar.Checked = true;
            this.cbStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbStatusBar.Location = new System.Drawing.Point(424, 88);
            this.cbStatusBar.Name = "cbStatusBar";
            this.cbStatusBar.Size = new System.Drawing.Size(264, 16);
            this.cbStatusBar.TabIndex = 21;
            this.cbStatusBar.Text = "Status Bar";
            this.cbStatusBar.CheckedChanged += new System.EventHandler(this.cbStatusBar_CheckedChanged);
            // 
            // cbCloseButton
            // 
            this.cbCloseButton.Checked = true;
            this.cbCloseButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCloseButton.Location = new System.Drawing.Point(424, 24);
            this.cbCloseButton.Name = "cbCloseButton";
            this.cbCloseButton.Size = new System.Drawing.Size(264, 16);
            this.cbCloseButton.TabIndex = 17;
            this.cbCloseButton.Text = "Close Button";
            this.cbCloseButton.CheckedChanged += new System.EventHandler(this.cbCloseButton_CheckedChanged);
            // 
            // cbContextMenu
            // 
            this.cbContextMenu.Checked = true;
            this.cbContextMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbContextMenu.Location = new System.Drawing.Point(424, 104);
            this.cbContextMenu.Name = "cbContextMenu";
            this.cbContextMenu.Size = new System.Drawing.Size(264, 16);
            this.cbContextMenu.TabIndex = 22;
            this.cbContextMenu.Text = "Context Menu";
            this.cbContextMenu.CheckedChanged += new System.EventHandler(this.cbContextMenu_CheckedChanged);
            // 
            // cbPrint
            // 
            this.cbPrint.Checked = true;
            this.cbPrint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPrint.Location = new System.Drawing.Point(8, 8);
            this.cbPrint.Name = "cbPrint";
            this.cbPrint.Size = new System.Drawing.Size(208, 16);
            this.cbPrint.TabIndex = 0;
            this.cbPrint.Text = "Print";
            this.cbPrint.CheckedChanged += new System.EventHandler(this.cbPrint_CheckedChanged);
            // 
            // cbOpen
            // 
            this.cbOpen.Checked = true;
            this.cbOpen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpen.Location = new System.Drawing.Point(8, 24);
            this.cbOpen.Name = "cbOpen";
            this.cbOpen.Size = new System.Drawing.Size(208, 16);
            this.cbOpen.TabIndex = 1;
            this.cbOpen.Text = "Open";
            this.cbOpen.CheckedChanged += new System.EventHandler(this.cbOpen_CheckedChanged);
            // 
            // cbSave
            // 
            this.cbSave.Checked = true;
            this.cbSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSave.Location = new System.Drawing.Point(8, 40);
            this.cbSave.Name = "cbSave";
            this.cbSave.Size = new System.Drawing.Size(208, 16);
            this.cbSave.TabIndex = 2;
            this.cbSave.Text = "Save";
            this.cbSave.CheckedChanged += new System.EventHandler(this.cbSave_CheckedChanged);
            // 
            // cbExport
            // 
            this.cbExport.Checked = true;
            this.cbExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbExport.Location = new System.Drawing.Point(8, 56);
            this.cbExport.Name = "cbExport";
            this.cbExport.Size = new System.Drawing.Size(208, 16);
            this.cbExport.TabIndex = 3;
            this.cbExport.Text = "Export";
            this.cbExport.CheckedChanged += new System.EventHandler(this.cbExport_CheckedChanged);
            // 
            // cbPageNew
            // 
            this.cbPageNew.Checked = true;
            this.cbPageNew.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageNew.Location = new System.Drawing.Point(8, 88);
            this.cbPageNew.Name = "cbPageNew";
            this.cbPageNew.Size = new System.Drawing.Size(208, 16);
            this.cbPageNew.TabIndex = 5;
            this.cbPageNew.Text = "Page New";
            this.cbPageNew.CheckedChanged += new System.EventHandler(this.cbPageNew_CheckedChanged);
            // 
            // cbPageDelete
            // 
            this.cbPageDelete.Checked = true;
            this.cbPageDelete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageDelete.Location = new System.Drawing.Point(8, 104);
            this.cbPageDelete.Name = "cbPageDelete";
            this.cbPageDelete.Size = new System.Drawing.Size(208, 16);
            this.cbPageDelete.TabIndex = 6;
            this.cbPageDelete.Text = "Page Delete";
            this.cbPageDelete.CheckedChanged += new System.EventHandler(this.cbPageDelete_CheckedChanged);
            // 
            // cbPageDesign
            // 
            this.cbPageDesign.Checked = true;
            this.cbPageDesign.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageDesign.Location = new System.Drawing.Point(8, 120);
            this.cbPageDesign.Name = "cbPageDesign";
            this.cbPageDesign.Size = new System.Drawing.Size(208, 16);
            this.cbPageDesign.TabIndex = 7;
            this.cbPageDesign.Text = "Page Design";
            this.cbPageDesign.CheckedChanged += new System.EventHandler(this.cbPageDesign_CheckedChanged);
            // 
            // cbBookmarks
            // 
            this.cbBookmarks.Checked = true;
            this.cbBookmarks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBookmarks.Location = new System.Drawing.Point(216, 24);
            this.cbBookmarks.Name = "cbBookmarks";
            this.cbBookmarks.Size = new System.Drawing.Size(208, 16);
            this.cbBookmarks.TabIndex = 9;
            this.cbBookmarks.Text = "Bookmarks";
            this.cbBookmarks.CheckedChanged += new System.EventHandler(this.cbBookmarksButton_CheckedChanged);
            // 
            // cbThumbs
            // 
            this.cbThumbs.Checked = true;
            this.cbThumbs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbThumbs.Location = new System.Drawing.Point(216, 40);
            this.cbThumbs.Name = "cbThumbs";
            this.cbThumbs.Size = new System.Drawing.Size(208, 16);
            this.cbThumbs.TabIndex = 10;
            this.cbThumbs.Text = "Thumbs";
            this.cbThumbs.CheckedChanged += new System.EventHandler(this.cbThumbsButton_CheckedChanged);
            // 
            // cbSelectTool
            // 
            this.cbSelectTool.Checked = true;
            this.cbSelectTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSelectTool.Location = new System.Drawing.Point(216, 56);
            this.cbSelectTool.Name = "cbSelectTool";
            this.cbSelectTool.Size = new System.Drawing.Size(208, 16);
            this.cbSelectTool.TabIndex = 11;
            this.cbSelectTool.Text = "Tool Select";
            this.cbSelectTool.CheckedChanged += new System.EventHandler(this.cbToolSelect_CheckedChanged);
            // 
            // cbHandTool
            // 
            this.cbHandTool.Checked = true;
            this.cbHandTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHandTool.Location = new System.Drawing.Point(216, 72);
            this.cbHandTool.Name = "cbHandTool";
            this.cbHandTool.Size = new System.Drawing.Size(208, 16);
            this.cbHandTool.TabIndex = 12;
            this.cbHandTool.Text = "Tool Hand";
            this.cbHandTool.CheckedChanged += new System.EventHandler(this.cbToolHand_CheckedChanged);
            // 
            // cbEditorTool
            // 
            this.cbEditorTool.Checked = true;
            this.cbEditorTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEditorTool.Location = new System.Drawing.Point(216, 88);
            this.cbEditorTool.Name = "cbEditorTool";
            this.cbEditorTool.Size = new System.Drawing.Size(208, 16);
            this.cbEditorTool.TabIndex = 13;
            this.cbEditorTool.Text = "Tool Editor";
            this.cbEditorTool.CheckedChanged += new System.EventHandler(this.cbToolEditor_CheckedChanged);
            // 
            // cbFindTool
            // 
            this.cbFindTool.Checked = true;
            this.cbFindTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFindTool.Location = new System.Drawing.Point(216, 104);
            this.cbFindTool.Name = "cbFindTool";
            this.cbFindTool.Size = new System.Drawing.Size(208, 16);
            this.cbFindTool.TabIndex = 14;
            this.cbFindTool.Text = "Tool Find";
            this.cbFindTool.CheckedChanged += new System.EventHandler(this.cbToolFind_CheckedChanged);
            // 
            // cbZoom
            // 
            this.cbZoom.Checked = true;
            this.cbZoom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbZoom.Location = new System.Drawing.Point(216, 120);
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.Size = new System.Drawing.Size(208, 16);
            this.cbZoom.TabIndex = 15;
            this.cbZoom.Text = "Zoom";
            this.cbZoom.CheckedChanged += new System.EventHandler(this.cbZoom_CheckedChanged);
            // 
            // cbPageControl
            // 
            this.cbPageControl.Checked = true;
            this.cbPageControl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageControl.Location = new System.Drawing.Point(424, 8);
            this.cbPageControl.Name = "cbPageControl";
            this.cbPageControl.Size = new System.Drawing.Size(264, 16);
            this.cbPageControl.TabIndex = 16;
            this.cbPageControl.Text = "Page Control";
            this.cbPageControl.CheckedChanged += new System.EventHandler(this.cbPageControl_CheckedChanged);
            // 
            // cbSendEMail
            // 
            this.cbSendEMail.Checked = true;
            this.cbSendEMail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSendEMail.Location = new System.Drawing.Point(8, 72);
            this.cbSendEMail.Name = "cbSendEMail";
            this.cbSendEMail.Size = new System.Drawing.Size(208, 16);
            this.cbSendEMail.TabIndex = 4;
            this.cbSendEMail.Text = "Send E-Mail";
            this.cbSendEMail.CheckedChanged += new System.EventHandler(this.cbSendByEMail_CheckedChanged);
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btOk,
            this.btCancel});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 496);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(712, 40);
            this.glButtons.TabIndex = 2;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(552, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(632, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            // 
            // gbOrientation
            // 
            this.gbOrientation.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cbPageSize,
            this.cbPageViewMode,
            this.cbCloseButton,
            this.cbSave,
            this.cbPageDesign,
            this.cbSendEMail,
            this.cbHandTool,
            this.cbStatusBar,
            this.cbOpen,
            this.cbPageDelete,
            this.cbSelectTool,
            this.cbZoom,
            this.cbHorScrollBar,
            this.cbPrint,
            this.cbPageControl,
            this.cbPageNew,
            this.cbThumbs,
            this.cbFindTool,
            this.cbVerScrollBar,
            this.cbContextMenu,
            this.cbExport,
            this.cbBookmarks,
            this.cbEditorTool,
            this.cbToolbar});
            this.gbOrientation.Location = new System.Drawing.Point(8, 344);
            this.gbOrientation.Name = "gbOrientation";
            this.gbOrientation.ResHeight = 0;
            this.gbOrientation.Size = new System.Drawing.Size(696, 144);
            this.gbOrientation.TabIndex = 1;
            this.gbOrientation.TabStop = false;
            // 
            // cbPageSize
            // 
            this.cbPageSize.Checked = true;
            this.cbPageSize.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageSize.Location = new System.Drawing.Point(216, 8);
            this.cbPageSize.Name = "cbPageSize";
            this.cbPageSize.Size = new System.Drawing.Size(208, 16);
            this.cbPageSize.TabIndex = 8;
            this.cbPageSize.Text = "Page Size";
            this.cbPageSize.CheckedChanged += new System.EventHandler(this.cbPageSize_CheckedChanged);
            // 
            // cbPageViewMode
            // 
            this.cbPageViewMode.Checked = true;
            this.cbPageViewMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPageViewMode.Location = new System.Drawing.Point(424, 120);
            this.cbPageViewMode.Name = "cbPageViewMode";
            this.cbPageViewMode.Size = new System.Drawing.Size(264, 16);
            this.cbPageViewMode.TabIndex = 23;
            this.cbPageViewMode.Text = "Page View Mode";
            this.cbPageViewMode.CheckedChanged += new System.EventHandler(this.cbPageViewMode_CheckedChanged);
            // 
            // StiPreviewSettingsEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(712, 536);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.gbOrientation,
            this.glButtons,
            this.PreviewControl});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiPreviewSettingsEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Custom Preview";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiPreviewSettingsEditorForm_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.gbOrientation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void cbBookmarks_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
                PreviewControl.ShowBookmarksPanel = this.cbBookmarks.Checked;
        }
        
        private void cbThumbs_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowThumbsPanel = this.cbThumbs.Checked;
            }
        }

        /// <summary>
        /// Same pattern as every handler below: unless locked is set, copy the box's Checked value
        /// into one Show* property of the preview control, so the preview updates at once.
        /// </summary>
        private void cbToolbar_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowToolbar = this.cbToolbar.Checked;
            }
        }

        private void cbVerScrollBar_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowVertScrollBar = this.cbVerScrollBar.Checked;
            }
        }

        private void cbHorScrollBar_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowHorScrollBar = this.cbHorScrollBar.Checked;
            }
        }

        private void cbStatusBar_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowStatusBar = this.cbStatusBar.Checked;
            }
        }

        private void cbContextMenu_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowContextMenu = this.cbContextMenu.Checked;
            }
        }

        private void cbPrint_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowPrint = this.cbPrint.Checked;
            }
        }

        private void cbOpen_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowOpen = this.cbOpen.Checked;
            }
        }

        private void cbSave_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowSave = this.cbSave.Checked;
            }
        }

        private void cbExport_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowExport = this.cbExport.Checked;
            }
        }

        private void cbPageNew_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowPageNew = this.cbPageNew.Checked;
            }
        }

        private void cbPageDelete_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowPageDelete = this.cbPageDelete.Checked;
            }
        }

        private void cbPageDesign_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowPageDesign = this.cbPageDesign.Checked;
            }
        }

        private void cbToolSelect_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowSelectTool = this.cbSelectTool.Checked;
            }
        }

        private void cbToolHand_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowHandTool = this.cbHandTool.Checked;
            }
        }

        private void cbToolEditor_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowEditorTool = this.cbEditorTool.Checked;
            }
        }

        private void cbToolFind_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowFindTool = this.cbFindTool.Checked;
            }
        }

        private void cbZoom_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowZoom = this.cbZoom.Checked;
            }
        }

        private void cbCloseButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowCloseButton = this.cbCloseButton.Checked;
            }
        }

        private void cbPageControl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowPageControl = this.cbPageControl.Checked;
            }
        }

        private void cbSendByEMail_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
            {
                PreviewControl.ShowSendEMail = this.cbSendEMail.Checked;
            }
        }

        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK. The report gets whatever combined
        /// flags the preview control reports, cast to int. Cancel has no Click handler, so nothing
        /// is written on that path.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            report.PreviewSettings = (int)PreviewControl.PreviewSettings;
        }

        /// <summary>
        /// This, not cbThumbs_CheckedChanged, is the handler attached to cbThumbs in
        /// InitializeComponent.
        /// </summary>
        private void cbThumbsButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
                PreviewControl.ShowThumbsPanel = this.cbThumbs.Checked;
        }

        /// <summary>
        /// This is the handler attached to cbBookmarks in InitializeComponent.
        /// </summary>
        private void cbBookmarksButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
                PreviewControl.ShowBookmarksPanel = this.cbBookmarks.Checked;
        }

        /// <summary>
        /// Turns the preview's page view mode on or off to match the checkbox.
        /// </summary>
        private void cbPageViewMode_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
                PreviewControl.ShowPageViewMode = cbPageViewMode.Checked;
        }

        /// <summary>
        /// Shows or hides the page size control in the preview to match the checkbox.
        /// </summary>
        private void cbPageSize_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.locked)
                PreviewControl.ShowPageSize = cbPageSize.Checked;
        }

        /// <summary>
        /// KeyPreview is set, so Escape reaches this handler even while a child control has focus.
        /// The form closes without running btOk_Click, so the report keeps its old PreviewSettings.
        /// </summary>
        private void StiPreviewSettingsEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) this.Close();
        }
    }
}
