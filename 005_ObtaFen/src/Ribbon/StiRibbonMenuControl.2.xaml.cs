/*
 * Loads the icons for every ribbon group, button and menu item of the ribbon menu control from the
 * Stimulsoft image providers and attaches them to the named elements of the control. The work is
 * done in DoScaling, which ThemeChanged also calls, so each theme change fetches every icon from
 * the providers again and replaces the previous one. The calls follow four patterns: overflow
 * images for whole ribbon bars, images attached to existing named image elements, interactive
 * image content placed into buttons and colour-button icons, and static images set as menu item
 * icons. The named elements belong to the control's markup part, so they must already be created
 * before either method runs.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Interaction logic for StiRibbonMenuControl.xaml
    /// </summary>
    public sealed partial class StiRibbonMenuControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Replaces every ribbon icon on each call instead of only filling empty slots, so it can
        /// be run any number of times, such as after each theme change. Each statement sets one
        /// element, and none reads a value that another statement writes, so their order within the
        /// method does not matter. The elements must already be assigned: if a field such as
        /// ribbonBarClipboard is still null, the first property assignment throws a
        /// NullReferenceException and the remaining icons are left unchanged.
        /// </summary>
        public void DoScaling()
        {
            // Each ribbon bar gets one small image for its overflow button, converted with
            // ToBitmapImage because the property takes an image source rather than an image
            // element. Where a factory takes a size argument, this block asks for
            // StiImageSize.Small.
            ribbonBarClipboard.OverflowButtonImageSource = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardPaste(Stimulsoft.Base.StiImageSize.Small).ToBitmapImage();
            ribbonBarFont.OverflowButtonImageSource = Images.StiDesignerWpfImages.Editor.FontColor().ToBitmapImage();
            ribbonBarAlignment.OverflowButtonImageSource = Images.StiDesignerWpfImages.Editor.AlignMiddle().ToBitmapImage();
            ribbonBarTextFormat.OverflowButtonImageSource = Images.StiDesignerWpfImages.Formats.General(Stimulsoft.Base.StiImageSize.Small).ToBitmapImage();
            ribbonBarBorders.OverflowButtonImageSource = Images.StiDesignerWpfImages.Editor.BorderAll().ToBitmapImage();
            ribbonBarStyle.OverflowButtonImageSource = Images.StiDesignerWpfImages.Actions.RunStyleDesigner(Stimulsoft.Base.StiImageSize.Small).ToBitmapImage();
            ribbonBarPageSetup.OverflowButtonImageSource = Images.StiDesignerWpfImages.Layout.OrientationPortrait(Stimulsoft.Base.StiImageSize.Small).ToBitmapImage();
            ribbonBarViewOptions.OverflowButtonImageSource = Images.StiDesignerWpfImages.Editor.ShowGrid().ToBitmapImage();

            // InitInteractiveImage takes the source image and an image element that already exists
            // in the markup, and the call sets up that element. ToInteractiveImage, used further
            // down, instead returns a new object that replaces the whole Content of a button. The
            // paste button is the only clipboard entry here that asks for a Large image; cut, copy
            // and delete call their factories without a size argument.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardPaste(Stimulsoft.Base.StiImageSize.Large), buttonPasteImage);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardCut(), buttonCutImage);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClipboardCopy(), buttonCopyImage);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Actions.Remove(), buttonDeleteImage);

            // Undo and redo have their Content set directly, so any earlier content of these
            // buttons, including a previous icon, is discarded on each call.
            buttonUndo.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.Undo());
            buttonRedo.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.Redo());

            // The four font-style toggles use images from the controls library
            // (StiControlsWpfImages), while the grow and shrink buttons below use designer images
            // (StiDesignerWpfImages). Both kinds go through the same ToInteractiveImage wrapper.
            buttonFontBold.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleBold());
            buttonFontItalic.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleItalic());
            buttonFontUnderline.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleUnderline());
            buttonFontStrikeout.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.FontStyleStrikethrough());
            // Colour buttons take their picture through the Icon property rather than Content, so
            // the colour-picking content of the button is left as it is.
            colorButtonTextBrush.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.Font());
            buttonFontGrow.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.FontSizeIncrease());
            buttonFontShrink.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.FontSizeDecrease());

            // The alignment group mixes both patterns. Most buttons get replacement Content, but
            // rotate-text and line-spacing attach their images to the existing elements
            // imageRotateText and imageLineSpacing.
            buttonClearContents.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClearContent());
            buttonContentAlignTop.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignTop());
            buttonContentAlignMiddle.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignMiddle());
            buttonContentAlignBottom.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignBottom());
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.RotateText(), imageRotateText);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.LineSpacing(), imageLineSpacing);
            buttonContentAlignLeft.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignLeft());
            buttonContentAlignCenter.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignCenter());
            buttonContentAlignRight.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignRight());
            // buttonContentAlignWidth is given the AlignMiddle image, the same factory used for
            // buttonContentAlignMiddle above, so the two buttons show the same picture.
            buttonContentAlignWidth.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.AlignMiddle());
            buttonWordWrap.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.WrapText());

            // Border buttons follow the same Content pattern. The fill and border-colour buttons
            // below again use Icon, just as colorButtonTextBrush does.
            buttonBorderAll.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderAll());
            buttonBorderNone.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderNone());
            buttonBorderTop.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderTop());
            buttonBorderLeft.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderLeft());
            buttonBorderBottom.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderBottom());
            buttonBorderRight.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderRight());
            buttonBorderShadow.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.BorderShadow());
            colorButtonFillBrush.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.Fill());
            colorButtonBorderColor.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Editor.Brush());
            // Border-style menu items take plain images from ToImage, not interactive wrappers.
            // One image is set for each style entry, including None.
            menuItemBorderStyleSolid.Icon = Images.StiDesignerWpfImages.BorderStyle.Solid().ToImage();
            menuItemBorderStyleDash.Icon = Images.StiDesignerWpfImages.BorderStyle.Dash().ToImage();
            menuItemBorderStyleDashDot.Icon = Images.StiDesignerWpfImages.BorderStyle.DashDot().ToImage();
            menuItemBorderStyleDashDotDot.Icon = Images.StiDesignerWpfImages.BorderStyle.DashDotDot().ToImage();
            menuItemBorderStyleDot.Icon = Images.StiDesignerWpfImages.BorderStyle.Dot().ToImage();
            menuItemBorderStyleDouble.Icon = Images.StiDesignerWpfImages.BorderStyle.Double().ToImage();
            menuItemBorderStyleNone.Icon = Images.StiDesignerWpfImages.BorderStyle.None().ToImage();

            menuItemFormatGeneral.Icon = Images.StiDesignerWpfImages.Formats.General(Stimulsoft.Base.StiImageSize.Medium).ToImage();
            menuItemFormatNumber.Icon = Images.StiDesignerWpfImages.Formats.Number(Stimulsoft.Base.StiImageSize.Medium).ToImage();
            menuItemFormatCurrency.Icon = Images.StiDesignerWpfImages.Formats.Currency(Stimulsoft.Base.StiImageSize.Medium).ToImage();
            menuItemFormatDate.Icon = Images.StiDesignerWpfImages.Formats.Date(Stimulsoft.Base.StiImageSize.Medium).ToImage();
            menuItemFormatTime.Icon = Images.StiDesignerWpfImages.Formats.Time(Stimulsoft.Base.StiImageSize.Medium).ToImage();
            menuItemFormatPercentage.Icon = Images.StiDesignerWpfImages.Formats.Percentage(Stimulsoft.Base.StiImageSize.Medium).ToImage();
            menuItemFormatBoolean.Icon = Images.StiDesignerWpfImages.Formats.Boolean(Stimulsoft.Base.StiImageSize.Medium).ToImage();

            // These two images go into elements that already exist inside menu items, not into the
            // Icon property, so the menu items keep their other content.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Formats.Currency(Stimulsoft.Base.StiImageSize.Small), menuItemCurrencySymbolImage);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Formats.DateAndTime(Stimulsoft.Base.StiImageSize.Small), menuItemDateTimeFormatImage);

            // Large images for the big buttons of the style group. The Small version of
            // RunStyleDesigner is already used as the overflow image of ribbonBarStyle.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Actions.Conditions(Stimulsoft.Base.StiImageSize.Large), imageBigConditions);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Actions.Interaction(Stimulsoft.Base.StiImageSize.Large), imageBigInteraction);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Actions.RunStyleDesigner(Stimulsoft.Base.StiImageSize.Large), imageBigStyleDesigner);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Actions.CopyStyle(Stimulsoft.Base.StiImageSize.Large), imageBigCopyStyle);

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Layout.Margins(Stimulsoft.Base.StiImageSize.Large), buttonMarginsImage);
            menuItemMarginsNormal.Icon = Images.StiDesignerWpfImages.Editor.PageMarginsNormal(Stimulsoft.Base.StiImageSize.Large).ToImage();
            menuItemMarginsNarrow.Icon = Images.StiDesignerWpfImages.Editor.PageMarginsNarrow(Stimulsoft.Base.StiImageSize.Large).ToImage();
            menuItemMarginsWide.Icon = Images.StiDesignerWpfImages.Editor.PageMarginsWide(Stimulsoft.Base.StiImageSize.Large).ToImage();

            // The orientation button gets the generic Orientation image, while its two menu items
            // get the specific portrait and landscape images.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Layout.Orientation(Stimulsoft.Base.StiImageSize.Large), imageBigOrientation);
            menuItemOrientationPortrait.Icon = Images.StiDesignerWpfImages.Layout.OrientationPortrait(Stimulsoft.Base.StiImageSize.Large).ToImage();
            menuItemOrientationLandscape.Icon = Images.StiDesignerWpfImages.Layout.OrientationLandscape(Stimulsoft.Base.StiImageSize.Large).ToImage();

            // Size has only the big-button image and no menu item icons in this method.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Layout.Size(Stimulsoft.Base.StiImageSize.Large), imageBigSize);

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Layout.Columns(Stimulsoft.Base.StiImageSize.Large), imageBigColumns);
            menuItemColumnsOne.Icon = Images.StiDesignerWpfImages.Layout.ColumnsOne(Stimulsoft.Base.StiImageSize.Large).ToImage();
            menuItemColumnsTwo.Icon = Images.StiDesignerWpfImages.Layout.ColumnsTwo(Stimulsoft.Base.StiImageSize.Large).ToImage();
            menuItemColumnsThree.Icon = Images.StiDesignerWpfImages.Layout.ColumnsThree(Stimulsoft.Base.StiImageSize.Large).ToImage();

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Layout.Watermark(Stimulsoft.Base.StiImageSize.Large), imageBigWatermark);

            // View options attach images to existing elements, and only the quick-info image asks
            // for a Large size.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.ShowGrid(), biViewShowGridImage);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.ShowHeaders(), imageShowHeaders);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.ShowOrder(), imageShowOrder);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.ShowRulers(), imageShowRulers);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.ShowQuickInfo(Stimulsoft.Base.StiImageSize.Large), imageBigQuickInfo);

            // The same SwitchAlignToGrid factory is called twice, once for each element, so
            // imageViewAlignToGrid and imageGridMode each receive their own result from the
            // provider.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.SwitchAlignToGrid(), imageViewAlignToGrid);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Editor.SwitchAlignToGrid(), imageGridMode);

            // The two grid-mode entries use the lines and dots images as plain menu icons.
            biGridModeLines.Icon = Images.StiDesignerWpfImages.Editor.SwitchGridModeToLines().ToImage();
            biGridModeDotes.Icon = Images.StiDesignerWpfImages.Editor.SwitchGridModeToDots().ToImage();

            // Page context menu items get plain images. MoveLeft is the only call here with an
            // explicit size argument (Small); MoveRight and the rest rely on each factory's
            // default.
            miPageNew.Icon = Images.StiDesignerWpfImages.Actions.NewPage().ToImage();
            miPageDuplicate.Icon = Images.StiDesignerWpfImages.Actions.Duplicate().ToImage();
            miPageRename.Icon = Images.StiDesignerWpfImages.Actions.Rename().ToImage();
            miPageDelete.Icon = Images.StiDesignerWpfImages.Actions.Remove().ToImage();
            miPageMoveLeft.Icon = Images.StiDesignerWpfImages.Actions.MoveLeft(Stimulsoft.Base.StiImageSize.Small).ToImage();
            miPageMoveRight.Icon = Images.StiDesignerWpfImages.Actions.MoveRight().ToImage();
            miPageSetup.Icon = Images.StiDesignerWpfImages.Actions.SetupPage().ToImage();
        }

        /// <summary>
        /// Responds to a theme change by running DoScaling again, which fetches every icon anew
        /// from the image providers and overwrites the ones set earlier. Nothing else is refreshed
        /// here, so anything that depends on the theme and is not set in DoScaling keeps its
        /// previous value.
        /// </summary>
        internal void ThemeChanged()
        {
            DoScaling();
        }
        #endregion
    }
}
