/*
 * Edits how a PDF digital signature element looks in the report designer, and keeps the window's
 * controls and the designer's property grid in step with that element. The constructor clones the
 * element as a snapshot, locks the designer's panels down to the properties panel and fills the
 * controls from the element. Once the window has loaded, it hooks the property grid's ValueChanged
 * event and shows the element there. Each control handler writes straight into the element and
 * asks the designer to redraw. The lockChanged flag stops these handlers from running while code
 * sets the controls. On close, the panels are unlocked and, unless Save was pressed, the
 * snapshot's appearance fields are copied back.
 */
namespace ObtaFen.Components;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Microsoft.Win32;
using System.ComponentModel;
using Stimulsoft.Base;
using ObtaFen.Designer;
using ObtaFen.PropertyGrid;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Windows.Resources;
using Stimulsoft.Report.Helpers;

public sealed partial class StiPdfDigitalSignatureElementEditorWindow : StiWpfInplaceToolWindow
{
    #region Fields

    /// <summary>
    /// Designer whose panels stay locked while the window is open; it is redrawn after each edit.
    /// </summary>
    private readonly StiDesignerControl designerControl;

    /// <summary>
    /// Element edited in place; every handler writes into it directly, so changes show live before
    /// Save.
    /// </summary>
    private readonly StiPdfDigitalSignatureElement signature;

    /// <summary>
    /// Clone taken in the constructor; if the window closes without Save, six of its properties are
    /// copied back onto signature.
    /// </summary>
    private StiPdfDigitalSignatureElement defaultSignature;

    /// <summary>
    /// Set only by the Save button; This_Closed reads it to choose between keeping the edits and
    /// restoring from defaultSignature.
    /// </summary>
    private bool isDialogResult;

    /// <summary>
    /// While true, the combo box and checkbox handlers return at once, so filling controls from the
    /// element does not write back into it or cause redraws.
    /// </summary>
    private bool lockChanged;

    /// <summary>
    /// Token returned by designerControl.Lock and handed back to Unlock when the window closes.
    /// </summary>
    private StiPanelsState windowState;

    #endregion

    public StiPdfDigitalSignatureElementEditorWindow(StiDesignerControl designerControl, StiPdfDigitalSignatureElement signature)
    {
        this.InitializeComponent();

        // At design time only the XAML is loaded; the setup below, which needs a designer and an
        // element, is skipped.
        if (DesignerProperties.GetIsInDesignMode(this))
            return;

        this.Icon = StiDesignerIconHelper.Get();

        this.designerControl = designerControl;

        this.signature = signature;

        // The snapshot must be taken before the controls are filled, because Build ends by calling
        // ComboBoxType_SelectionChanged, which already writes Appearance into the element.
        this.defaultSignature = (StiPdfDigitalSignatureElement)signature.Clone();

        // The returned state must be passed to Unlock in This_Closed, or the designer panels stay
        // locked.
        this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);

        // This_Closed sets this back to true.
        this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

        this.inkCanvasDrawDrawingArea.DefaultDrawingAttributes.Color = Colors.Black;

        // Localize must run before Build, because Build picks a combo index and the combo items
        // are only added by Localize.
        this.DoScaling();
        this.Localize();
        this.Build();

        // This subscription is removed in This_Closed.
        StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;

        this.StiUXTheme_ThemeChanged(null, null);

