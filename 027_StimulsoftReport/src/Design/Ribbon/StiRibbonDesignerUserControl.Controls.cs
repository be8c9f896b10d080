/*
 * Builds the account-dependent and option-dependent parts of the ribbon designer: the search
 * popup, the Share and Publish buttons, account event subscriptions, tab and button colors, extra
 * application-menu items, quick toolbar visibility and the scaled sizes of ribbon items.
 * InitializeAccountControls drives the account path. It stops when no account exists, wires
 * notification and message events, builds the search inside a guard, then builds the login menu,
 * sizes the right-side buttons and checks the state panel. Most sizes pass through StiScaleUI so
 * they follow the display scale. Dispose releases the components container before handing off to
 * the base class.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : System.Windows.Forms.UserControl, Stimulsoft.Base.Drawing.IStiVisualThemeControl
    {
        internal void BuildRibbonSearchControl()
        {
            // Search is built only when an account exists and the designer app is running;
            // otherwise the ribbon stays without it.
            if (StiAccountSettings.CurrentAccount == null || !StiDesignerAppStatus.IsRunning) return;

            // The "Designer"/"ShowSearch" setting defaults to true; when it is false, the strip
            // disallows search and nothing further is built.
            this.ribbonControl.RibbonStrip.AllowSearch = Stimulsoft.Report.StiSettings.GetBool("Designer", "ShowSearch", true);
            if (!this.ribbonControl.RibbonStrip.AllowSearch) return;

            // The account's creator supplies the control, which a WinForms ElementHost then hosts;
            // the as-cast leaves Child null if the returned object is not a WPF UIElement.
            this.searchControl = StiAccountSettings.CurrentAccount?.AccountCreater.GetAISearchControl();
            this.searchControlElementHost = new ElementHost
            {
                BackColorTransparent = true,
                BackColor = System.Drawing.Color.Transparent,
                Dock = DockStyle.Fill,
                Width = StiScaleUI.XXI(600),
                Height = StiScaleUI.XXI(530),
                MinimumSize = new System.Drawing.Size(StiScaleUI.XXI(600), StiScaleUI.XXI(10)),
                Child = this.searchControl as UIElement
            };

            // On a repeat call the previous popup is hidden and disposed before a new one replaces
            // it, so only one popup stays referenced.
            this.searchPopup?.Hide();
            this.searchPopup?.Dispose();
            this.searchPopup = new StiPopup(this.searchControlElementHost)
            {
                DropShadowEnabled = false
            };

            this.ribbonControl.RibbonStrip.SearchHint = Loc.Get("Editor", "Search");
            // Removing the handler before adding it keeps repeated builds from attaching
            // BiSearch_Click more than once.
            this.ribbonControl.RibbonStrip.SearchClick -= this.BiSearch_Click;
            this.ribbonControl.RibbonStrip.SearchClick += this.BiSearch_Click;
        }

        private bool IsPublishVisible()
        {
            // Publish is offered when the option forces it or when the product is not the BI one.
            return StiOptions.Designer.ForceShowPublish || StiOptions.Designer.IsNotBIProduct;
        }

        private void InitRibbonTabColors()
        {
            // Ribbon tabs and the quick-access buttons share "customDefault", while the
            // account-related strip buttons use "customRibbonStrip".
            this.ribbonTabHome.CustomColorName = this.ribbonTabInsert.CustomColorName =
                this.ribbonTabReport.CustomColorName = this.ribbonTabPage.CustomColorName = this.ribbonTabLayout.CustomColorName = "customDefault";

            this.biLogin.CustomColorName = this.biLoginMenu.CustomColorName = this.biSelectLanguage.CustomColorName =
                this.biShare.CustomColorName = this.biPublish.CustomColorName = "customRibbonStrip";
            this.biQuickReportSave.CustomColorName = this.biQuickUndo.CustomColorName = this.biQuickRedo.CustomColorName = "customDefault";

            // The parameter is assigned on the StyleManager type, not on this control, so it
            // applies to every control using that manager.
            StyleManager.MetroColorGeneratorParameters = Stimulsoft.Controls.Win.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters.DarkBlue;
        }

        private void InitializeDelayed()
        {
            // The timer ticks every 200 ms unless its Tick handler stops it; no field holds it, so
            // the handler can reach it only through its sender.
            var timer = new Timer() { Interval = 200 };
            timer.Tick += this.TimerDelayedInit_Tick;
            timer.Start();
        }

        private void InitializeAccountControls()
        {
            if (StiAccountSettings.CurrentAccount == null) return;

            // Share, and below it Publish, stay hidden while the start screen is active.
            this.biShare.Visible = !Office2007RibbonControlPainter.IsStartScreenActivated;

            // The resource name includes StiScaleUI.StepName, so the image matching the current
            // scale step is loaded; load errors go to StiErrorProcessing.Exception.
            this.biShare.Image = StiImageUtils.GetImage("Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.Share" + StiScaleUI.StepName + ".png",
                StiErrorProcessing.Exception);

            this.biPublish.Visible = !Office2007RibbonControlPainter.IsStartScreenActivated && this.IsPublishVisible();

            StiAccountSettings.CurrentAccount.ShowNewNotifications += this.CurrentAccount_ShowNewNotifications;
            StiAccountSettings.CurrentAccount.ShowNewMessage += this.CurrentAccount_ShowNewMessage;

            // Mono has no WPF interop: the search's host (ElementHost, UIElement) cannot load, and Mono
            // fails on the method as it compiles it, before its first line; the ribbon goes on without
            // the search.
            try
            {
                this.BuildRibbonSearchControl();
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            // The login menu is built whether or not the search build above succeeded.
            this.BuildLoginMenu();

            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.DesignerSpecificationChanged += this.User_DesignerSpecificationChanged;
            }

            // Runs after the search and the login menu have been built.
            this.CalculateRightButtonsSize();

            if (StiAccountSettings.CurrentAccount != null)
            {
                this.CheckStatePanel();
                StiAccountSettings.CurrentAccount.UserInfoChanged += this.CurrentAccount_UserInfoChanged;
            }
        }

        private void AddCustomMainMenuItems()
        {
            // Returns without change when no GUI service is registered or it has no application
            // menu items.
            var ribbon = StiRibbonGuiService.GetService();
            if (ribbon?.ApplicationMenuItems == null) return;

            foreach (var menuItem in ribbon.ApplicationMenuItems)
            {
                var mainMenuItem = new ButtonItem
                {
                    Name = menuItem.Text,
                    Text = menuItem.Text,
                    Tag = menuItem,
                    ButtonStyle = eButtonStyle.ImageAndText
                };
                // The handler reads the item back from the button's Tag instead of the loop
                // variable and invokes it with the Designer as sender.
                mainMenuItem.Click += (sender, e) =>
                {
                    var menu = (sender as ButtonItem).Tag as StiRibbonGuiService.StiApplicationMenuItem;
                    menu.Handler?.Invoke(this.Designer, EventArgs.Empty);
                };
                mainMenuItem.Image = menuItem.Image;
                mainMenuItem.BeginGroup = menuItem.BeginGroup;
                // Index -1 appends to itemContainerMainMenu3; any other value inserts at that
                // position and shifts later items. For example, with items [A, B], an item with
                // Index 1 gives [A, X, B]. Items are placed in list order, so later inserts can
                // move earlier ones.
                if (menuItem.Index == -1)
                {
                    this.itemContainerMainMenu3.SubItems.Add(mainMenuItem);
                }
                else
                {
                    this.itemContainerMainMenu3.SubItems.Insert(menuItem.Index, mainMenuItem);
                }
            }
        }

        private void ApplyQuickToolbarVisibility()
        {
            // When ShowQuickToolbar is true, nothing changes; otherwise Save, Undo, Redo and the
            // customize item are all hidden.
            if (ShowQuickToolbar) return;
            this.biQuickReportSave.Visible = false;
            this.biQuickUndo.Visible = false;
            this.biQuickRedo.Visible = false;
            this.qatCustomizeItem1.Visible = false;
        }

        private void ConfigureRibbonItems()
        {
            // This option can only turn ribbon customizing off; it never turns it on.
            if (!StiOptions.Designer.CanCustomizeRibbon) this.ribbonControl.CanCustomize = false;

            this.qatCustomizeItem1.Visible = false;

            // Below scale factor 2.5 the drop arrows shift by 3; at 2.5 or above they do not
            // shift. The border-style arrow uses that value minus StiScaleUI.I2.
            var yPositionCorrection = StiScaleUI.Factor >= 2.5 ? 0 : 3;

            this.biCurrencySymbol.DropArrowShift = this.biDateTimeFormat.DropArrowShift =
                this.biFillBrush.DropArrowShift = this.biBorderColor.DropArrowShift = yPositionCorrection;
            this.biBorderStyle.DropArrowShift = yPositionCorrection - StiScaleUI.I2;

            this.cbFontSize.ComboBoxEx.ItemHeight = StiScaleUI.YYI(16);
            this.cbFontSize.ComboWidth = StiScaleUI.XXI(50);
            this.cbFontSize.DropDownHeight = StiScaleUI.YYI(400);
            this.cbFontSize.EnabledChanged += this.cbFontSize_EnabledChanged;
            this.cbFontSize.ComboBoxEx.KeyDown += this.cbFontSize_KeyDown;

            this.cbFont.ComboBoxEx.AllowCustomFontDrawing = StiOptions.Designer.AllowCustomFontDrawing;
            this.cbFont.ComboBoxEx.ItemHeight = StiScaleUI.YYI(16);
            // The drop-down is 400 scaled units wide when custom font drawing is on and 260
            // otherwise.
            this.cbFont.DropDownWidth = StiOptions.Designer.AllowCustomFontDrawing ? StiScaleUI.XXI(400) : StiScaleUI.XXI(260);
            this.cbFont.DropDownHeight = StiScaleUI.YYI(500);
            this.cbFont.ComboWidth = StiScaleUI.XXI(149);
            this.cbFont.ComboBoxEx.SelectedIndexChanged += this.cbFont_SelectedIndexChanged;

            this.biTextFormat.FixedSize = new System.Drawing.Size(StiScaleUI.XXI(100), StiScaleUI.YYI(24));
            this.itemContainer34.MinimumSize = new System.Drawing.Size(StiScaleUI.XXI(102), 0);

            this.ribbonControl.TabGroupHeight = StiScaleUI.YYI(14);
            // Both offsets are set on the types, so they reach every ribbon form and strip, not
            // just this instance.
            RibbonForm.OffsetHitZone = StiScaleUI.XXI(14);
            RibbonStrip.OffsetCaptionContainer = StiScaleUI.XXI(11);

            this.ribbonControl.RibbonStripFont = System.Drawing.SystemFonts.CaptionFont;

            this.OfficeStartButton.BackstageTabEnabled = true;

            this.galleryStyles.IsOnRibbonBar = true;

            // Forces the shared option off, overriding any value set earlier.
            StiOptions.Designer.AllowMultiColorTitle = false;
        }

        private void InitShowTabPreview()
        {
            var ribbon = StiRibbonGuiService.GetService();
            if (ribbon != null)
            {
                // ShowTabPreview is copied only when a service exists; otherwise it keeps its
                // current value.
                this.ShowTabPreview = ribbon.ShowTabPreview;
            }
        }

        #region Methods
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal; base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
