/*
 * Assigns the designer ribbon's images. Each statement takes an image from StiControlsWpfImages or
 * StiDesignerWpfImages, sometimes at a requested StiImageSize, and hands it to a control in one of
 * three ways. Ribbon-bar overflow buttons get a ToBitmapImage result. Buttons and menu items get a
 * ToInteractiveImage result as Content or Icon. Named image elements are passed with their image
 * to InitImage or InitInteractiveImage. No statement reads a value that another writes, and the
 * code keeps no state beyond the properties it sets.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Images;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
	#region StiWpfDesignerControl

	public partial class StiWpfDesignerControl : UserControl, IStiWpfDesignerControl
	{
		#region Methods

        /// <summary>
        /// Takes no input and returns nothing; it only writes to this control's fields. Every
        /// statement dereferences a field, so all of them must be assigned before the call. A null
        /// field throws NullReferenceException at its statement, and every image after that point
        /// stays unset. Calling the method again repeats each request to the image sets and
        /// reassigns the properties that are set by plain assignment.
        /// </summary>
        private void DoScaling()
        {
            // The nine ribbon-bar overflow images are the only place in the method that uses
            // ToBitmapImage. Most bars show the image of one of their own commands, such as paste
            // for the clipboard bar here or bring-to-front for the arrange bar.
            this.ribbonBarClipboard.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Editor.ClipboardPaste(StiImageSize.Normal));
            // The font and alignment bars borrow Editor images that their buttons also use;
            // AlignMiddle, for example, is requested again for biContentAlignMiddle further down.
            this.ribbonBarFont.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Editor.FontColor());
            this.ribbonBarAlignment.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Editor.AlignMiddle());
            // The text-format bar asks for the General format image at Normal size, while the
            // format menu items below ask for Small.
            this.ribbonBarTextFormat.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Formats.General(StiImageSize.Normal));
            this.ribbonBarBorders.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Editor.BorderAll());
            this.ribbonBarStyle.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Actions.RunStyleDesigner(StiImageSize.Normal));
            this.ribbonBarPageSetup.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Layout.OrientationPortrait(StiImageSize.Normal));
            this.ribbonBarViewOptions.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Editor.ShowGrid());
            this.ribbonBarArrange.OverflowButtonImageSource = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Layout.BringToFront(StiImageSize.Normal));

            // These three group icons are the only targets given to InitImage. Every other named
            // image element goes through InitInteractiveImage instead.
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Ribbon.Home(), this.biGroupInfoIcon);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Ribbon.Report(), this.biGroupNewIcon);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Ribbon.Folder(), this.biGroupOpenIcon);

            // imageButtonSave receives the plain SaveFile image through InitInteractiveImage,
            // while the quick-access save button below gets the white variant as Content.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Actions.SaveFile(), this.imageButtonSave);
            
            // The three 2010 quick-access buttons use the White variants of save, undo and redo,
            // while buttonUndo and buttonRedo below use the plain Editor images. Changing one of
            // these icons therefore usually means changing both sets.
            this.biQuickReportSave2010.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Actions.SaveFileWhite());
            this.biQuickUndo2010.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Actions.UndoWhite());
            this.biQuickRedo2010.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Actions.RedoWhite());

            this.buttonUndo.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.Undo());
            this.buttonRedo.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.Redo());

            // Only paste asks for Big here, while cut, copy and delete call the parameterless
            // overloads. Delete takes Remove from the Actions set rather than a clipboard image.
            StiControlsWpfImages.InitInteractiveImage(StiControlsWpfImages.Editor.ClipboardPaste(StiImageSize.Big), this.imageBigPaste);
            StiControlsWpfImages.InitInteractiveImage(StiControlsWpfImages.Editor.ClipboardCut(), this.imageCut);
            StiControlsWpfImages.InitInteractiveImage(StiControlsWpfImages.Editor.ClipboardCopy(), this.imageCopy);
            StiControlsWpfImages.InitInteractiveImage(StiControlsWpfImages.Actions.Remove(), this.imageDelete);

            // The font style buttons receive their image as Content, while biTextBrush below
            // receives its image as Icon. The target property differs from button to button, so a
            // new button must use the property its own type exposes.
            this.biFontBold.Content = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Editor.FontStyleBold());
            this.biFontItalic.Content = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Editor.FontStyleItalic());
            this.biFontUnderline.Content = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Editor.FontStyleUnderline());
            this.biTextBrush.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Editor.Font());
            // Font grow and shrink come from StiDesignerWpfImages, while bold, italic, underline,
            // font and clear-content come from StiControlsWpfImages. A changed icon must be looked
            // up in the set that this line uses.
            this.biFontGrow.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.FontSizeIncrease());
            this.biFontShrink.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.FontSizeDecrease());
            this.biClearContents.Content = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Editor.ClearContent());
            this.biContentAlignTop.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignTop());
            this.biContentAlignMiddle.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignMiddle());
            this.biContentAlignBottom.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignBottom());
            // imageRotateText is a named image element inside this run of Content buttons, so it
            // goes through InitInteractiveImage rather than an assignment.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.RotateText(), this.imageRotateText);

            this.biWordWrap.Content = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Editor.WrapText());

            this.biContentAlignLeft.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignLeft());
            this.biContentAlignCenter.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignCenter());
            this.biContentAlignRight.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignRight());
            this.biContentAlignWidth.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.AlignMiddle());

            // imageLineSpacing, like imageRotateText, is filled through InitInteractiveImage
            // between the Content buttons.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.LineSpacing(), this.imageLineSpacing);

            // Each border button, including all, none and shadow, gets its own Editor image as
            // Content. The border bar's overflow image above reuses BorderAll.
            this.biBorderAll.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderAll());
            this.biBorderNone.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderNone());
            this.biBorderTop.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderTop());
            this.biBorderLeft.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderLeft());
            this.biBorderBottom.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderBottom());
            this.biBorderRight.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderRight());
            this.biBorderShadow.Content = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.BorderShadow());

            // Fill and border color receive Icon images. The seven border-style items that follow
            // each map to one BorderStyle image, with None included.
            this.biFillBrush.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.Fill());
            this.biBorderColor.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.Brush());            
            this.biBorderStyleSolid.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.Solid());
            this.biBorderStyleDash.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.Dash());
            this.biBorderStyleDashDot.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.DashDot());
            this.biBorderStyleDashDotDot.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.biBorderStyleDot.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.Dot());
            this.biBorderStyleDouble.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.Double());
            this.biBorderStyleNone.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.BorderStyle.None());

            // The seven format items request Small images. The Currency image is requested again
            // at Normal for imageCurrency just below, so the same picture is fetched at two sizes.
            this.biFormatGeneral.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.General(StiImageSize.Small));
            this.biFormatNumber.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.Number(StiImageSize.Small));
            this.biFormatCurrency.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.Currency(StiImageSize.Small));
            this.biFormatDate.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.Date(StiImageSize.Small));
            this.biFormatTime.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.Time(StiImageSize.Small));
            this.biFormatPercentage.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.Percentage(StiImageSize.Small));
            this.biFormatBoolean.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Formats.Boolean(StiImageSize.Small));

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Formats.Currency(StiImageSize.Normal), this.imageCurrency);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Formats.DateAndTime(StiImageSize.Normal), this.imageDateAndTime);
            // Conditions, style designer and copy style use Big images; the style bar's overflow
            // above uses RunStyleDesigner at Normal.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Actions.Conditions(StiImageSize.Big), this.imageBigConditions);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Actions.RunStyleDesigner(StiImageSize.Big), this.imageBigStyleDesigner);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Actions.CopyStyle(StiImageSize.Big), this.imageBigCopyStyle);

            // Each page-setup group pairs a Big group element with menu items that also pass Big
            // explicitly. Margins, orientation and columns all follow this pattern, unlike the
            // align and size menus further down.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Margins(StiImageSize.Big), this.imageBigMargins);
            // The margin presets come from the Editor set, while the margins group image above
            // comes from Layout.
            this.biMarginsNormal.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.PageMarginsNormal(StiImageSize.Big));
            this.biMarginsNarrow.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.PageMarginsNarrow(StiImageSize.Big));
            this.biMarginsWide.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.PageMarginsWide(StiImageSize.Big));

            // The orientation group and both orientation items use Big images. The page-setup
            // overflow above uses OrientationPortrait at Normal.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Orientation(StiImageSize.Big), this.imageBigOrientation);
            this.biOrientationPortrait.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.OrientationPortrait(StiImageSize.Big));
            this.biOrientationLandscape.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.OrientationLandscape(StiImageSize.Big));

            // Layout.Size at Big is requested here for imageBigSize and again later for
            // imageLayoutBigSize, so each element gets its image from a separate call.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Size(StiImageSize.Big), this.imageBigSize);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Columns(StiImageSize.Big), this.imageBigColumns);
            this.biColumnsOne.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.ColumnsOne(StiImageSize.Big));
            this.biColumnsTwo.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.ColumnsTwo(StiImageSize.Big));
            this.biColumnsThree.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.ColumnsThree(StiImageSize.Big));
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Watermark(StiImageSize.Big), this.imageBigWatermark);

            // Most view-option images call parameterless overloads; quick info and align-to-grid's
            // large element are the ones that ask for Big.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.ShowGrid(), this.biViewShowGridImage);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.ShowHeaders(), this.imageShowHeaders);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.ShowOrder(),this.imageShowOrder);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.ShowRulers(), this.imageShowRulers);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.ShowQuickInfo(StiImageSize.Big), this.imageBigQuickInfo);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.SwitchAlignToGrid(), this.biViewAlignToGridImage);
            // Both grid-mode items get icons. biGridModeImage is then initialized with the same
            // dots image as the dots item.
            this.biGridModeLines.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.SwitchGridModeToLines());
            this.biGridModeDotes.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Editor.SwitchGridModeToDots());
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Editor.SwitchGridModeToDots(), this.biGridModeImage);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.AlignToGrid(StiImageSize.Big), this.imageBigAlignToGrid);

            // The align group uses ContentAlignLeft at Big, and biAlignLeft asks for the same
            // image at Normal. The other five align items call parameterless overloads from the
            // StiControlsWpfImages Layout set.
            StiControlsWpfImages.InitInteractiveImage(StiControlsWpfImages.Layout.ContentAlignLeft(StiImageSize.Big), this.imageBigAlign);
            this.biAlignLeft.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Layout.ContentAlignLeft(StiImageSize.Normal));
            this.biAlignCenter.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Layout.ContentAlignCenter());
            this.biAlignRight.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Layout.ContentAlignRight());
            this.biAlignTop.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Layout.ContentAlignTop());
            this.biAlignMiddle.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Layout.ContentAlignMiddle());
            this.biAlignBottom.Icon = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Layout.ContentAlignBottom());

            // The spacing and centering items take their images from the StiDesignerWpfImages
            // Layout set rather than from the StiControlsWpfImages one used just above.
            this.biMakeHorizontalSpacingEqual.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.MakeHorizontalSpacingEqual());
            this.biMakeVerticalSpacingEqual.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.MakeVerticalSpacingEqual());
            this.biCenterHorizontally.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.CenterHorizontally());
            this.biCenterVertically.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.CenterVertically());

            // The four z-order elements all use Big images. The arrange bar's overflow above uses
            // BringToFront at Normal.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.BringToFront(StiImageSize.Big), this.imageBigBringToFront);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.SendToBack(StiImageSize.Big), this.imageBigSendToBack);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.MoveForward(StiImageSize.Big), this.imageBigMoveForward);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.MoveBackward(StiImageSize.Big), this.imageBigMoveBackward);

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Size(StiImageSize.Big), this.imageLayoutBigSize);
            // The make-same-size, width and height items call parameterless overloads, unlike the
            // Big size element they sit under.
            this.biMakeSameSize.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.MakeSameSizeAs());
            this.biMakeSameWidth.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.MakeSameWidthAs());
            this.biMakeSameHeight.Icon = StiControlsWpfImages.ToInteractiveImage(StiDesignerWpfImages.Layout.MakeSameHeightAs());

            // Lock and link are named elements, so they go through InitInteractiveImage, with the
            // parameterless Layout images.
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Lock(), this.imageLock);
            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Layout.Link(), this.imageLink);

            // The license-update close button is the last assignment. It is the only one that
            // takes an image from the Dictionary set of StiControlsWpfImages.
            this.buttonCloseUpdateLicense.Content = StiControlsWpfImages.ToInteractiveImage(StiControlsWpfImages.Dictionary.Close());
        }
        #endregion
    }
    #endregion
}
