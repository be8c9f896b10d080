/*
 * Builds and drives a WPF ribbon page for arranging report components: aligning, sizing, ordering,
 * locking and linking them. The constructor loads the XAML content, stores the designer control,
 * then assigns images in DoScaling and texts and tooltips in Localize. RefreshRibbonLayout enables
 * or disables every button from the current selection and the number of components on the page,
 * and puts the reference component's name into the Make Same captions. Arrange click handlers mark
 * the routed event handled and pass the designer control to the matching StiCloudActions.Layout
 * call. View handlers flip a Report.Info flag, save designer parameters and redraw.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    sealed partial class StiRibbonPageLayout
    {
        #region Fields
        /// <summary>
        /// Designer host whose report, selection, services and refresh methods every member uses.
        /// It is set only in the constructor and stays null when the page is built inside a XAML
        /// design surface.
        /// </summary>
        private StiDesignerControl designerControl;
        #endregion

        #region Methods
        /// <summary>
        /// Writes every caption and tooltip from the "Toolbars" localization category, overwriting
        /// whatever was there, so running it again gives the same result. Captions come first, then
        /// tooltips. RefreshRibbonLayout later overwrites the three Make Same headers with text
        /// that includes a component name.
        /// </summary>
        internal void Localize()
        {
            this.biAlignLabel.Text = StiLocalization.Get("Toolbars", "Align");
            // The labels under the large buttons (Align to Grid and the four ordering buttons) get
            // their text through designerControl.TextToTextBlock, while the other labels and menu
            // headers are assigned directly.
            this.designerControl.TextToTextBlock(this.biAlignToGridLabel, StiLocalization.Get("Toolbars", "AlignToGrid"));
            this.biAlignLeft.Header = StiLocalization.Get("Toolbars", "AlignLeft");
            this.biAlignCenter.Header = StiLocalization.Get("Toolbars", "AlignCenter");
            this.biAlignRight.Header = StiLocalization.Get("Toolbars", "AlignRight");
            this.biAlignTop.Header = StiLocalization.Get("Toolbars", "AlignTop");
            this.biAlignMiddle.Header = StiLocalization.Get("Toolbars", "AlignMiddle");
            this.biAlignBottom.Header = StiLocalization.Get("Toolbars", "AlignBottom");

            this.biSizeLabel.Text = StiLocalization.Get("Toolbars", "Size");
            this.biMakeSameSize.Header = StiLocalization.Get("Toolbars", "MakeSameSize");
            this.biMakeSameWidth.Header = StiLocalization.Get("Toolbars", "MakeSameWidth");
            this.biMakeSameHeight.Header = StiLocalization.Get("Toolbars", "MakeSameHeight");
            this.biMakeHorizontalSpacingEqual.Header = StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual");
            this.biMakeVerticalSpacingEqual.Header = StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual");
            this.biCenterVertically.Header = StiLocalization.Get("Toolbars", "CenterVertically");
            this.biCenterHorizontally.Header = StiLocalization.Get("Toolbars", "CenterHorizontally");

            this.designerControl.TextToTextBlock(this.biBringToFrontLabel, StiLocalization.Get("Toolbars", "BringToFront"));
            this.designerControl.TextToTextBlock(this.biSendToBackLabel, StiLocalization.Get("Toolbars", "SendToBack"));
            this.designerControl.TextToTextBlock(this.biMoveForwardLabel, StiLocalization.Get("Toolbars", "MoveForward"));
            this.designerControl.TextToTextBlock(this.biMoveBackwardLabel, StiLocalization.Get("Toolbars", "MoveBackward"));

            // The hint text has every '&' removed before it becomes the label, so a hint such as
            // "Lo&ck" is shown as "Lock".
            this.biLockLabel.Text = StiHint.CreateHint(StiLocalization.Get("Toolbars", "Lock")).Replace("&", string.Empty);
            this.biLinkLabel.Text = StiHint.CreateHint(StiLocalization.Get("Toolbars", "Link")).Replace("&", string.Empty);

            this.ribbonBarArrange.Header = StiLocalization.Get("Toolbars", "ToolbarArrange");
            // The overflow button shows the same title as the bar header, so the group keeps the
            // same name when it is collapsed.
            this.ribbonBarArrange.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarArrange");

            //Fill ToolTips
            var toolTipService = this.designerControl.ToolTipService;
            // All tooltips on this page share one help address, the Layout/Arrange ribbon tab
            // topic.
            string helpUrl = StiHelpProvider.Designer.RibbonTabLayoutArrange;

            // Arguments are the control, its ribbon bar, the localized title, null, a key string,
            // null and the help URL. The key does not always match the localization key (biSize
            // uses "ComponentSize", the align items use "AlignComponent..."), so change the two
            // separately.
            toolTipService.SetDesignerToolTip(this.biAlignToGrid, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "AlignToGrid"), null, "AlignToGrid", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biAlign, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "Align"), null, "Align", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biSize, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "Size"), null, "ComponentSize", null, helpUrl);

            toolTipService.SetDesignerToolTip(this.biBringToFront, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "BringToFront"), null, "BringToFront", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biSendToBack, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "SendToBack"), null, "SendToBack", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biMoveForward, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "MoveForward"), null, "MoveForward", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biMoveBackward, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "MoveBackward"), null, "MoveBackward", null, helpUrl);

            // Items inside the Align drop-down pass null instead of ribbonBarArrange, unlike the
            // top-level buttons above and the Lock and Link buttons below.
            toolTipService.SetDesignerToolTip(this.biAlignLeft, null, StiLocalization.Get("Toolbars", "AlignLeft"), null, "AlignComponentLeft", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biAlignCenter, null, StiLocalization.Get("Toolbars", "AlignCenter"), null, "AlignComponentCenter", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biAlignRight, null, StiLocalization.Get("Toolbars", "AlignRight"), null, "AlignComponentRight", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biAlignTop, null, StiLocalization.Get("Toolbars", "AlignTop"), null, "AlignComponentTop", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biAlignMiddle, null, StiLocalization.Get("Toolbars", "AlignMiddle"), null, "AlignComponentMiddle", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biAlignBottom, null, StiLocalization.Get("Toolbars", "AlignBottom"), null, "AlignComponentBottom", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biMakeHorizontalSpacingEqual, null, StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"), null, "MakeHorizontalSpacingEqual", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biMakeVerticalSpacingEqual, null, StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"), null, "MakeVerticalSpacingEqual", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biCenterVertically, null, StiLocalization.Get("Toolbars", "CenterVertically"), null, "CenterVertically", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biCenterHorizontally, null, StiLocalization.Get("Toolbars", "CenterHorizontally"), null, "CenterHorizontally", null, helpUrl);

            toolTipService.SetDesignerToolTip(this.biLock, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "Lock"), null, "Lock", null, helpUrl);
            toolTipService.SetDesignerToolTip(this.biLink, this.ribbonBarArrange, StiLocalization.Get("Toolbars", "Link"), null, "Link", null, helpUrl);
        }

        /// <summary>
        /// Assigns all images. Large buttons get interactive images through InitInteractiveImage
        /// into their Image elements, and drop-down items get small icons through ToImage. It does
        /// not use designerControl, so it can run before or after the field is set.
        /// </summary>
        private void DoScaling()
        {
            // The collapsed bar's overflow button uses the small Bring to Front image.
            this.ribbonBarArrange.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Layout.BringToFront(StiImageSize.Small));

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.AlignToGrid(StiImageSize.Large), this.imageBigAlignToGrid);
            // The Align drop-down's large image is the left-align image from the controls set.
            // biAlignLeft below uses the small version of the same image.
            StiControlsWpfImages.InitInteractiveImage(StiControlsWpfImages.Layout.ContentAlignLeft(StiImageSize.Large), this.imageBigAlign);

            this.biAlignLeft.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Layout.ContentAlignLeft(StiImageSize.Small));
            this.biAlignCenter.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Layout.ContentAlignCenter());
            this.biAlignRight.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Layout.ContentAlignRight());
            this.biAlignTop.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Layout.ContentAlignTop());
            this.biAlignMiddle.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Layout.ContentAlignMiddle());
            this.biAlignBottom.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Layout.ContentAlignBottom());
            this.biMakeHorizontalSpacingEqual.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.MakeHorizontalSpacingEqual());
            this.biMakeVerticalSpacingEqual.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.MakeVerticalSpacingEqual());
            this.biCenterHorizontally.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.CenterHorizontally());
            this.biCenterVertically.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.CenterVertically());

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.BringToFront(StiImageSize.Large), this.imageBigBringToFront);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.SendToBack(StiImageSize.Large), this.imageBigSendToBack);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.MoveForward(StiImageSize.Large), this.imageBigMoveForward);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.MoveBackward(StiImageSize.Large), this.imageBigMoveBackward);

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Size(StiImageSize.Large), this.imageLayoutBigSize);
            this.biMakeSameSize.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.MakeSameSizeAs());
            this.biMakeSameWidth.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.MakeSameWidthAs());
            this.biMakeSameHeight.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.MakeSameHeightAs());

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Lock(), this.imageLock);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Link(), this.imageLink);
        }

        /// <summary>
        /// Sets IsEnabled on the same 22 controls in both branches, so a new button has to be added
        /// to both. With no report, everything is disabled and the Lock/Link IsChecked values keep
        /// their previous state.
        /// </summary>
        internal void RefreshRibbonLayout()
        {
            if (this.designerControl.Report == null)
            {
                this.biSize.IsEnabled = false;
                this.biMakeSameSize.IsEnabled = false;
                this.biMakeSameWidth.IsEnabled = false;
                this.biMakeSameHeight.IsEnabled = false;

                this.biBringToFront.IsEnabled = false;
                this.biSendToBack.IsEnabled = false;
                this.biMoveForward.IsEnabled = false;
                this.biMoveBackward.IsEnabled = false;

                this.biAlignToGrid.IsEnabled = false;
                this.biCenterHorizontally.IsEnabled = false;
                this.biCenterVertically.IsEnabled = false;
                this.biAlign.IsEnabled = false;
                this.biAlignLeft.IsEnabled = false;
                this.biAlignCenter.IsEnabled = false;
                this.biAlignRight.IsEnabled = false;
                this.biAlignTop.IsEnabled = false;
                this.biAlignMiddle.IsEnabled = false;
                this.biAlignBottom.IsEnabled = false;
                this.biMakeHorizontalSpacingEqual.IsEnabled = false;
                this.biMakeVerticalSpacingEqual.IsEnabled = false;

                this.biLink.IsEnabled = false;
                this.biLock.IsEnabled = false;
            }
            else
            {
                // One selection collection feeds every rule below, including the Link/Lock helpers
                // and the reference name, so they all see the same selection.
                var selectedComponents = StiCloudActions.Layout.States.GetSelectedComponentsCollection(this.designerControl);
                // Size commands need two or more selected components. With one selected the Size
                // button and its items are disabled, but their captions still show that
                // component's name.
                bool componentCountSomeThen1 = selectedComponents.Count > 1;

                #region Size
                this.biSize.IsEnabled = componentCountSomeThen1;
                this.biMakeSameSize.IsEnabled = componentCountSomeThen1;
                this.biMakeSameWidth.IsEnabled = componentCountSomeThen1;
                this.biMakeSameHeight.IsEnabled = componentCountSomeThen1;
                #endregion

                #region ArrangeOrder
                // Ordering needs at least one selected component and at least two components on
                // the page. For example, one selected component alone on its page gives false.
                bool enabled = selectedComponents.Count >= 1 && this.designerControl.ComponentsOnPage.Count >= 2;
                this.biBringToFront.IsEnabled = enabled;
                this.biSendToBack.IsEnabled = enabled;
                this.biMoveForward.IsEnabled = enabled;
                this.biMoveBackward.IsEnabled = enabled;
                #endregion                                           

                #region ArrangeAlign
                // The page condition here is at least one component, so Align to Grid and
                // centering work even on a single-component page.
                enabled = selectedComponents.Count >= 1 && this.designerControl.ComponentsOnPage.Count >= 1;
                this.biAlignToGrid.IsEnabled = enabled;
                this.biCenterHorizontally.IsEnabled = enabled;
                this.biCenterVertically.IsEnabled = enabled;

                // The Align drop-down opens with one selected component, but its items need two
                // (the next line). With one selection the menu shows only disabled items.
                this.biAlign.IsEnabled = selectedComponents.Count >= 1;
                enabled = selectedComponents.Count >= 2;
                this.biAlignLeft.IsEnabled = enabled;
                this.biAlignCenter.IsEnabled = enabled;
                this.biAlignRight.IsEnabled = enabled;
                this.biAlignTop.IsEnabled = enabled;
                this.biAlignMiddle.IsEnabled = enabled;
                this.biAlignBottom.IsEnabled = enabled;
                this.biMakeHorizontalSpacingEqual.IsEnabled = enabled;
                this.biMakeVerticalSpacingEqual.IsEnabled = enabled;
                #endregion
                
                // Enabled state for Link and Lock depends on the selection and is decided by the
                // StiCloudActions helpers.
                this.biLink.IsEnabled = StiCloudActions.Layout.States.GetLinkEnabled(this.designerControl, selectedComponents);
                this.biLock.IsEnabled = StiCloudActions.Layout.States.GetLockEnabled(this.designerControl, selectedComponents);

                // Checked state is read from the designer control alone, without the selection
                // collection.
                this.biLock.IsChecked = StiCloudActions.Layout.States.GetLockChecked(this.designerControl);
                this.biLink.IsChecked = StiCloudActions.Layout.States.GetLinkChecked(this.designerControl);

                // Sorts the collection in place by selection tick. Element 0 after sorting is the
                // component whose name goes into the Make Same captions.
                selectedComponents.SortBySelectionTick();
                if (selectedComponents.Count > 0)
                {
                    string name = selectedComponents[0].Name;
                    object toolTip;
                    // The localized text is a format string with {0} replaced by the name. If the
                    // first component is Text1, Text1 appears in both the tooltip and the header,
                    // because the same hint object is assigned to each.
                    this.biMakeSameSize.ToolTip = toolTip = StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), name));
                    this.biMakeSameSize.Header = toolTip;
                    this.biMakeSameWidth.ToolTip = toolTip = StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), name));
                    this.biMakeSameWidth.Header = toolTip;
                    this.biMakeSameHeight.ToolTip = toolTip = StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), name));
                    this.biMakeSameHeight.Header = toolTip;
                }
                else
                {
                    // With no selection, header and tooltip are cleared rather than left showing a
                    // stale name. Count 1 takes the branch above, not this one.
                    this.biMakeSameSize.ToolTip = string.Empty;
                    this.biMakeSameSize.Header = string.Empty;
                    this.biMakeSameWidth.ToolTip = string.Empty;
                    this.biMakeSameWidth.Header = string.Empty;
                    this.biMakeSameHeight.ToolTip = string.Empty;
                    this.biMakeSameHeight.Header = string.Empty;
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Every arrange handler follows this pattern: mark the routed event handled so it does not
        /// bubble further, then call the StiCloudActions.Layout action with the designer control.
        /// The page keeps no state of its own.
        /// </summary>
        private void OnAlignToGridClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignToGrid(this.designerControl);
        }

        private void OnAlignLeftClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignLeft(this.designerControl);
        }

        private void OnAlignCenterClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignCenter(this.designerControl);
        }

        private void OnAlignRightClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignRight(this.designerControl);
        }

        private void OnAlignTopClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignTop(this.designerControl);
        }

        private void OnAlignMiddleClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignMiddle(this.designerControl);
        }

        private void OnAlignBottomClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignBottom(this.designerControl);
        }

        private void OnMakeHorizontalSpacingEqualClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMakeHorizontalSpacingEqual(this.designerControl);
        }

        private void OnMakeVerticalSpacingEqualClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMakeVerticalSpacingEqual(this.designerControl);
        }

        private void OnCenterHorizontallyClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeCenterHorizontally(this.designerControl);
        }

        private void OnCenterVerticallyClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeCenterVertically(this.designerControl);
        }

        private void OnBringToFrontClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeBringToFront(this.designerControl);
        }

        private void OnSendToBackClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeSendToBack(this.designerControl);
        }

        private void OnMoveForwardClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMoveForward(this.designerControl);
        }

        private void OnMoveBackwardClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMoveBackward(this.designerControl);
        }

        /// <summary>
        /// The Make Same actions match the reference component named in the captions set by
        /// RefreshRibbonLayout.
        /// </summary>
        private void OnMakeSameSizeClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMakeSameSize(this.designerControl);
        }

        private void OnMakeSameWidthClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMakeSameWidth(this.designerControl);
        }

        private void OnMakeSameHeightClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeMakeSameHeight(this.designerControl);
        }
                
        /// <summary>
        /// Opens the designer options through the main-menu action rather than a layout action.
        /// </summary>
        private void OnViewOptionsRunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Native.MainMenu.InvokeOptions(this.designerControl);
        }

        /// <summary>
        /// Each View handler flips one Report.Info flag, persists it with SaveDesignerParam, then
        /// updates only what the flag affects. All of them read designerControl.Report directly, so
        /// they require a loaded report.
        /// </summary>
        private void OnViewShowGridClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.Report.Info.ShowGrid = !this.designerControl.Report.Info.ShowGrid;
            this.designerControl.SaveDesignerParam();
            // Grid visibility is redrawn through StiVisualUpdater instead of a full designer
            // Refresh.
            StiVisualUpdater.UpdatePageShowGrid(this.designerControl);
        }

        private void OnViewAlignToGridClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Grid snapping affects editing, so a plain Refresh follows the save.
            this.designerControl.Report.Info.AlignToGrid = !this.designerControl.Report.Info.AlignToGrid;
            this.designerControl.SaveDesignerParam();
            this.designerControl.Refresh();
        }

        private void OnViewShowHeadersClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.Report.Info.ShowHeaders = !this.designerControl.Report.Info.ShowHeaders;
            this.designerControl.SaveDesignerParam();
            // Headers change how components are drawn, so every component is marked invalid before
            // Refresh(true). Without this, components could keep their old rendering.
            this.designerControl.MarkAllComponentsAsInvalid();
            this.designerControl.Refresh(true);
        }

        private void OnViewShowOrderClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Toggling order display needs only a plain Refresh, with no invalidation.
            this.designerControl.Report.Info.ShowOrder = !this.designerControl.Report.Info.ShowOrder;
            this.designerControl.SaveDesignerParam();
            this.designerControl.Refresh();
        }

        private void OnViewShowRulersClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.Report.Info.ShowRulers = !this.designerControl.Report.Info.ShowRulers;
            this.designerControl.SaveDesignerParam();
            // Rulers only need the page view to recheck them. No component redraw is requested.
            this.designerControl.PageViewControl.CheckRulers();
        }

        private void OnLockClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Passes the button's IsChecked as it stands when Click runs, with null read as false
            // by GetValueOrDefault. The action receives the state shown on the button.
            StiCloudActions.Layout.InvokeLock(this.designerControl, this.biLock.IsChecked.GetValueOrDefault());
        }

        private void OnLinkClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Same pattern as Lock: the Link button's current IsChecked, with null as false, is
            // passed to the link action.
            StiCloudActions.Layout.InvokeLink(this.designerControl, this.biLink.IsChecked.GetValueOrDefault());
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Takes the designer control that all later calls act on.
        /// </summary>
        public StiRibbonPageLayout(StiDesignerControl designerControl)
        {
            // Creates the XAML-declared controls first, because every later step reads named
            // elements such as biAlignLeft and ribbonBarArrange.
            this.InitializeComponent();

            // In the XAML designer the method returns before designerControl is set and before
            // images and texts are assigned, so the design surface shows bare controls.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Localize uses designerControl (TextToTextBlock, ToolTipService), so this assignment
            // must come before it.
            this.designerControl = designerControl;

            // Images are assigned before the localized texts and tooltips. RefreshRibbonLayout is
            // not called here, so enabled states stay as declared until other code calls it.
            this.DoScaling();
            this.Localize();
        }
        #endregion
    }
}
