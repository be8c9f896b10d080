/*
 * Builds the ribbon's drop-down menus lazily and routes its buttons to designer actions. Each
 * drop-down gets its content only when it is first needed. The PopupOpened handlers unsubscribe
 * themselves before building, so they run once. The Init methods instead check a field or
 * PopupContent for null. Click handlers do no work of their own: each passes the shared designer
 * instance to a static StiActions entry point. Tab switches refresh only the ribbon tab being
 * shown, and only when that tab's update flag has been set elsewhere in the class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGridObject;
using Stimulsoft.Report;
using Stimulsoft.Report.SLDesign;
using Stimulsoft.Controls.SL;
using Stimulsoft.Controls.SL.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.SL;
using System.Windows.Browser;
using System.Windows.Printing;
using Stimulsoft.Report.Convert;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls.SL.StiCodeEditor;
using Stimulsoft.Report.Helper.SL;
using Stimulsoft.Report.SLDesign.Ribbon;
using Stimulsoft.Report.SLDesign.ReportTreeView;
using Stimulsoft.Report.SLDesign.Report;
using System.Windows.Controls.Primitives;
using System.Resources;
using System.Drawing;
using Image = System.Windows.Controls.Image;
using Stimulsoft.Base.Drawing.Dialogs;

namespace Stimulsoft.Report.SLDesign.Ribbon
{
    public partial class StiRibbonMac2010MainMenu : UserControl, IStiSLDesignerMenu
    {
        #region MenuItems
        #region BarBorderStyle
        /// <summary>
        /// Builds the border-style popup the first time it opens. Removing this handler first keeps
        /// later openings from building a second set of items and overwriting the fields. Removal
        /// with a new delegate works because delegates compare equal by target and method.
        /// </summary>
        private void biBorderStyle_PopupOpened(object sender, EventArgs e)
        {
            ((DropDownButtonBase)biBorderStyle).PopupOpened -= new EventHandler(biBorderStyle_PopupOpened);
            var popupBorderStyle = new StiTopMenuItemEx();
            popupBorderStyle.MinWidth = 150;
            biBorderStyleSolid = new StiMenuItemEx();
            // CreateBorderStyleContent returns the item's visual content and fills the label and
            // image fields through out parameters. That is why LocalizeBorderStyle can only run
            // after all seven items exist.
            biBorderStyleSolid.Content = CreateBorderStyleContent(out labelBorderStyleSolid, out imageStyleSolid, "Solid");
            biBorderStyleSolid.Click += new RoutedEventHandler(biBorderStyleSolid_Click);
            biBorderStyleDash = new StiMenuItemEx();
            biBorderStyleDash.Content = CreateBorderStyleContent(out labelBorderStyleDash, out imageStyleDash, "Dash");
            biBorderStyleDash.Click += new RoutedEventHandler(biBorderStyleDash_Click);
            biBorderStyleDashDot = new StiMenuItemEx();
            biBorderStyleDashDot.Content = CreateBorderStyleContent(out labelBorderStyleDashDot, out imageStyleDashDot, "DashDot");
            biBorderStyleDashDot.Click += new RoutedEventHandler(biBorderStyleDashDot_Click);
            biBorderStyleDashDotDot = new StiMenuItemEx();
            biBorderStyleDashDotDot.Content = CreateBorderStyleContent(out labelBorderStyleDashDotDot, out imageStyleDashDotDot, "DashDotDot");
            biBorderStyleDashDotDot.Click += new RoutedEventHandler(biBorderStyleDashDotDot_Click);
            biBorderStyleDot = new StiMenuItemEx();
            biBorderStyleDot.Content = CreateBorderStyleContent(out labelBorderStyleDot, out imageStyleDot, "Dot");
            biBorderStyleDot.Click += new RoutedEventHandler(biBorderStyleDot_Click);
            biBorderStyleDouble = new StiMenuItemEx();
            biBorderStyleDouble.Content = CreateBorderStyleContent(out labelBorderStyleDouble, out imageStyleDouble, "Double");
            biBorderStyleDouble.Click += new RoutedEventHandler(biBorderStyleDouble_Click);
            biBorderStyleNone = new StiMenuItemEx();
            biBorderStyleNone.Content = CreateBorderStyleContent(out labelBorderStyleNone, out imageStyleNone, "None");
            biBorderStyleNone.Click += new RoutedEventHandler(biBorderStyleNone_Click);
            // Localization runs before the items are added, so each label has its text before the
            // popup is first shown.
            LocalizeBorderStyle();
            // The order of Items.Add calls sets the order of the menu from top to bottom: Solid
            // first and None last.
            popupBorderStyle.Items.Add(biBorderStyleSolid);
            popupBorderStyle.Items.Add(biBorderStyleDash);
            popupBorderStyle.Items.Add(biBorderStyleDashDot);
            popupBorderStyle.Items.Add(biBorderStyleDashDotDot);
            popupBorderStyle.Items.Add(biBorderStyleDot);
            popupBorderStyle.Items.Add(biBorderStyleDouble);
            popupBorderStyle.Items.Add(biBorderStyleNone);
            // The button and the popup are linked both ways: the button shows the popup, and the
            // popup keeps a reference back to its owning DropDownButton.
            biBorderStyle.PopupContent = popupBorderStyle;
            popupBorderStyle.DropDownButton = biBorderStyle;
        }
        #endregion

        #region biTextFormat
        /// <summary>
        /// Builds the text-format popup once, on first open, in the same way as the border-style
        /// popup. These items get no content from a factory here. Their text comes only from
        /// LocalizeBarTextFormat, which must run after all seven fields are assigned.
        /// </summary>
        private void biTextFormat_PopupOpened(object sender, EventArgs e)
        {
            ((DropDownButtonBase)biTextFormat).PopupOpened -= new EventHandler(biTextFormat_PopupOpened);
            var popupFormat = new StiTopMenuItemEx();
            popupFormat.MinWidth = 150;
            biFormatGeneral = new StiMenuItemEx();
            biFormatGeneral.Click += new RoutedEventHandler(biFormatGeneral_Click);
            biFormatNumber = new StiMenuItemEx();
            biFormatNumber.Click += new RoutedEventHandler(biFormatNumber_Click);
            biFormatCurrency = new StiMenuItemEx();
            biFormatCurrency.Click += new RoutedEventHandler(biFormatCurrency_Click);
            biFormatDate = new StiMenuItemEx();
            biFormatDate.Click += new RoutedEventHandler(biFormatDate_Click);
            biFormatTime = new StiMenuItemEx();
            biFormatTime.Click += new RoutedEventHandler(biFormatTime_Click);
            biFormatPercentage = new StiMenuItemEx();
            biFormatPercentage.Click += new RoutedEventHandler(biFormatPercentage_Click);
            biFormatBoolean = new StiMenuItemEx();
            biFormatBoolean.Click += new RoutedEventHandler(biFormatBoolean_Click);
            LocalizeBarTextFormat();
            popupFormat.Items.Add(biFormatGeneral);
            popupFormat.Items.Add(biFormatNumber);
            popupFormat.Items.Add(biFormatCurrency);
            popupFormat.Items.Add(biFormatDate);
            popupFormat.Items.Add(biFormatTime);
            popupFormat.Items.Add(biFormatPercentage);
            popupFormat.Items.Add(biFormatBoolean);
            biTextFormat.PopupContent = popupFormat;
            popupFormat.DropDownButton = biTextFormat;
        }
        #endregion

        #region BarPage
        #region biMargins
        /// <summary>
        /// Builds the margins drop-down only while the button has no PopupContent yet. Repeated
        /// calls after the first build therefore do nothing.
        /// </summary>
        private void InitMarginsMenuItem()
        {
            if (biMargins.PopupContent == null)
            {
                var popupMargins = new StiTopMenuItemEx();
                popupMargins.MinWidth = 150;
                biMarginsNormal = new StiMenuItemEx();
                biMarginsNormal.Click += new RoutedEventHandler(biMarginsNormal_Click);
                // Each margins item has three labels, returned through out parameters. The string
                // key picks the item's visual, such as "BigMarginsNormal". No localization call is
                // made here, so filling these labels is left to other code in the class.
                biMarginsNormal.Content = CreateMarginsMenuItemContent(out biMarginsNormalLabel1, out biMarginsNormalLabel2, out biMarginsNormalLabel3, "BigMarginsNormal");
                biMarginsNarrow = new StiMenuItemEx();
                biMarginsNarrow.Click += new RoutedEventHandler(biMarginsNarrow_Click);
                biMarginsNarrow.Content = CreateMarginsMenuItemContent(out biMarginsNarrowLabel1, out biMarginsNarrowLabel2, out biMarginsNarrowLabel3, "BigMarginsNarrow");
                biMarginsWide = new StiMenuItemEx();
                biMarginsWide.Click += new RoutedEventHandler(biMarginsWide_Click);
                biMarginsWide.Content = CreateMarginsMenuItemContent(out biMarginsWideLabel1, out biMarginsWideLabel2, out biMarginsWideLabel3, "BigMarginsWide");
                popupMargins.Items.Add(biMarginsNormal);
                popupMargins.Items.Add(biMarginsNarrow);
                popupMargins.Items.Add(biMarginsWide);
                biMargins.PopupContent = popupMargins;
                popupMargins.DropDownButton = biMargins;
            }
        }
        #endregion

        #region biOrientation
        /// <summary>
        /// Builds the orientation drop-down with a Portrait item and a Landscape item. Unlike the
        /// other Init methods, the guard checks only that the button itself exists. So each call
        /// with a non-null biOrientation creates new items and a new popup, and these replace the
        /// previous PopupContent and item fields.
        /// </summary>
        private void InitOrientationMenuItem()
        {
            if (biOrientation != null)
            {
                var popupOrientation = new StiTopMenuItemEx();
                popupOrientation.MinWidth = 150;
                biOrientationPortrait = new StiMenuItemEx();
                biOrientationPortrait.Click += new RoutedEventHandler(biOrientationPortrait_Click);
                biOrientationPortrait.Content = CreateOrientationMenuItemContent(out labelOrientationPortrait, "BigOrientationPortrait");
                biOrientationLandscape = new StiMenuItemEx();
                biOrientationLandscape.Click += new RoutedEventHandler(biOrientationLandscape_Click);
                biOrientationLandscape.Content = CreateOrientationMenuItemContent(out labelOrientationLandscape, "BigOrientationLandscape");
                // LocalizeOrientations runs after both out-parameter labels are assigned, so it
                // can set their text.
                LocalizeOrientations();
                popupOrientation.Items.Add(biOrientationPortrait);
                popupOrientation.Items.Add(biOrientationLandscape);
                biOrientation.PopupContent = popupOrientation;
                popupOrientation.DropDownButton = biOrientation;
            }
        }
        #endregion

        #region biColumns
        /// <summary>
        /// Builds the columns drop-down with One, Two and Three items. The guard is on
        /// biColumnsOne, which is only assigned inside this block, so the popup is built once per
        /// control instance.
        /// </summary>
        private void InitColumns()
        {
            if (biColumnsOne == null)
            {
                var popupColumns = new StiTopMenuItemEx();
                popupColumns.MinWidth = 150;
                biColumnsOne = new StiMenuItemEx();
                biColumnsOne.Click += new RoutedEventHandler(biColumnsOne_Click);
                biColumnsOne.Content = CreateColumnsContent(out labelColumnsOne, "BigColumnsOne");
                biColumnsTwo = new StiMenuItemEx();
                biColumnsTwo.Click += new RoutedEventHandler(biColumnsTwo_Click);
                biColumnsTwo.Content = CreateColumnsContent(out labelColumnsTwo, "BigColumnsTwo");
                biColumnsThree = new StiMenuItemEx();
                biColumnsThree.Click += new RoutedEventHandler(biColumnsThree_Click);
                biColumnsThree.Content = CreateColumnsContent(out labelColumnsThree, "BigColumnsThree");
                // Localization needs the three label fields that the CreateColumnsContent calls
                // above have just filled.
                LocalizeColumns();
                popupColumns.Items.Add(biColumnsOne);
                popupColumns.Items.Add(biColumnsTwo);
                popupColumns.Items.Add(biColumnsThree);
                biColumns.PopupContent = popupColumns;
                popupColumns.DropDownButton = biColumns;
            }
        }
        #endregion

        #region biWatermarkImage
        /// <summary>
        /// Lays out nine watermark image alignment buttons as a 3×3 grid inside a popup. The guard
        /// on the top-left button field means the grid is built only once.
        /// </summary>
        private void InitWatermarkImageAlignment()
        {
            if (biWatermarkImageAlignmentTopLeft == null)
            {
                // Three star-sized rows and three star-sized columns give every button an equal
                // cell. The 1-pixel margin is the only spacing around the whole grid.
                var grid = new Grid();
                grid.Margin = new Thickness(1);
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());

                // Grid.Row and Grid.Column both default to 0, so the top-left button needs no
                // SetRow or SetColumn call. Each other button sets only the coordinates that are
                // not zero. For example, MiddleRight sets row 1 and column 2, and TopCenter sets
                // only column 1.
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentTopLeft, "BigImageTopLeft");
                biWatermarkImageAlignmentTopLeft.Click += new RoutedEventHandler(biWatermarkImageAlignmentTopLeft_Click);
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentTopCenter, "BigImageTopCenter");
                biWatermarkImageAlignmentTopCenter.Click += new RoutedEventHandler(biWatermarkImageAlignmentTopCenter_Click);
                Grid.SetColumn(biWatermarkImageAlignmentTopCenter, 1);
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentTopRight, "BigImageTopRight");
                biWatermarkImageAlignmentTopRight.Click += new RoutedEventHandler(biWatermarkImageAlignmentTopRight_Click);
                Grid.SetColumn(biWatermarkImageAlignmentTopRight, 2);

                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentMiddleLeft, "BigImageMiddleLeft");
                biWatermarkImageAlignmentMiddleLeft.Click += new RoutedEventHandler(biWatermarkImageAlignmentMiddleLeft_Click);
                Grid.SetRow(biWatermarkImageAlignmentMiddleLeft, 1);
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentMiddleCenter, "BigImageMiddleCenter");
                biWatermarkImageAlignmentMiddleCenter.Click += new RoutedEventHandler(biWatermarkImageAlignmentMiddleCenter_Click);
                Grid.SetRow(biWatermarkImageAlignmentMiddleCenter, 1);
                Grid.SetColumn(biWatermarkImageAlignmentMiddleCenter, 1);
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentMiddleRight, "BigImageMiddleRight");
                biWatermarkImageAlignmentMiddleRight.Click += new RoutedEventHandler(biWatermarkImageAlignmentMiddleRight_Click);
                Grid.SetRow(biWatermarkImageAlignmentMiddleRight, 1);
                Grid.SetColumn(biWatermarkImageAlignmentMiddleRight, 2);

                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentBottomLeft, "BigImageBottomLeft");
                biWatermarkImageAlignmentBottomLeft.Click += new RoutedEventHandler(biWatermarkImageAlignmentBottomLeft_Click);
                Grid.SetRow(biWatermarkImageAlignmentBottomLeft, 2);
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentBottomCenter, "BigImageBottomCenter");
                biWatermarkImageAlignmentBottomCenter.Click += new RoutedEventHandler(biWatermarkImageAlignmentBottomCenter_Click);
                Grid.SetRow(biWatermarkImageAlignmentBottomCenter, 2);
                Grid.SetColumn(biWatermarkImageAlignmentBottomCenter, 1);
                CreateWatermarkImageAlignmentButton(out biWatermarkImageAlignmentBottomRight, "BigImageBottomRight");
                biWatermarkImageAlignmentBottomRight.Click += new RoutedEventHandler(biWatermarkImageAlignmentBottomRight_Click);
                Grid.SetRow(biWatermarkImageAlignmentBottomRight, 2);
                Grid.SetColumn(biWatermarkImageAlignmentBottomRight, 2);

                // Children are added after their row and column have been set. Their position
                // comes from the attached properties, not from the order in which they are added.
                grid.Children.Add(biWatermarkImageAlignmentTopLeft);
                grid.Children.Add(biWatermarkImageAlignmentTopCenter);
                grid.Children.Add(biWatermarkImageAlignmentTopRight);

                grid.Children.Add(biWatermarkImageAlignmentMiddleLeft);
                grid.Children.Add(biWatermarkImageAlignmentMiddleCenter);
                grid.Children.Add(biWatermarkImageAlignmentMiddleRight);

                grid.Children.Add(biWatermarkImageAlignmentBottomLeft);
                grid.Children.Add(biWatermarkImageAlignmentBottomCenter);
                grid.Children.Add(biWatermarkImageAlignmentBottomRight);

                // The whole grid becomes a single item of the popup, so it shows as one panel
                // rather than as a list of menu entries.
                var popup = new StiTopMenuItemEx();
                popup.Items.Add(grid);
                biWatermarkImageAlignment.PopupContent = popup;
            }
        }
        #endregion
        #endregion

        #region BarPageAlign
        /// <summary>
        /// Builds the alignment popup once, on first open. It has four groups split by separators:
        /// horizontal alignment, vertical alignment, equal spacing, and centering. The items are
        /// created as empty menu items and are added to the popup before LocalizeAlign is called.
        /// </summary>
        private void biAlign_PopupOpened(object sender, EventArgs e)
        {
            ((DropDownButtonBase)biAlign).PopupOpened -= new EventHandler(biAlign_PopupOpened);
            StiTopMenuItemEx popup = new StiTopMenuItemEx();
            popup.MinWidth = 190;
            biAlignLeft = new StiMenuItemEx();
            biAlignCenter = new StiMenuItemEx();
            biAlignRight = new StiMenuItemEx();
            biAlignTop = new StiMenuItemEx();
            biAlignMiddle = new StiMenuItemEx();
            biAlignBottom = new StiMenuItemEx();
            biMakeHorizontalSpacingEqual = new StiMenuItemEx();
            biMakeVerticalSpacingEqual = new StiMenuItemEx();
            biCenterHorizontally = new StiMenuItemEx();
            biCenterVertically = new StiMenuItemEx();
            // Three separate separator instances are needed because a single UI element can have
            // only one parent and cannot appear in the popup more than once.
            var sep1 = new RibbonHorizontalSeparator { Margin = new Thickness(3, 1, 0, 1) };
            var sep2 = new RibbonHorizontalSeparator { Margin = new Thickness(3, 1, 0, 1) };
            var sep3 = new RibbonHorizontalSeparator { Margin = new Thickness(3, 1, 0, 1) };
            popup.Items.Add(biAlignLeft);
            popup.Items.Add(biAlignCenter);
            popup.Items.Add(biAlignRight);
            popup.Items.Add(sep1);
            popup.Items.Add(biAlignTop);
            popup.Items.Add(biAlignMiddle);
            popup.Items.Add(biAlignBottom);
            popup.Items.Add(sep2);
            popup.Items.Add(biMakeHorizontalSpacingEqual);
            popup.Items.Add(biMakeVerticalSpacingEqual);
            popup.Items.Add(sep3);
            popup.Items.Add(biCenterHorizontally);
            popup.Items.Add(biCenterVertically);
            LocalizeAlign();
            biAlign.PopupContent = popup;
            popup.DropDownButton = biAlign;
            // AlignRefresh runs last, after the popup is attached, so the newly created items get
            // refreshed as soon as they exist.
            AlignRefresh(null);
        }
        #endregion
        #endregion

        /// <summary>
        /// Refreshes only the ribbon tab now selected, and only if that tab's update flag is set.
        /// The flag is cleared before the refresh, so choosing the same tab again does nothing
        /// until other code sets the flag once more. For example, if tab 1 is chosen while
        /// updateRibbonTabPage is true, page and watermark image settings are refreshed once. A
        /// second switch back to tab 1 skips both refreshes.
        /// </summary>
        void ribbonMainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the designer's tab control is on PageCodeIndex or any tab after it, no ribbon
            // refresh happens at all. The update flags stay set for a later switch.
            if (this.designer.tabControlDesigner.SelectedIndex >= designer.PageCodeIndex)
                return;

            // Index 0 is the Home tab, with its clipboard, font, alignment, border, text-format
            // and style groups. Any index above 2 matches no branch and is ignored.
            if (this.ribbonMainTabControl.SelectedIndex == 0)
            {
                if (updateRibbonTabHome)
                {
                    updateRibbonTabHome = false;
                    RefreshRibbonClipboard();
                    RefreshRibbonFont();
                    RefreshRibbonContentAlignment();
                    RefreshRibbonBorders();
                    RefreshRibbonTextFormat();
                    RefreshRibbonStyles();
                }
            }
            else if(this.ribbonMainTabControl.SelectedIndex == 1)
            {
                if (updateRibbonTabPage)
                {
                    updateRibbonTabPage = false;
                    RefreshRibbonPage();
                    RefreshRibbonWatermarkImage();
                }
            }
            else if (this.ribbonMainTabControl.SelectedIndex == 2)
            {
                if (updateRibbonTabLayout)
                {
                    updateRibbonTabLayout = false;
                    RefreshRibbonLayout();
                    RefreshRibbonDockStyle();
                }
            }
        }

        /// <summary>
        /// Runs once, when the ribbon tab control first applies its template. The handler removes
        /// itself so the main menu setup is not repeated on later template applications.
        /// </summary>
        private void ribbonMainTabControl_ApplyTemplate(object sender, EventArgs e)
        {
            this.ribbonMainTabControl.ApplyControlTemplate -= new EventHandler(ribbonMainTabControl_ApplyTemplate);
            // SetShowMainMenu is skipped when the designer reports a web or WCF setup.
            if(!designer.IsWebOrWCF())
                SetShowMainMenu();
        }

        /// <summary>
        /// Creates the main-button popup window on first initialization and then unsubscribes, so
        /// only one popup and one background instance ever exist.
        /// </summary>
        private void biMainButton_PopupInit(object sender, EventArgs e)
        {
            this.biMainButton.PopupInit -= new EventHandler(biMainButton_PopupInit);

            mainPopupWindow = new System.Windows.Controls.Primitives.Popup();
            mainMenu2010Background = new StiRibbonMainMenu2010Background();
            // The background copies the designer's FlowDirection and gets a reference to the
            // designer. This lets it lay out to match the designer and act on it.
            mainMenu2010Background.FlowDirection = designer.FlowDirection;
            mainMenu2010Background.Designer = designer;
            mainPopupWindow.Child = mainMenu2010Background;
            // LocalizeMainMenu is called once the popup content has been built and before the
            // popup is handed to the button.
            LocalizeMainMenu();
            biMainButton.PopupWindow = mainPopupWindow;
        }

        /// <summary>
        /// Opening and saving reports are delegated to StiActions.MainMenu with the designer
        /// instance. The ribbon itself keeps no report state.
        /// </summary>
        private void biReportOpen_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeReportOpen(designer);
        }

        private void biReportSave_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeReportSave(designer);
        }

        #region Edit
        /// <summary>
        /// Each edit command passes the designer to the matching StiActions.Clipboard entry point.
        /// This includes undo, redo and delete, even though those are not clipboard operations in
        /// the usual sense.
        /// </summary>
        private void biPaste_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokePaste(designer);
        }

        private void biCut_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeCut(designer);
        }

        private void biCopy_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeCopy(designer);
        }

        private void biDelete_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeDelete(designer);
        }

        private void biUndo_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeUndo(designer);
        }

        private void biRedo_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeRedo(designer);
        }
        #endregion

        /// <summary>
        /// The help button opens the about action rather than a help page.
        /// </summary>
        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            StiActions.InvokeAbout(this.designer);
        }

        #region Methods.Events
        /// <summary>
        /// Dialog-launcher buttons on the ribbon groups open the full dialog for their group: font,
        /// borders, text format, or the style designer. Each one is passed the same designer
        /// instance.
        /// </summary>
        private void ribbonBarFont_DialogButtonClick(object sender, RoutedEventArgs e)
        {
            StiActions.Font.InvokeFont(designer);
        }

        private void ribbonBarBorders_DialogButtonClick(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBordersDialog(designer);
        }

        private void ribbonBarTextFormat_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokeTextFormatDialog(designer);
        }

        private void ribbonBarStyle_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            StiActions.Style.InvokeStyleDesigner(designer);
        }
        #endregion
    }
}
