/*
 * Edits a report's styles in a modal window that works on a cloned copy of the report's styles.
 * The constructor clones the styles, locks the designer panels and takes over the designer's
 * property grid. On load, the list box is filled with rendered preview images whose Tag holds the
 * matching style object. Every edit (add, duplicate, move, remove, paste, open, create, get from
 * selection) changes the working collection and the list items at the same index, so position i
 * means the same style in both. UpdateState syncs the buttons and the property grid with the
 * selection unless LockUpdateState is set. OK writes the working styles back to the report, and
 * closing undoes the panel lock and grid hooks.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Threading.Tasks;
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using ObtaFen.Visuals;
using ObtaFen.Components;
using ObtaFen.PropertyGrid;

using Newtonsoft.Json;
using Stimulsoft.Report.Wpf.ControlsV2;


namespace ObtaFen.Components
{
    public sealed partial class StiCloudStyleDesignerWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Panel lock state returned by designerControl.Lock in the constructor and passed back to
        /// Unlock when the window closes.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// While true, selection changes in the list box skip UpdateState. Batch edits set it so
        /// that intermediate selections are not pushed into the property grid, then clear it and
        /// call UpdateState once themselves.
        /// </summary>
        private bool LockUpdateState = false;
        private StiDesignerControl designerControl = null;
        private StiReport report = null;
        /// <summary>
        /// Working copy of the styles. Entry i is the same object as the Tag of list item i, and
        /// edits made in the property grid land here, not in the report, until OK.
        /// </summary>
        private StiStylesCollection styles = null;
        /// <summary>
        /// Set by edit actions and reset by Cancel. CheckUndoRedo uses it so that only one undo
        /// point is recorded per editing session.
        /// </summary>
        internal bool Changed = false;

        private bool showGetStylesButton = false;
        private bool resDialogResult = false;

        #endregion

        #region Properties
        /// <summary>
        /// Keeps the backing field and the visibility of the get-styles button in step. Collapsed
        /// removes the button from layout instead of just hiding it.
        /// </summary>
        public bool ShowGetStylesButton
        {
            get
            {
                return this.showGetStylesButton;
            }
            set
            {
                this.showGetStylesButton = value;
                this.buttonStyleGet.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Setting this property also closes the window, which is how OK finishes the dialog after
        /// committing.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                Close();
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Localized captions for buttons and menu items have '&amp;' removed. Some texts pass
        /// through StiHint.CreateHint before being shown.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "title");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonStyleDown.ToolTip = StiLocalization.Get("Buttons", "Down");
            this.buttonStyleUp.ToolTip = StiLocalization.Get("Buttons", "Up");

            this.textBlockApplyStyles.Text = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "ApplyStyles"));
            this.tbStylesApply.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "ApplyStyleCollectionToReportComponents"));
            this.buttonStylesCreate.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection"));
            this.labelStyleAdd.Text = StiLocalization.Get("Buttons", "Add");
            this.menuStyleAdd.ToolTip = StiLocalization.Get("FormStyleDesigner", "Add").Replace("&", string.Empty);

            this.buttonStyleRemove.ToolTip = StiLocalization.Get("FormStyleDesigner", "Remove").Replace("&", string.Empty);
            this.buttonStyleSave.ToolTip = StiLocalization.Get("FormStyleDesigner", "Save").Replace("&", string.Empty);
            this.buttonStyleOpen.ToolTip = StiLocalization.Get("FormStyleDesigner", "Open").Replace("&", string.Empty);
            this.buttonStyleCopy.ToolTip = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            this.buttonStyleCut.ToolTip = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            this.buttonStylePaste.ToolTip = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            this.buttonStyleDuplicate.ToolTip = StiLocalization.Get("FormStyleDesigner", "Duplicate").Replace("&", string.Empty);
            this.buttonStyleGet.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "GetStyle"));

            this.biComponentStyle.Header = StiLocalization.Get("Components", "StiComponent");
            this.biCrossTabStyle.Header = StiLocalization.Get("Components", "StiCrossTab");
            this.biChartStyle.Header = StiLocalization.Get("Components", "StiChart");
            this.biGaugeStyle.Header = StiLocalization.Get("Components", "StiGauge");
            this.biMapStyle.Header = StiLocalization.Get("Components", "StiMap");
            this.biDialogStyle.Header = StiLocalization.Get("Dialogs", "StiReportControl");
        }

        /// <summary>
        /// Draws the style preview into a GDI+ bitmap 44 pixels high and 10 pixels narrower than
        /// the list box's current width. For example, an ActualWidth of 250 gives a 240x44 image.
        /// The bitmap is converted to a WPF Image tagged with the style, so a list item can be
        /// mapped back to its style.
        /// </summary>
        private Image GetStyleItem(StiBaseStyle baseStyle)
        {
            int width = (int)(this.listBoxStyles.ActualWidth - 10);
            int height = 44;

            System.Drawing.Bitmap image = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
            StiBaseStyle.DrawStyle(g, new System.Drawing.Rectangle(0, 0, width, height), baseStyle, System.Windows.Forms.DrawItemState.None, true, true);
            Image control = this.ConvertImageToWpfImage(image);
            // Stretch.None shows the image at its rendered pixel size instead of scaling it to the
            // item's bounds.
            control.Stretch = System.Windows.Media.Stretch.None;
            control.Tag = baseStyle;
            // The GDI+ graphics and bitmap are released only after the WPF image has been created
            // from them.
            g.Dispose();
            image.Dispose();
            image = null;

            return control;
        }

        private Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            // A null bitmap gives a null control, so callers receive null instead of an empty
            // Image.
            if (bmp == null) return null;

            var imageControl = new Image();
            imageControl.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);

            return imageControl;
        }

        /// <summary>
        /// Records an undo point in the designer only on the first call after Changed was false.
        /// Later calls do nothing until Changed is reset.
        /// </summary>
        private void CheckUndoRedo()
        {
            if (!Changed)
            {
                this.Changed = true;
                if (this.designerControl != null) this.designerControl.UndoRedoSave(StiLocalization.Get("FormStyleDesigner", "title"));
            }
        }

        /// <summary>
        /// Gives the style the first free name made of the localized "Style" word plus a counter,
        /// then appends it and selects it. For example, with Style1 and Style2 present, the loop
        /// tries 1, then 2, then 3, and stops with the name Style3.
        /// </summary>
        private void AddStyle(StiBaseStyle style)
        {
            bool needRename = true;
            int counter = 1;
            while (needRename)
            {
                needRename = false;
                string name = StiLocalization.Get("FormStyleDesigner", "Style") + counter;
                foreach (StiBaseStyle cstyle in this.styles)
                {
                    if (cstyle.Name == name) 
                    {
                        needRename = true;
                        break;
                    }
                }
                // The name is assigned on every pass, so the pass that ends the loop leaves the
                // unused name on the style.
                counter++;
                style.Name = name;
            }
            // The style and its list item are appended together so their indices stay parallel.
            this.styles.Add(style);
            Image control = this.GetStyleItem(style);
            // Every list item gets this same margin, whichever path creates it.
            control.Margin = new Thickness(-2, 2, -2, 2);
            this.listBoxStyles.Items.Add(control);
            // Selecting the new item raises SelectionChanged, which shows the new style in the
            // property grid unless updates are locked.
            this.listBoxStyles.SelectedIndex = this.listBoxStyles.Items.Count - 1;
            this.listBoxStyles.ScrollIntoView(control);
        }

        /// <summary>
        /// Syncs the buttons and the property grid with the list. An empty list disables every edit
        /// button, including Paste. Otherwise, Up and Down depend on position: with three styles,
        /// index 0 disables Up and enables Down, and index 2 does the reverse.
        /// </summary>
        private void UpdateState()
        {
            if (this.listBoxStyles.Items.Count == 0)
            {
                this.buttonStyleRemove.IsEnabled = false;

                this.buttonStyleUp.IsEnabled = false;
                this.buttonStyleDown.IsEnabled = false;

                this.buttonStyleCut.IsEnabled = false;
                this.buttonStyleCopy.IsEnabled = false;
                this.buttonStylePaste.IsEnabled = false;
                this.buttonStyleDuplicate.IsEnabled = false;

                return;
            }
            Image control = this.listBoxStyles.SelectedItem as Image;
            // With items present but none selected, the method returns and leaves the button
            // states as they were.
            if (control == null) return;
            // The selected style object itself goes to the designer's property grid, so grid edits
            // change the working copy directly.
            this.designerControl.PropertiesPanelService.propertyGrid.SelectedObject = control.Tag;
            int index = this.listBoxStyles.SelectedIndex;
            if (index <= 0)
            {
                this.buttonStyleUp.IsEnabled = false;
            }
            else
            {
                this.buttonStyleUp.IsEnabled = true;
            }
            // The last position is taken from styles.Count, which relies on the list and the
            // collection having the same length.
            if (index == this.styles.Count - 1)
            {
                this.buttonStyleDown.IsEnabled = false;
            }
            else
            {
                this.buttonStyleDown.IsEnabled = true;
            }
            // Once an index exists, all remaining edit buttons are enabled together.
            this.buttonStylePaste.IsEnabled = this.buttonStyleDuplicate.IsEnabled = this.buttonStyleCopy.IsEnabled = this.buttonStyleCut.IsEnabled = this.buttonStyleRemove.IsEnabled = this.buttonStyleCopy.IsEnabled = index != -1;
        }

        /// <summary>
        /// Rebuilds the whole list from the working styles. Updates are locked during the rebuild
        /// so that adding items raises no state updates. It pauses 60 ms after showing progress so
        /// the indicator can appear, then 100 ms after every fifth item to keep the UI responsive.
        /// For example, 12 styles pause after items 5 and 10.
        /// </summary>
        private async Task BuildAsync()
        {
            this.LockUpdateState = true;
            this.listBoxStyles.Items.Clear();
            if (this.styles.Count > 0)
            {
                this.progress.IsActive = true;
                await Task.Delay(60);
                int counter = 0;
                foreach (StiBaseStyle style in this.styles)
                {
                    Image control = this.GetStyleItem(style);
                    control.Margin = new Thickness(-2, 2, -2, 2);
                    this.listBoxStyles.Items.Add(control);

                    if (++counter == 5)
                    {
                        counter = 0;
                        await Task.Delay(100);
                    }
                }
                // Selecting the first style gives the property grid something to show when
                // UpdateState runs after the lock is cleared.
                if (this.styles.Count > 0) this.listBoxStyles.SelectedIndex = 0;
                this.progress.IsActive = false;
            }
            this.LockUpdateState = false;
            this.UpdateState();
        }

        /// <summary>
        /// Removes the selected style from both the collection and the list, then moves the
        /// selection to a neighbour. For example, removing index 2 of three leaves index 1
        /// selected. Removing the only style leaves the index at -1.
        /// </summary>
        private void RemoveStyle()
        {
            this.LockUpdateState = true;
            #region Delete style
            int index = this.listBoxStyles.SelectedIndex;
            this.styles.RemoveAt(index);
            this.listBoxStyles.Items.RemoveAt(index);
            // After the last item is removed, the index points past the end, so it steps back one.
            if (index >= this.styles.Count) index--;
            this.listBoxStyles.SelectedIndex = index;
            #endregion
            this.LockUpdateState = false;
            this.UpdateState();
        }

        /// <summary>
        /// Collects the distinct, trimmed CollectionName values in first-seen order and turns each
        /// into a menu item. The hashtable removes duplicates and the list keeps the order, so "
        /// Blue", "Blue", "Red" give the items Blue and Red. With no names, a single hint item
        /// without a click handler is shown.
        /// </summary>
        private void BuildStyleCollections()
        {
            System.Collections.Hashtable hashNames = new System.Collections.Hashtable();
            List<string> list = new List<string>();
            foreach (StiBaseStyle style in this.styles)
            {
                if (!string.IsNullOrEmpty(style.CollectionName))
                {
                    string collectionStyleName = style.CollectionName.Trim();
                    // Checked again after Trim because a name made only of spaces becomes empty.
                    if (!string.IsNullOrEmpty(collectionStyleName) && hashNames[collectionStyleName] == null)
                    {
                        hashNames[collectionStyleName] = collectionStyleName;
                        list.Add(collectionStyleName);
                    }
                }
            }

            this.tbStylesApply.Items.Clear();
            if (list.Count == 0)
            {
                MenuItem item = new MenuItem { Header = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "StyleCollectionsNotFound")) };
                this.tbStylesApply.Items.Add(item);
            }
            foreach (string collectionName in list)
            {
                MenuItem item = new MenuItem { Header = collectionName };
                // Each item's header is the collection name that themeItemClick reads back.
                item.Click += new RoutedEventHandler(themeItemClick);
                this.tbStylesApply.Items.Add(item);
            }
        }

        /// <summary>
        /// In design mode, it stops after InitializeComponent. Otherwise, it clones every report
        /// style so edits do not touch the report before OK. It enables the get-styles button only
        /// if a non-page component is selected. The designer's panels are locked and its property
        /// grid is marked as not main; OnWndClosed undoes both.
        /// </summary>
        public StiCloudStyleDesignerWindow(StiDesignerControl designerControl)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/report_internals_appearance_style_designer.htm";
            this.Name = StiWindowHelper.GetName(this);
            this.designerControl = designerControl;
            this.report = designerControl.Report;
            this.styles = new StiStylesCollection();
            foreach (StiBaseStyle style in this.report.Styles)
            {
                this.styles.Add((StiBaseStyle)((StiBaseStyle)style).Clone());
            }

            this.buttonStyleGet.IsEnabled = false;
            foreach (StiComponent component in this.report.GetComponents())
            {
                // Pages are excluded, so a selected page alone leaves the get-styles button
                // disabled.
                if (!(component is StiPage) && component.IsSelected)
                {
                    this.buttonStyleGet.IsEnabled = true;
                    break;
                }
            }

            windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.propertyGrid.IsMainPropertyGrid = false;

            this.Localize();
        }

        /// <summary>
        /// Unsubscribes itself so it runs only once. It clears the property grid, listens for grid
        /// value changes so previews can be redrawn, then builds the list.
        /// </summary>
        private async void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.OnWindowLoaded;
            this.designerControl.PropertiesPanelService.propertyGrid.SelectedObject = null;
            this.designerControl.PropertiesPanelService.propertyGrid.ChangeValue += this.propertiesPropertyChanged;
            await this.BuildAsync();
        }

        /// <summary>
        /// Reverses the setup done by the constructor and OnWindowLoaded: removes the grid handler,
        /// restores the main-grid flag and releases the panel lock.
        /// </summary>
        private void OnWndClosed(object sender, EventArgs e)
        {
            this.designerControl.PropertiesPanelService.propertyGrid.ChangeValue -= this.propertiesPropertyChanged;
            this.designerControl.PropertiesPanelService.propertyGrid.IsMainPropertyGrid = true;
            this.designerControl.Unlock(windowState);
        }

        /// <summary>
        /// Maps keys to the button handlers, passing null for sender and args. Escape closes,
        /// Delete removes, F2 to F5 add a component, chart, crosstab or dialog style, Shift+Insert
        /// or Ctrl+V pastes, Ctrl+C or Ctrl+Insert copies, and Ctrl+X cuts.
        /// </summary>
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            #region Key Escape
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
                return;
            }
            #endregion

            #region Key Delete
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                this.buttonStyleRemoveClick(null, null);
                return;
            }
            #endregion

            #region F2
            if (e.Key == Key.F2)
            {
                e.Handled = true;
                this.biComponentStyleClick(null, null);
                return;
            }
            #endregion

            #region F3
            if (e.Key == Key.F3)
            {
                e.Handled = true;
                this.biChartStyleClick(null, null);
                return;
            }
            #endregion

            #region F4
            if (e.Key == Key.F4)
            {
                e.Handled = true;
                this.biCrossTabStyleClick(null, null);
                return;
            }
            #endregion

            #region F5
            if (e.Key == Key.F5)
            {
                e.Handled = true;
                this.biDialogStyleClick(null, null);
                return;
            }
            #endregion

            #region Key Shift+Insert
            // Tested before the Control block, so Ctrl+Shift+Insert pastes rather than copies.
            if (e.Key == Key.Insert && ((Keyboard.Modifiers & ModifierKeys.Shift) > 0))
            {
                e.Handled = true;
                this.buttonStylePasteClick(null, null);
                return;
            }
            #endregion

            #region Key Ctrl+C, Ctrl+Insert, Ctrl+V, Ctrl+X
            if (((Keyboard.Modifiers & ModifierKeys.Control) > 0))
            {
                if (e.Key == Key.Insert)
                {
                    e.Handled = true;
                    this.buttonStyleCopyClick(null, null);
                    return;
                }
                if (e.Key == Key.C)
                {
                    e.Handled = true;
                    this.buttonStyleCopyClick(null, null);
                    return;
                }
                if (e.Key == Key.V)
                {
                    e.Handled = true;
                    this.buttonStylePasteClick(null, null);
                    return;
                }
                if (e.Key == Key.X)
                {
                    e.Handled = true;
                    this.buttonStyleCutClick(null, null);
                }
            }
            #endregion
        }

        /// <summary>
        /// Commits the dialog's styles to the report. The undo point is recorded first, then the
        /// report's collection is cleared and the edited styles are added. The
        /// style objects themselves, not copies, are added to the report.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // The report is flagged as modified whenever OK is pressed, whether or not any style
            // changed.
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            StiStylesCollection dStyles = this.report.Styles;
            this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Styles"));
            dStyles.Clear();
            foreach (StiBaseStyle style in this.styles)
            {
                dStyles.Add(style);
            }
            // Setting this closes the window with a positive result.
            this.ResDialogResult = true;
        }

        /// <summary>
        /// The working copy is discarded on close because the report's styles were never touched.
        /// </summary>
        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Changed = false;
            this.Close();
        }

        /// <summary>
        /// Opens the create-styles dialog modally and does nothing further if it returns false. If
        /// its remove-existing box is checked, both the collection and the list are cleared first.
        /// Each created style is then appended with a 5 ms pause, the first item is selected if
        /// nothing is, and the apply menu is rebuilt.
        /// </summary>
        private async void buttonStylesCreateClick(object sender, RoutedEventArgs e)
        {
            StiCloudStylesCreateWindow stylesCreateWindow = new StiCloudStylesCreateWindow(designerControl, this.report)
            {
                Owner = this
            };
            stylesCreateWindow.ShowDialog();

            if (stylesCreateWindow.DialogResult == false) return;

            this.Changed = true;

            if (stylesCreateWindow.Styles != null)
            {
                this.progress.IsActive = true;
                await Task.Delay(30);
                if (stylesCreateWindow.checkBoxRemoveExistingStyles.IsChecked == true)
                {
                    this.styles.Clear();
                    this.listBoxStyles.Items.Clear();
                }

                foreach (StiBaseStyle style in stylesCreateWindow.Styles)
                {
                    this.styles.Add(style);

                    Image control = this.GetStyleItem(style);
                    control.Margin = new Thickness(-2, 2, -2, 2);
                    this.listBoxStyles.Items.Add(control);

                    await Task.Delay(5);
                }
                this.progress.IsActive = false;

                // After a clear, the list has no selection, so the first new style becomes
                // selected.
                if (this.listBoxStyles.SelectedIndex == -1) this.listBoxStyles.SelectedIndex = 0;
            }

            this.BuildStyleCollections();
        }

        /// <summary>
        /// After a yes/no confirmation owned by the designer's navigator window, it applies the
        /// collection named by the clicked menu header. The call is made on the report itself, not
        /// on the dialog's working copy, and then every component in the designer is invalidated so
        /// it redraws.
        /// </summary>
        private void themeItemClick(object sender, EventArgs e)
        {
            if (CloudMessageBox.Show((Window)(object)designerControl.Parameters.NavigatorEmptyWindow, StiLocalization.Get("FormStyleDesigner", "qnApplyStyleCollection"), this.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var name = (sender as MenuItem).Header as string;
                report.ApplyStyleCollection(name);
                designerControl.UpdateAllComponents = true;
                StiVisualUpdater.SimpleInvalidateAllComponents(this.designerControl);
            }
        }

        private void buttonStyleRemoveClick(object sender, RoutedEventArgs e)
        {
            // With an empty list there is nothing to remove, and Changed stays as it was.
            if (this.listBoxStyles.Items.Count == 0) return;
            this.Changed = true;
            this.RemoveStyle();
        }

        /// <summary>
        /// Swaps the selected style with the one above it in the collection, then moves its list
        /// item by removing it and reinserting it one place higher. For example, at index 2, styles
        /// 1 and 2 are swapped and the selection moves to 1. It relies on UpdateState disabling Up
        /// at index 0.
        /// </summary>
        private void buttonStyleUpClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.LockUpdateState = true;
            int index = this.listBoxStyles.SelectedIndex;
            var newPrevControl = this.listBoxStyles.Items[index - 1] as Image;
            var newSelectedControl = this.listBoxStyles.Items[index] as Image;
            var newPrevStyle = newPrevControl.Tag as StiBaseStyle;
            var newSelectedStyle = newSelectedControl.Tag as StiBaseStyle;
            this.styles[index - 1] = newSelectedStyle;
            this.styles[index] = newPrevStyle;

            this.listBoxStyles.Items.RemoveAt(index);
            this.listBoxStyles.Items.Insert(index - 1, newSelectedControl);
            this.listBoxStyles.SelectedIndex = index - 1;
            this.LockUpdateState = false;
            this.UpdateState();
            this.listBoxStyles.ScrollIntoView(newSelectedControl);
        }

        /// <summary>
        /// Mirror of the Up handler. It swaps with the next style and moves the item one place
        /// lower. It relies on UpdateState disabling Down on the last item.
        /// </summary>
        private void buttonStyleDownClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.LockUpdateState = true;
            int index = this.listBoxStyles.SelectedIndex;
            var nextStyleControl = this.listBoxStyles.Items[index + 1] as Image;
            var newSelectedControl = this.listBoxStyles.Items[index] as Image;
            var nextStyle = nextStyleControl.Tag as StiBaseStyle;
            var newSelectedStyle = newSelectedControl.Tag as StiBaseStyle;
            this.styles[index + 1] = newSelectedStyle;
            this.styles[index] = nextStyle;

            this.listBoxStyles.Items.RemoveAt(index);
            this.listBoxStyles.Items.Insert(index + 1, newSelectedControl);

            this.listBoxStyles.SelectedIndex = index + 1;
            this.LockUpdateState = false;
            this.UpdateState();
            this.listBoxStyles.ScrollIntoView(newSelectedControl);
        }

        /// <summary>
        /// The selected style is cloned, and AddStyle renames the clone to the next free "Style"
        /// name before appending it.
        /// </summary>
        private void buttonStyleDuplicateClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            var control = this.listBoxStyles.Items[this.listBoxStyles.SelectedIndex] as Image;
            var tmpStyle = (control.Tag as StiBaseStyle).Clone() as StiBaseStyle;
            this.AddStyle(tmpStyle);
        }

        /// <summary>
        /// The style-adding handlers below each create one style type, and AddStyle gives it a
        /// unique name and selects it.
        /// </summary>
        private void biCrossTabStyleClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.AddStyle(new StiCrossTabStyle());
        }

        private void biChartStyleClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.AddStyle(new StiChartStyle());
        }

        private void biGaugeStyleClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.AddStyle(new StiGaugeStyle());
        }

        private void biMapStyleClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.AddStyle(new StiMapStyle());
        }

        private void biComponentStyleClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.AddStyle(new StiStyle());
        }

        private void biDialogStyleClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            this.AddStyle(new StiDialogStyle());
        }

        /// <summary>
        /// Writes the working copy, not the report's styles, to the chosen file through
        /// StiStylesSheet. The suggested extension is sts.
        /// </summary>
        private void buttonStyleSaveClick(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                dialog.RestoreDirectory = true;
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Save"));
                dialog.FileName = StiLocalization.Get("PropertyMain", "Styles");
                dialog.DefaultExt = "sts";

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                {
                    new StiStylesSheet(this.styles).Save(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Loads a file into a style sheet that wraps the working collection. JSON content is
        /// detected and read with the JSON loader; any other file goes to the regular loader. The
        /// list is then rebuilt from the collection.
        /// </summary>
        private async void buttonStyleOpenClick(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles");
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Open"));
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                {
                    this.Changed = true;
                    var sheet = new StiStylesSheet(this.styles);
                    if (StiJsonChecker.IsValidJsonFile(dialog.FileName))
                        sheet.LoadFromJsonFile(dialog.FileName);
                    else
                        sheet.Load(dialog.FileName);
                    
                    await this.BuildAsync();
                }
            }
        }

        private void listBoxStylesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event is marked handled so the list's selection change is not processed further
            // up the tree.
            e.Handled = true;
            if (this.LockUpdateState)
            {
                return;
            }
            this.UpdateState();
        }

        /// <summary>
        /// Runs after any value change in the property grid. It redraws the selected style's
        /// preview and replaces the list item at the same index, then selects it again because
        /// replacing the item drops the selection.
        /// </summary>
        private void propertiesPropertyChanged(object sender, PropertyGridValueArgs e)
        {
            int index = this.listBoxStyles.SelectedIndex;
            if (index == -1) return;

            var control = (Image)this.listBoxStyles.SelectedItem;
            StiBaseStyle style = (StiBaseStyle)control.Tag;
            control = this.GetStyleItem(style);
            control.Margin = new Thickness(-2, 2, -2, 2);
            this.listBoxStyles.Items[index] = control;
            this.listBoxStyles.SelectedIndex = index;
        }

        private void buttonStyleCutClick(object sender, RoutedEventArgs e)
        {
            // Cut is a copy followed by removal. Copy sets Changed, so this handler does not set
            // it itself.
            if (this.listBoxStyles.SelectedIndex == -1) return;
            this.buttonStyleCopyClick(sender, e);
            this.RemoveStyle();
        }

        private void buttonStyleCopyClick(object sender, RoutedEventArgs e)
        {
            if (this.listBoxStyles.SelectedIndex == -1) return;
            this.Changed = true;
            // The selected style is stored as its serialized string, so later edits to it do not
            // affect what is pasted.
            StiCloudClipboard.Set(((this.listBoxStyles.Items[this.listBoxStyles.SelectedIndex] as Image).Tag as StiBaseStyle).SaveToString());
        }

        private void buttonStylePasteClick(object sender, RoutedEventArgs e)
        {
            this.Changed = true;
            // Each paste creates a new style object from the clipboard string, and AddStyle gives
            // it a fresh name.
            StiBaseStyle style = StiBaseStyle.LoadStyleFromString(StiCloudClipboard.Get());
            this.AddStyle(style);
        }

        private void menuStylesApplySubmenuOpened(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Rebuilt each time the submenu opens so it lists the collection names as they are at
            // that moment.
            this.BuildStyleCollections();
        }

        /// <summary>
        /// For each selected non-page component, it builds a style of the matching kind: chart,
        /// crosstab, or a plain StiStyle with alignment use turned off. The style is named after
        /// the component. Styles that compare equal to one already built in this pass are dropped,
        /// so two identically formatted text boxes give one style named after the first. The rest
        /// are appended, and the first is selected.
        /// </summary>
        private void OnStyleGetClick(object sender, RoutedEventArgs e)
        {
            this.CheckUndoRedo();
            var createdStyles = new List<StiBaseStyle>();

            foreach (StiComponent component in this.report.GetComponents())
            {
                if (component.IsSelected && !(component is StiPage))
                {
                    StiBaseStyle currStyle = null;
                    if (component is Stimulsoft.Report.Chart.StiChart)
                    {
                        currStyle = new StiChartStyle();
                        currStyle.GetStyleFromComponent(component, StiStyleElements.All);
                    }
                    else if (component is Stimulsoft.Report.CrossTab.StiCrossTab)
                    {
                        currStyle = new StiCrossTabStyle();
                        currStyle.GetStyleFromComponent(component, StiStyleElements.All);
                    }
                    else
                    {
                        currStyle = new StiStyle();
                        currStyle.GetStyleFromComponent(component, StiStyleElements.All);
                        ((StiStyle)currStyle).AllowUseHorAlignment = false;
                        ((StiStyle)currStyle).AllowUseVertAlignment = false;
                    }
                    currStyle.Name = component.Name + "Style";
                    currStyle.Description = string.Format("Style based on formating of '{0}' component", component.Name);

                    bool found = false;
                    foreach (StiBaseStyle style in createdStyles)
                    {
                        // Equality is tested with both flags false. Each new style is compared
                        // only against those created in this pass.
                        if (style.Equals(currStyle, false, false))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found) createdStyles.Add(currStyle);
                }
            }
            this.CheckUndoRedo();
            Image selectedControl = null;
            // Updates are locked while items are appended and selected, then one UpdateState call
            // refreshes everything.
            this.LockUpdateState = true;
            if (createdStyles.Count > 0)
            {
                foreach (StiBaseStyle style in createdStyles)
                {
                    Image control = this.FindStyleControl(style);
                    if (control != null)
                    {
                        if (selectedControl == null) selectedControl = control;
                    }
                    else
                    {
                        Image newControl = this.GetStyleItem(style);
                        newControl.Margin = new Thickness(-2, 2, -2, 2);
                        this.listBoxStyles.Items.Add(newControl);
                        styles.Add(style);
                        if (selectedControl == null) selectedControl = newControl;
                    }
                }
            }
            if (selectedControl != null)
            {
                this.listBoxStyles.SelectedItem = selectedControl;
                this.listBoxStyles.ScrollIntoView(selectedControl);
            }
            this.LockUpdateState = false;
            this.UpdateState();
        }

        /// <summary>
        /// Finds the list item whose Tag is this exact style object, using reference comparison, or
        /// returns null if none has it.
        /// </summary>
        private Image FindStyleControl(StiBaseStyle style)
        {
            foreach (Image control in this.listBoxStyles.Items)
            {
                if (control.Tag == style) return control;
            }
            return null;
        }
        #endregion
    }
}