        // Hooking the property grid waits for Loaded; This_Loaded unsubscribes itself, so it runs
        // once.
        this.Loaded += this.This_Loaded;
    }

    /// <summary>
    /// Sets each caption from the localization tables and fills the appearance combo with four
    /// entries. Their order (Text, Draw, Image, None) must match the index mapping used in Build,
    /// PropertyGrid_GlobalChangeValue and ComboBoxType_SelectionChanged.
    /// </summary>
    public override void Localize()
    {
        Title = StiLocalization.Get("Components", nameof(StiPdfDigitalSignatureElement));

        this.labelTitle.Text = StiLocalization.Get("Signature", "PdfDigitalSignatureTitle");

        this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");
        // Strips every '&' from the localized caption, so '&Cancel' becomes 'Cancel'.
        this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

        this.labelType.Text = StiLocalization.Get("PropertyMain", "Type");

        this.groupObjects.Header = StiLocalization.Get("QueryBuilder", "Objects");

        this.groupLabels.Header = StiLocalization.Get("Chart", "Labels");

        this.rectImage.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere");

        // The current index is saved and restored around adding items; on the first call it is -1,
        // so nothing is selected until Build runs.
        var selectedItem = this.comboBoxType.SelectedIndex;

        this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", "StiPdfDigitalSignatureAppearanceTypeText"));
        this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", "StiPdfDigitalSignatureAppearanceTypeDraw"));
        this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", "StiPdfDigitalSignatureAppearanceTypeImage"));
        this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", "StiPdfDigitalSignatureAppearanceTypeNone"));
        this.comboBoxType.SelectedIndex = selectedItem;

        this.checkBoxDate.Content = StiLocalization.Get("FormFormatEditor", "Date");
        this.checkBoxName.Content = StiLocalization.Get("PropertyMain", "Name");
        this.checkBoxLabels.Content = StiLocalization.Get("PropertyMain", "Labels");
        this.checkBoxLocation.Content = StiLocalization.Get("PropertyMain", "Location");
        this.checkBoxRightToLeft.Content = StiLocalization.Get("PropertyMain", "RightToLeft");
        this.checkBoxDistinguishedName.Content = StiLocalization.Get("PropertyMain", "DistinguishedName");
        this.checkBoxReason.Content = StiLocalization.Get("PropertyMain", "Reason");
        this.checkBoxLogo.Content = StiLocalization.Get("PropertyMain", "Logo");


        this.buttonImageOpen.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("Buttons", "Open")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        this.buttonImageRemove.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("Buttons", "Remove")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        this.buttonPaintClear.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("Gui", "monthcalendar_clearbutton")), System.Windows.Controls.Primitives.PlacementMode.Bottom);

    }

    /// <summary>
    /// Gives the clear, open and remove buttons their icon images.
    /// </summary>
    private void DoScaling()
    {
        this.buttonPaintClear.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Remove().ToImage();

        this.buttonImageOpen.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.OpenFile().ToImage();
        this.buttonImageRemove.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Remove().ToImage();
    }

    /// <summary>
    /// Copies the element's current state into the controls while lockChanged is set, so the
    /// handlers do not echo the values back. Each option checkbox shows one flag of Options.
    /// </summary>
    private void Build()
    {
        var options = this.signature.Options;

        this.lockChanged = true;

        this.checkBoxName.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Name);
        this.checkBoxDate.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Date);
        this.checkBoxReason.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Reason);
        this.checkBoxDistinguishedName.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.DistinguishedName);
        this.checkBoxLocation.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Location);
        this.checkBoxLabels.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Labels);
        this.checkBoxLogo.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Logo);
        this.checkBoxRightToLeft.IsChecked = this.signature.RightToLeft;

        // A saved drawing is decoded from its bytes into the drawing preview; if the bytes fail to
        // decode, the exception is swallowed and the preview stays empty.
        if (this.signature.SignatureDrawBytes != null)
        {
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = new System.IO.MemoryStream(this.signature.SignatureDrawBytes);
                bitmap.EndInit();
                this.inkCanvasDrawDrawingAreaImage.Source = bitmap;
                this.rectImage.ShowText = Visibility.Collapsed;
            }
            catch
            {
            }
        }
        else
            this.rectImage.ShowText = Visibility.Visible;


        // This block runs after the drawing block, so whether the loaded image bytes exist decides
        // the final visibility of the drop hint text.
        if (this.signature.SignatureImageBytes != null)
        {
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = new System.IO.MemoryStream(this.signature.SignatureImageBytes);
                bitmap.EndInit();
                this.image.Source = bitmap;
                this.rectImage.ShowText = Visibility.Collapsed;
            }
            catch
            {
            }
        }
        else
            this.rectImage.ShowText = Visibility.Visible;

        // Maps Appearance to a combo index; a value outside these four cases leaves the selection
        // unchanged.
        switch (this.signature.Appearance)
        {
            case StiPdfDigitalSignatureAppearanceType.Text:
                this.comboBoxType.SelectedIndex = 0;
                break;
            case StiPdfDigitalSignatureAppearanceType.Draw:
                this.comboBoxType.SelectedIndex = 1;
                break;
            case StiPdfDigitalSignatureAppearanceType.Image:
                this.comboBoxType.SelectedIndex = 2;
                break;
            case StiPdfDigitalSignatureAppearanceType.None:
                this.comboBoxType.SelectedIndex = 3;
                break;
        }

        // Cleared before the call below, because that handler returns at once while the flag is
        // set.
        this.lockChanged = false;

        // Called directly because the SelectedIndex change above was suppressed. It sets panel
        // visibility and window height for the chosen type, writes the same Appearance back and
        // refreshes the grid.
        this.ComboBoxType_SelectionChanged(null, null);
    
    }

    #region Methods.Events

    private void This_Loaded(object sender, RoutedEventArgs e)
    {
        // Unsubscribing means a later Loaded event cannot attach the ValueChanged handler a second
        // time.
        this.Loaded -= this.This_Loaded;

        this.designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged
            += this.PropertyGrid_GlobalChangeValue;

        // Edits made in the grid come back to this window through PropertyGrid_GlobalChangeValue.
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Escape closes without setting isDialogResult, so This_Closed reverts the changes just as
    /// Cancel does.
    /// </summary>
    private void This_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            e.Handled = true;
            this.Close();
            return;
        }
    }

    private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Mirrors Appearance, Options and RightToLeft from the element back into the controls after a
    /// grid edit. lockChanged is held so the SelectionChanged and CheckedChanged events this raises
    /// do not write the same values back or reselect the grid object.
    /// </summary>
    private void PropertyGrid_GlobalChangeValue(object sender, PropertyGridValueArgs e)
    {
        this.lockChanged = true;

        switch (this.signature.Appearance)
        {
            case StiPdfDigitalSignatureAppearanceType.Text:
                this.comboBoxType.SelectedIndex = 0;
                break;
            case StiPdfDigitalSignatureAppearanceType.Draw:
                this.comboBoxType.SelectedIndex = 1;
                break;
            case StiPdfDigitalSignatureAppearanceType.Image:
                this.comboBoxType.SelectedIndex = 2;
                break;
            case StiPdfDigitalSignatureAppearanceType.None:
                this.comboBoxType.SelectedIndex = 3;
                break;
        }

        StiPdfDigitalSignatureAppearanceOptions options = this.signature.Options;

        this.checkBoxName.IsChecked =  options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Name);
        this.checkBoxDate.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Date);
        this.checkBoxReason.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Reason);
        this.checkBoxDistinguishedName.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.DistinguishedName);
        this.checkBoxLocation.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Location);
        this.checkBoxLabels.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Labels);
        this.checkBoxLogo.IsChecked = options.HasFlag(StiPdfDigitalSignatureAppearanceOptions.Logo);
        this.checkBoxRightToLeft.IsChecked = this.signature.RightToLeft;

        this.lockChanged = false;
    }

    /// <summary>
    /// Teardown order: unhook events, give the main-grid role back, unlock the panels, then either
    /// restore the snapshot or keep the edits.
    /// </summary>
    private void This_Closed(object sender, EventArgs e)
    {
        StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;

        this.designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged
           -= this.PropertyGrid_GlobalChangeValue;

        this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;

        this.designerControl.Unlock(this.windowState);

        // Cancel, Escape and the window's own close button all leave isDialogResult false. Only
        // the six properties below are copied from the clone; any other property changed through
        // the grid is not reverted here.
        if (!this.isDialogResult)
        {
            this.signature.RightToLeft = defaultSignature.RightToLeft;
            this.signature.Appearance = defaultSignature.Appearance;
            this.signature.Options = defaultSignature.Options;
            this.signature.BreakWord = defaultSignature.BreakWord;
            this.signature.SignatureImageBytes = defaultSignature.SignatureImageBytes;
            this.signature.SignatureDrawBytes = defaultSignature.SignatureDrawBytes;
            return;
        }

        // After Save the element is shown again in the grid, which is the main grid once more.
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    #endregion

    #region Handlers

    /// <summary>
    /// Writes the chosen appearance into the element and shows only the panels that type uses. Draw
    /// shows the drawing panel and the Objects group; Image shows the image panel and the Objects
    /// group; Text and None hide all three. Example: index 2 sets Appearance to Image with
    /// visibleImage and visibleObjects true. Index -1 matches no case, so Appearance is left as is
    /// and all three are hidden.
    /// </summary>
    private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (this.lockChanged)
            return;

        var visibleRoot = false;
        var visibleImage = false;
        var visibleObjects = false;

        switch (this.comboBoxType.SelectedIndex)
        {
            case 0:
                this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.Text;
                break;
            case 1:
                this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.Draw;
                visibleObjects = true;
                visibleRoot = true;
                break;
            case 2:
                this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.Image;
                visibleObjects = true;
                visibleImage = true;
                break;
            case 3:
                this.signature.Appearance = StiPdfDigitalSignatureAppearanceType.None;
                break;
        }

        this.panelRootDraw.Visibility = visibleRoot.ToVisibility();
        this.panelRootImage.Visibility = visibleImage.ToVisibility();
        this.groupObjects.Visibility = visibleObjects.ToVisibility();

        // Called only after the visibility changes above.
        this.CalculateWindowHeight();

        this.designerControl.SimpleRedraw();
        // Reassigning SelectedObject makes the grid show the new Appearance.
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = signature;
    }

    /// <summary>
    /// isDialogResult is set before Close so that This_Closed keeps the edits instead of restoring
    /// the snapshot. If a report is open, it is also marked as modified.
    /// </summary>
    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        this.isDialogResult = true;

        if (this.designerControl.Report != null)
            this.designerControl.Report.IsModified = true;

        this.Close();
        this.designerControl.SimpleRedraw();
    }

    /// <summary>
    /// Leaves isDialogResult false, so This_Closed restores the snapshot.
    /// </summary>
    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        this.Close();
    }

    /// <summary>
    /// Renders the ink canvas into a 740 by 212 pixel bitmap and encodes it as PNG. For any nonzero
    /// canvas size, screenDpiX and screenDpiY evaluate to 96, so the bitmap is rendered at 192 DPI.
    /// Each canvas unit then becomes two pixels, and the bitmap covers the top-left 370 by 106
    /// units of the canvas.
    /// </summary>
    private byte[] GetImageButesFromSignature()
    {
        var width = this.inkCanvasDrawDrawingArea.ActualWidth;
        var height = this.inkCanvasDrawDrawingArea.ActualHeight;

        var screenDpiX = width * 96 / width;
        var screenDpiY = height * 96 / height;

        var bmp = new RenderTargetBitmap(740, 212, screenDpiX * 2.0, screenDpiY * 2.0, PixelFormats.Pbgra32);
        bmp.Render(this.inkCanvasDrawDrawingArea);

        var img = new PngBitmapEncoder();

        // The stream is disposed when the method ends; ToArray copies its bytes first, so the
        // returned array stays usable.
        using var fs = new MemoryStream();

        img.Frames.Add(BitmapFrame.Create(bmp));
        img.Save(fs);

        var arr = fs.ToArray();

        return arr;
    }

    /// <summary>
    /// Runs after each finished stroke. It captures the canvas as PNG bytes on the element, shows
    /// that capture in the preview image and then clears the live strokes. The drawing is therefore
    /// kept only as those bytes and that image.
    /// </summary>
    private void SignatureDrawingArea_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
    {
        this.signature.SignatureDrawBytes = this.GetImageButesFromSignature();

        this.inkCanvasDrawDrawingAreaImage.Source = null;

        if (this.signature.SignatureDrawBytes != null)
        {
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = new System.IO.MemoryStream(this.signature.SignatureDrawBytes);
                bitmap.EndInit();
                this.inkCanvasDrawDrawingAreaImage.Source = bitmap;
            }
            catch
            {
                // On a decode failure both the preview and the bytes are cleared, so the element
                // does not keep bytes that failed to decode.
                this.inkCanvasDrawDrawingAreaImage.Source = null;
                this.signature.SignatureDrawBytes = null;
            }
        }
        // Strokes are cleared after the capture above, since GetImageButesFromSignature renders
        // them.
        this.inkCanvasDrawDrawingArea.Strokes.Clear();

        this.designerControl.SimpleRedraw();
    }

    /// <summary>
    /// Live strokes are already cleared after every stroke, so dropping the bytes and the preview
    /// is enough to empty the drawing.
    /// </summary>
    private void ButtonPaintClear_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        this.signature.SignatureDrawBytes = null;
        this.inkCanvasDrawDrawingAreaImage.Source = null;

        this.designerControl.SimpleRedraw();
    }

    private void ButtonImageOpen_Click(object sender, RoutedEventArgs e)
    {
        var openFileDialog = new OpenFileDialog { Filter = "Images (*.png;*.bmp;*.jpeg;*.jpg;*.gif)|*.png;*.bmp;*.jpeg;*.jpg;*.gif" };

        // A cancelled dialog returns with no change and no redraw.
        if (openFileDialog.ShowDialog() != true)
            return;

        // Errors while reading or decoding the file are swallowed; the redraw below runs either
        // way.
        try
        {
            this.signature.SignatureImageBytes = File.ReadAllBytes(openFileDialog.FileName);

            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = new System.IO.MemoryStream(this.signature.SignatureImageBytes);
            bitmap.EndInit();
            this.image.Source = bitmap;
            this.rectImage.ShowText = Visibility.Collapsed;
        }
        catch
        {
        }

        this.designerControl.SimpleRedraw();
    }

    /// <summary>
    /// Allows a drop when at least one dropped path has an extension that
    /// StiResourceTypeHelper.IsImageType accepts; otherwise the cursor shows no-drop.
    /// </summary>
    private void RectImage_DragOver(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(DataFormats.FileDrop, false))
            return;

        var items = (string[])e.Data.GetData(DataFormats.FileDrop);

        if (items != null)
        {
            foreach (string item in items.Where(f => f != null))
            {
                // The extension is lowercased before the check, so 'Photo.JPG' gives '.jpg'.
                var ext = Path.GetExtension(item).ToLowerInvariant();

                if (!StiResourceTypeHelper.IsImageType(ext))
                    continue;

                e.Effects = DragDropEffects.All;
                return;
            }
        }

        // Reached when there is no file list or no path passes the image check.
        e.Effects = DragDropEffects.None;
    }

    /// <summary>
    /// Only the first path with an image extension is used; the loop breaks after it whether or not
    /// loading worked.
    /// </summary>
    private void RectImage_Drop(object sender, DragEventArgs e)
    {
        var items = (string[])e.Data.GetData(DataFormats.FileDrop);

        if (items == null)
            return;

        foreach (string item in items.Where(f => f != null))
        {
            var ext = Path.GetExtension(item).ToLowerInvariant();

            if (!StiResourceTypeHelper.IsImageType(ext))
                continue;

            // Loading is skipped when the event did not come from rectImage or when
            // StiMaximumResourceSizeMessageBox.Check returns false.
            if (sender != this.rectImage || !StiMaximumResourceSizeMessageBox.Check(this, item))
                break;

            try
            {
                // Decode errors, like read errors, are caught below and leave the drop hint as it
                // was.
                this.signature.SignatureImageBytes = StiImageHelper.TryBytesFromFile(item);

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = new System.IO.MemoryStream(this.signature.SignatureImageBytes);
                bitmap.EndInit();
                this.image.Source = bitmap;
                this.rectImage.ShowText = Visibility.Collapsed;
            }
            catch
            {
            }

            break;
        }
    }

    private void RectImage_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Double-click reuses the Open handler, which uses neither argument.
        this.ButtonImageOpen_Click(sender, e);
    }

    /// <summary>
    /// Clears the stored image bytes and shows the drop hint again.
    /// </summary>
    private void ButtonImageRemove_Click(object sender, RoutedEventArgs e)
    {
        this.signature.SignatureImageBytes = null;
        this.rectImage.ShowText = Visibility.Visible;
        this.image.Source = null;

        this.designerControl.SimpleRedraw();
    }

    /// <summary>
    /// Sets or clears only the Name flag and keeps the other flags. Example: with Options =
    /// Name|Date, unchecking gives Options &amp; ~Name = Date. IsChecked == true treats a null
    /// (indeterminate) state as unchecked.
    /// </summary>
    private void CheckBoxName_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxName.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.Name;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.Name;

        this.designerControl.SimpleRedraw();
        // Reassigning SelectedObject makes the grid show the new Options value.
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Works like CheckBoxName_CheckedChanged, but for the Date flag.
    /// </summary>
    private void CheckBoxDate_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxDate.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.Date;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.Date;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Works like CheckBoxName_CheckedChanged, but for the Reason flag.
    /// </summary>
    private void CheckBoxReason_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxReason.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.Reason;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.Reason;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Works like CheckBoxName_CheckedChanged, but for the DistinguishedName flag.
    /// </summary>
    private void CheckBoxDistinguishedName_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxDistinguishedName.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.DistinguishedName;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.DistinguishedName;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Works like CheckBoxName_CheckedChanged, but for the Location flag.
    /// </summary>
    private void CheckBoxLocation_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxLocation.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.Location;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.Location;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Works like CheckBoxName_CheckedChanged, but for the Labels flag.
    /// </summary>
    private void CheckBoxLabels_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxLabels.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.Labels;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.Labels;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// Works like CheckBoxName_CheckedChanged, but for the Logo flag.
    /// </summary>
    private void CheckBoxLogo_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        if (this.checkBoxLogo.IsChecked == true)
            this.signature.Options |= StiPdfDigitalSignatureAppearanceOptions.Logo;
        else
            this.signature.Options &= ~StiPdfDigitalSignatureAppearanceOptions.Logo;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }

    /// <summary>
    /// RightToLeft is a separate bool property rather than an Options flag; a null IsChecked maps
    /// to false.
    /// </summary>
    private void CheckBoxRightToLeft_CheckedChanged(object sender, System.EventArgs e)
    {
        if (this.lockChanged)
            return;

        this.signature.RightToLeft = this.checkBoxRightToLeft.IsChecked == true;

        this.designerControl.SimpleRedraw();
        this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.signature;
    }
    #endregion
}
