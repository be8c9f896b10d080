/*
 * Fills the captions of a ribbon and its 2010-style main menu with localized text, and builds the
 * content of several drop-downs when they first open. Each Localize method looks up strings by
 * section and key through StiLocalization and assigns them to labels, headers or item contents.
 * Methods guarded by a null check on one element do nothing until that element has been created.
 * The Create helpers build image-plus-text panels and return the new TextBlocks through ref
 * parameters, so the caller can hold them and localize them later. The popup handlers detach
 * themselves on first open, build the popup once, then attach the value-change handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.Controls.SL;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Base;
using System.Windows.Threading;
using Stimulsoft.Report.SL.Gallery;
using Stimulsoft.Base.Drawing;
using System.Windows.Media;
using Stimulsoft.Report.SLDesign.MainMenu;
using Stimulsoft.Report.SLDesign.Ribbon2010;
using Stimulsoft.Base.Services;
using System;

namespace Stimulsoft.Report.SLDesign.Ribbon
{
    public partial class StiRibbonMac2010MainMenu : UserControl, IStiSLDesignerMenu
    {
        #region Methods
        /// <summary>
        /// Localizes the file backstage: the save, open and close labels, the group headers, and
        /// the four sub-panels, which localize their own children through Localize().
        /// </summary>
        private void LocalizeMainMenu()
        {
            // The whole block is skipped while the background panel does not exist yet, so calling
            // this before it is created leaves every caption untouched.
            if (this.mainMenu2010Background != null)
            {
                // Every '&' is removed from the localized string, so "&Save" would show as "Save";
                // the ellipsis rules below run on the text after this stripping.
                this.mainMenu2010Background.biReportSave2010Label.Text = StiLocalization.Get("MainMenu", "menuFileReportSave").Replace("&", string.Empty);
                this.mainMenu2010Background.biReportSaveAs2010Label.Text = StiLocalization.Get("MainMenu", "menuFileReportSaveAs").Replace("&", string.Empty);
                this.mainMenu2010Background.biReportOpen2010Label.Text = StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", string.Empty);
                // The ellipsis is added to Save only when no server save handler is attached. For
                // example, with no handler the label reads "Save..."; with one attached it stays
                // "Save".
                if (!StiServerOptions.SaveReportEventAttached) this.mainMenu2010Background.biReportSave2010Label.Text += "...";
                // Save As and Open work the other way round: their localized text is kept as is,
                // and any "..." is removed only when a server handler for that action is attached.
                if (StiServerOptions.SaveReportAsEventAttached) this.mainMenu2010Background.biReportSaveAs2010Label.Text = this.mainMenu2010Background.biReportSaveAs2010Label.Text.Replace("...", string.Empty);
                if (StiServerOptions.OpenReportEventAttached) this.mainMenu2010Background.biReportOpen2010Label.Text = this.mainMenu2010Background.biReportOpen2010Label.Text.Replace("...", string.Empty);

                // Unlike the neighbouring labels, these two texts keep any '&' because no Replace
                // is applied.
                this.mainMenu2010Background.lbReportOpenFromGoogleDocs.Text = StiLocalization.Get("MainMenu", "menuFileReportOpenFromGoogleDocs");
                this.mainMenu2010Background.lbReportSaveAsToGoogleDocs.Text = StiLocalization.Get("MainMenu", "menuFileReportSaveAsToGoogleDocs");

                this.mainMenu2010Background.biClose2010Label.Text = StiLocalization.Get("MainMenu", "menuFileClose").Replace("&", string.Empty);
                this.mainMenu2010Background.biPageSaveAs2010Label.Text = StiLocalization.Get("MainMenu", "menuFilePageSaveAs");
                this.mainMenu2010Background.biPageOpen2010Label.Text = StiLocalization.Get("MainMenu", "menuFilePageOpen");
                this.mainMenu2010Background.biPageDelete2010Label.Text = StiLocalization.Get("MainMenu", "menuFilePageDelete");
                this.mainMenu2010Background.biGroupNew2010.Header = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", string.Empty);
                this.mainMenu2010Background.biGroupReport2010.Header = StiLocalization.Get("Components", "StiReport");
                this.mainMenu2010Background.biGroupPage2010.Header = StiLocalization.Get("Components", "StiPage");
                this.mainMenu2010Background.biGroupDesigner2010.Header = StiLocalization.Get("FormDesigner", "title");
                this.mainMenu2010Background.biOptions2010Label.Text = StiLocalization.Get("MainMenu", "menuToolsOptions").Replace("&", string.Empty);
                // The check-issues title and its description are read from different sections
                // (MainMenu and HelpDesigner) under the same key.
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biCheckIssuesTitleLabel.Text = StiLocalization.Get("MainMenu", "menuCheckIssues");
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biCheckIssuesLabel.Text = StiLocalization.Get("HelpDesigner", "menuCheckIssues");
				
                this.mainMenu2010Background.biExit2010Label.Text = StiLocalization.Get("MainMenu", "menuFileExit").Replace("&", string.Empty);

                // The sub-panels are localized after the labels above; each handles its own
                // controls, so this method does not reach into them.
                this.mainMenu2010Background.MenuItem2010NewUserControl.Localize();
                this.mainMenu2010Background.MenuItem2010ReportUserControl.Localize();
                this.mainMenu2010Background.MenuItem2010PageUserControl.Localize();                                
                this.mainMenu2010Background.MenuItem2010DesignerUserControl.Localize();
            }
        }

        private void LocalizeBarClipboard()
        {
        }

        private void LocalizeBarFont()
        {
            this.ribbonBarFont.Header = StiLocalization.Get("Toolbars", "ToolbarFont");
        }

        /// <summary>
        /// The rotate-angle items exist only after the rotate popup has been opened once. Before
        /// that, only the bar header is set here.
        /// </summary>
        private void LocalizeBarAlignment()
        {
            // Only the first angle item is checked, so the other four must always be assigned
            // together with it, as biRotateText_PopupOpened does.
            if (this.cmRotateAngle0 != null)
            {
                this.cmRotateAngle0.Content = StiLocalization.Get("PropertyEnum", "StiAngleAngle0");
                this.cmRotateAngle45.Content = StiLocalization.Get("PropertyEnum", "StiAngleAngle45");
                this.cmRotateAngle90.Content = StiLocalization.Get("PropertyEnum", "StiAngleAngle90");
                this.cmRotateAngle180.Content = StiLocalization.Get("PropertyEnum", "StiAngleAngle180");
                this.cmRotateAngle270.Content = StiLocalization.Get("PropertyEnum", "StiAngleAngle270");
            }

            this.ribbonBarAlignment.Header = StiLocalization.Get("Toolbars", "ToolbarAlignment");
        }

        /// <summary>
        /// Sets the bar header, then the border-style item labels, which are localized only if they
        /// exist.
        /// </summary>
        private void LocalizeBarBorders()
        {
            this.ribbonBarBorders.Header = StiLocalization.Get("Toolbars", "ToolbarBorders");
            this.LocalizeBorderStyle();
        }

        private void LocalizeBorderStyle()
        {
            // The check is on the Solid label alone, so the other six style labels are expected to
            // exist whenever it does.
            if (this.labelBorderStyleSolid != null)
            {
                this.labelBorderStyleSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
                this.labelBorderStyleDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
                this.labelBorderStyleDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
                this.labelBorderStyleDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
                this.labelBorderStyleDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
                this.labelBorderStyleDouble.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
                this.labelBorderStyleNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
            }
        } 

        /// <summary>
        /// The header is localized, but the seven format item captions below are fixed English
        /// strings and are not looked up in StiLocalization.
        /// </summary>
        private void LocalizeBarTextFormat()
        {
            this.ribbonBarTextFormat.Header = StiLocalization.Get("Toolbars", "ToolbarTextFormat");
            // The format items are set only once they exist, so this can run safely before they
            // are created.
            if (this.biFormatBoolean != null)
            {
                this.biFormatBoolean.Content = "Boolean";
                this.biFormatPercentage.Content = "Percentage";
                this.biFormatTime.Content = "Time";
                this.biFormatDate.Content = "Date";
                this.biFormatCurrency.Content = "Currency";
                this.biFormatNumber.Content = "Number";
                this.biFormatGeneral.Content = "General";
            }
        }

        /// <summary>
        /// These three controls are used without a null check, so they must already exist when this
        /// runs.
        /// </summary>
        private void LocalizeBarStyles()
        {
            this.biConditionsLabel.Text = StiLocalization.Get("Toolbars", "Conditions");
            this.biStyleDesignerLabel.Text = StiLocalization.Get("Toolbars", "StyleDesigner");
            this.ribbonBarStyle.Header = StiLocalization.Get("Toolbars", "ToolbarStyle");
        }

        /// <summary>
        /// Sets the three page-setup labels and the header, then the orientation and column item
        /// labels, each of which checks for its own items.
        /// </summary>
        private void LocalizeBarPageSetup()
        {
            this.biMarginsLabel.Text = StiLocalization.Get("FormPageSetup", "Margins");
            this.biOrientationLabel.Text = StiLocalization.Get("FormPageSetup", "Orientation");
            this.biColumnsLabel.Text = StiLocalization.Get("FormPageSetup", "Columns");
            this.ribbonBarPageSetup.Header = StiLocalization.Get("Toolbars", "ToolbarPageSetup");
            this.LocalizeOrientations();
            this.LocalizeColumns();
        }

        /// <summary>
        /// The three column labels are set together, gated only by the first one.
        /// </summary>
        private void LocalizeColumns()
        {
            if (this.labelColumnsOne != null)
            {
                this.labelColumnsOne.Text = StiLocalization.Get("FormDesigner", "ColumnsOne");
                this.labelColumnsTwo.Text = StiLocalization.Get("FormDesigner", "ColumnsTwo");
                this.labelColumnsThree.Text = StiLocalization.Get("FormDesigner", "ColumnsThree");
            }
        }

        /// <summary>
        /// Portrait and landscape labels are gated only by the portrait label.
        /// </summary>
        private void LocalizeOrientations()
        {
            if (this.labelOrientationPortrait != null)
            {
                this.labelOrientationPortrait.Text = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
                this.labelOrientationLandscape.Text = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            }
        }

        /// <summary>
        /// All four controls are set without a null check and must already exist.
        /// </summary>
        private void LocalizeBarWatermarkImage()
        {
            this.biWatermarkLoadImageLabel.Text = StiLocalization.Get("FormDesigner", "LoadImage");
            this.biWatermarkShowImageBehindLabel.Text = StiLocalization.Get("PropertyMain", "ShowImageBehind");
            this.biWatermarkImageAlignmentLabel.Text = StiLocalization.Get("PropertyMain", "ImageAlignment");
            this.ribbonBarWatermarkImage.Header = StiLocalization.Get("Toolbars", "ToolbarWatermarkImage");
        }

        /// <summary>
        /// The arrange labels and the make-same-size labels are set directly; the alignment item
        /// contents follow through LocalizeAlign, which checks for them itself.
        /// </summary>
        private void LocalizeBarArrange()
        {
            this.biAlignLabel.Text = StiLocalization.Get("Toolbars", "Align");
            this.biAlignToGridLabel.Text = StiLocalization.Get("Toolbars", "AlignToGrid");
            this.biSizeLabel.Text = StiLocalization.Get("Toolbars", "Size");
            this.labelMakeSameSize.Text = StiLocalization.Get("Toolbars", "MakeSameSize");
            this.labelMakeSameWidth.Text = StiLocalization.Get("Toolbars", "MakeSameWidth");
            this.labelMakeSameHeight.Text = StiLocalization.Get("Toolbars", "MakeSameHeight");
            this.biBringToFrontLabel.Text = StiLocalization.Get("Toolbars", "BringToFront");
            this.biSendToBackLabel.Text = StiLocalization.Get("Toolbars", "SendToBack");
            this.biMoveForwardLabel.Text = StiLocalization.Get("Toolbars", "MoveForward");
            this.biMoveBackwardLabel.Text = StiLocalization.Get("Toolbars", "MoveBackward");
            this.biLockLabel.Text = StiLocalization.Get("Toolbars", "Lock");
            this.biLinkLabel.Text = StiLocalization.Get("Toolbars", "Link");
            this.ribbonBarArrange.Header = StiLocalization.Get("Toolbars", "ToolbarArrange");
            this.LocalizeAlign();
        }

        /// <summary>
        /// The ten alignment and spacing items are set as a group and skipped when the first one is
        /// null.
        /// </summary>
        private void LocalizeAlign()
        {
            if (this.biAlignLeft != null)
            {
                this.biAlignLeft.Content = StiLocalization.Get("Toolbars", "AlignLeft");
                this.biAlignCenter.Content = StiLocalization.Get("Toolbars", "AlignCenter");
                this.biAlignRight.Content = StiLocalization.Get("Toolbars", "AlignRight");
                this.biAlignTop.Content = StiLocalization.Get("Toolbars", "AlignTop");
                this.biAlignMiddle.Content = StiLocalization.Get("Toolbars", "AlignMiddle");
                this.biAlignBottom.Content = StiLocalization.Get("Toolbars", "AlignBottom");
                this.biMakeHorizontalSpacingEqual.Content = StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual");
                this.biMakeVerticalSpacingEqual.Content = StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual");
                this.biCenterVertically.Content = StiLocalization.Get("Toolbars", "CenterVertically");
                this.biCenterHorizontally.Content = StiLocalization.Get("Toolbars", "CenterHorizontally");
            }
        }

        /// <summary>
        /// Sets the fill and none dock-style labels and the bar header, with no null checks.
        /// </summary>
        private void LocalizeBarDockStyle()
        {
            this.biDockStyleFillLabel.Text = StiLocalization.Get("PropertyEnum", "StiDockStyleFill");
            this.biDockStyleNoneLabel.Text = StiLocalization.Get("PropertyEnum", "StiDockStyleNone");
            this.ribbonBarDockStyle.Header = StiLocalization.Get("Toolbars", "ToolbarDockStyle");
        }

        /// <summary>
        /// Builds a horizontal row holding a border-style picture and an empty TextBlock. The text
        /// argument chooses the picture file only; the TextBlock is returned through the ref
        /// parameter and left empty for the Localize methods to fill.
        /// </summary>
        private StackPanel CreateBorderStyleContent(ref TextBlock textBlock, ref Image image, string text)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            // Hit testing is off for the whole row, so clicks fall through to the item that hosts
            // this panel.
            panel.IsHitTestVisible = false;

            image = new Image();
            // The picture is found by name under the BorderStyle resource folder; for example,
            // text "Dash" loads ".../BorderStyle/Dash.png".
            Uri uri = new Uri("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/Home/Borders/BorderStyle/" + text + ".png", UriKind.Relative);
            image.Source = new BitmapImage(uri);
            image.Width = 31;
            image.Height = 12;

            // A 10-unit left margin separates the text from the 31x12 picture.
            textBlock = new TextBlock();
            textBlock.Margin = new Thickness(10, 0, 0, 0);

            panel.Children.Add(image);
            panel.Children.Add(textBlock);

            return panel;
        }

        /// <summary>
        /// Builds a margins entry: a 37x47 picture on the left and a vertical stack of three
        /// TextBlocks on the right, all returned through ref parameters so the caller can fill them
        /// in.
        /// </summary>
        private StackPanel CreateMarginsMenuItemContent(ref TextBlock textBlock1, ref TextBlock textBlock2, ref TextBlock textBlock3, string imagePath)
        {
            StackPanel panel1 = new StackPanel();
            panel1.Orientation = Orientation.Horizontal;
            // Like the border rows, this panel ignores hit testing so clicks go to the hosting
            // item.
            panel1.IsHitTestVisible = false;

            Image image = new Image();
            Uri uri = new Uri("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/Page/PageSetup/" + imagePath + ".png", UriKind.Relative);
            image.Source = new BitmapImage(uri);
            image.Width = 37;
            image.Height = 47;
            image.Margin = new Thickness(2, 4, 6, 4);

            // The inner panel keeps the default vertical orientation, so the three lines stack top
            // to bottom.
            StackPanel panel2 = new StackPanel();
            panel2.Margin = new Thickness(2, 2, 2, 6);

            textBlock1 = new TextBlock();
            // Only the first line is bold.
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock2 = new TextBlock();
            textBlock3 = new TextBlock();

            panel2.Children.Add(textBlock1);
            panel2.Children.Add(textBlock2);
            panel2.Children.Add(textBlock3);

            panel1.Children.Add(image);
            panel1.Children.Add(panel2);

            return panel1;
        }

        /// <summary>
        /// Builds an orientation entry: a 32x32 picture and a vertically centred TextBlock returned
        /// through the ref parameter.
        /// </summary>
        private StackPanel CreateOrientationMenuItemContent(ref TextBlock textBlock, string imagePath)
        {
            // Unlike the other content builders, this panel leaves hit testing on.
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            Image image = new Image();
            Uri uri = new Uri("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/Page/PageSetup/" + imagePath + ".png", UriKind.Relative);
            image.Source = new BitmapImage(uri);
            image.Width = 32;
            image.Height = 32;
            textBlock = new TextBlock();            
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(10, 0, 0, 0);

            panel.Children.Add(image);
            panel.Children.Add(textBlock);

            return panel;
        }

        /// <summary>
        /// Builds a columns entry with a picture from the PageSetup folder and a centred TextBlock
        /// returned through the ref parameter.
        /// </summary>
        private StackPanel CreateColumnsContent(ref TextBlock textBlock, string imagePath)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.IsHitTestVisible = false;

            // No width or height is set here, so the picture shows at the size the layout gives
            // it, not at a fixed size like the other builders.
            Image image = new Image();
            Uri uri = new Uri("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/Page/PageSetup/" + imagePath + ".png", UriKind.Relative);
            image.Source = new BitmapImage(uri);

            textBlock = new TextBlock();
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(10, 0, 0, 0);

            panel.Children.Add(image);
            panel.Children.Add(textBlock);

            return panel;
        }

        /// <summary>
        /// Creates a new toggle button and stores it through the ref parameter, so the caller's
        /// field or variable points at the new instance.
        /// </summary>
        private void CreateWatermarkImageAlignmentButton(ref RibbonToggleButton button, string imagePath)
        {
            button = new RibbonToggleButton();
            // Square corners and a 1-unit margin let the alignment buttons sit close together.
            button.CornerRadius = new CornerRadius(0);
            button.Margin = new Thickness(1);
            Uri uri = new Uri("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/Page/Watermark/" + imagePath + ".png", UriKind.Relative);
            Image image = new Image();
            image.Source = new BitmapImage(uri);
            image.Margin = new Thickness(4);
            // With Stretch.None the watermark picture is drawn at its own pixel size inside a
            // 4-unit margin.
            image.Stretch = Stretch.None;
            button.Content = image;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Fills the font combo box on its first open, with one item for each name returned by
        /// StiFontHelper.GetSystemFonts().
        /// </summary>
        private void cbFont_PopupOpened(object sender, System.EventArgs e)
        {
            // The handler detaches itself first, so the font list is built only once and later
            // openings reuse the same panel.
            this.cbFont.PopupOpened -= new System.EventHandler(this.cbFont_PopupOpened);

            StackPanel panel = new StackPanel();
            // The panel stores its owning combo box in Tag.
            panel.Tag = this.cbFont;

            foreach (string item in StiFontHelper.GetSystemFonts())
            {
                RibbonSpecialComboBoxItem temp = new RibbonSpecialComboBoxItem(item);
                panel.Children.Add(temp);
            }

            this.cbFont.PopupContent = panel;
            // ChangeValue is attached only after the items exist, so value changes are not handled
            // before the first open.
            this.cbFont.ChangeValue += new RoutedEventHandler(cbFont_ChangeValue);
        }

        /// <summary>
        /// Fills the font-size combo box on its first open, following the same one-time pattern as
        /// the font list.
        /// </summary>
        private void cbFontSize_PopupOpened(object sender, System.EventArgs e)
        {
            this.cbFontSize.PopupOpened -= new System.EventHandler(this.cbFontSize_PopupOpened);

            StackPanel panel = new StackPanel();
            panel.Tag = this.cbFontSize;

            foreach (float item in StiFontHelper.GetSizesFont())
            {
                // float.ToString() uses the current culture, so a size of 10.5 appears as "10,5"
                // under a culture that uses a comma as the decimal separator.
                RibbonSpecialComboBoxItem temp = new RibbonSpecialComboBoxItem(item.ToString());
                panel.Children.Add(temp);
            }

            this.cbFontSize.PopupContent = panel;
            this.cbFontSize.ChangeValue += new RoutedEventHandler(cbFontSize_ChangeValue);
        }

        /// <summary>
        /// Builds the text-rotation menu on first open: five angle items in ascending order, each
        /// with its own click handler.
        /// </summary>
        private void biRotateText_PopupOpened(object sender, System.EventArgs e)
        {
            // Detaching first keeps the five items from being created again on later openings.
            this.biRotateText.PopupOpened -= new System.EventHandler(this.biRotateText_PopupOpened);

            StiTopMenuItemEx menu = new StiTopMenuItemEx();
            // The minimum width of 150 keeps the menu readable whatever the caption lengths are.
            menu.MinWidth = 150;

            this.cmRotateAngle0 = new StiMenuItemEx();
            this.cmRotateAngle0.Click += new RoutedEventHandler(cmRotateAngle0_Click);

            this.cmRotateAngle45 = new StiMenuItemEx();
            this.cmRotateAngle45.Click += new RoutedEventHandler(cmRotateAngle45_Click);

            this.cmRotateAngle90 = new StiMenuItemEx();
            this.cmRotateAngle90.Click += new RoutedEventHandler(cmRotateAngle90_Click);

            this.cmRotateAngle180 = new StiMenuItemEx();
            this.cmRotateAngle180.Click += new RoutedEventHandler(cmRotateAngle180_Click);

            this.cmRotateAngle270 = new StiMenuItemEx();
            this.cmRotateAngle270.Click += new RoutedEventHandler(cmRotateAngle270_Click);

            // The items now exist, so the null check in LocalizeBarAlignment passes and they get
            // their captions before being shown; the bar header is set again as a side effect.
            this.LocalizeBarAlignment();

            // Items are added in the order 0, 45, 90, 180, 270, which is the order shown in the
            // menu.
            menu.Items.Add(this.cmRotateAngle0);
            menu.Items.Add(this.cmRotateAngle45);
            menu.Items.Add(this.cmRotateAngle90);
            menu.Items.Add(this.cmRotateAngle180);
            menu.Items.Add(this.cmRotateAngle270);
            
            this.biRotateText.PopupContent = menu;
            // The menu keeps a reference back to the button that opens it.
            menu.DropDownButton = this.biRotateText;
        }
        #endregion
    }
}
