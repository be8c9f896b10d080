/*
 * Edits a dashboard combo box element: one meter list box holds its key meter, another holds its
 * name meter, and a panel below edits selection mode, the select-all and blanks options, the
 * initial value and a parent filter element. Values flow from element to controls through
 * ReadPropertiesFromElement and RefreshUiPanel. They flow back through WritePropertiesToElement
 * and the change handlers, each of which then calls RefreshElementView. The selectedListBox field
 * records which list was last entered, clicked or selected, and the Field text box and expression
 * menu work on that list's meter. The LockRefresh flag is shared by RefreshUiPanel,
 * RefreshExpression and most handlers, so that setting controls from code is not written back to
 * the element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Components.ComboBox;

namespace Stimulsoft.Dashboard.Design.Editors
{
    using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;

    public partial class StiComboBoxElementEditorForm : StiElementEditorForm
    {
        #region Properties
        /// <summary>
        /// Null when the edited element is not a combo box element; the two meter properties below
        /// then also yield null through the null-conditional access.
        /// </summary>
        internal StiComboBoxElement ComboBoxElement => Element as StiComboBoxElement;

        internal StiNameComboBoxMeter ComboBoxName => ComboBoxElement?.NameMeter;

        internal StiKeyComboBoxMeter ComboBoxKey => ComboBoxElement?.KeyMeter;


        internal StiMeterListBox KeysListBox => this.listBoxKeys;

        internal StiMeterListBox NamesListBox => this.listBoxNames;


        /// <summary>
        /// These read the list item counts rather than the element, so they change as soon as a
        /// meter is dropped into or removed from a list.
        /// </summary>
        internal bool IsKeysPresent =>
            this.listBoxKeys.Items.Count > 0;

        internal bool IsNamesPresent =>
            this.listBoxNames.Items.Count > 0;

        /// <summary>
        /// Drives the layout: when false, RefreshUiPanel hides everything except the key list and
        /// lets that list fill the form.
        /// </summary>
        public override bool IsAnyPresent =>
            this.IsKeysPresent || this.IsNamesPresent;

        public override bool AllowResize => false;

        /// <summary>
        /// These localized strings are both the items of the selection mode combo box and the
        /// values its SelectedItem is compared against, so the items must always be built from
        /// these same strings.
        /// </summary>
        private string LocSelectionModeOne => Loc.Get("PropertyEnum", "StiItemSelectionModeOne");

        private string LocSelectionModeMulti => Loc.Get("PropertyEnum", "StiItemSelectionModeMulti");
        #endregion

        #region Methods
        /// <summary>
        /// The list boxes are repainted after the texts change so their content is redrawn in the
        /// new language.
        /// </summary>
        public override void Localize()
        {
            LocalizeInternal();
            this.listBoxKeys.Invalidate();
            this.listBoxNames.Invalidate();
        }

        private void LocalizeInternal()
        {
            Text = Loc.Get("Components", "StiComboBox");

            this.labelKey.Text = Loc.Get("PropertyMain", "Key");
            this.labelName.Text = Loc.Get("PropertyMain", "Name");

            this.labelParent.Text = Loc.Get("Dashboard", "ParentElement");
            this.labelField.Text = Loc.Get("PropertyMain", "Field");
            this.labelInitialValue.Text = Loc.Get("Dashboard", "InitialValue");
            this.labelSelectionMode.Text = Loc.Get("PropertyMain", "SelectionMode");

            this.checkBoxShowAllValue.Text = Loc.Get("Dashboard", "ShowAllValue");
            this.checkBoxShowBlanks.Text = Loc.Get("Dashboard", "ShowBlanks");

            // Items are rebuilt in the new language while the selected index is kept; index 0 is
            // One and 1 is Multi, and an index of -1 leaves nothing selected.
            this.comboBoxSelectionMode.BeginUpdate();
            var index = this.comboBoxSelectionMode.SelectedIndex;
            this.comboBoxSelectionMode.Items.Clear();
            this.comboBoxSelectionMode.Items.Add(LocSelectionModeOne);
            this.comboBoxSelectionMode.Items.Add(LocSelectionModeMulti);
            this.comboBoxSelectionMode.SelectedIndex = index;
            this.comboBoxSelectionMode.EndUpdate();
        }

        public override void DoScaling()
        {
            this.textBoxField.ButtonBitmap2 = StiReportDesignImages.Actions.EditSmall();
            // Stretches the combo boxes from the parent combo box's left edge to the panel's right
            // edge; with the designer sizes, 311 - 123 gives 188.
            this.comboBoxInitialValue.Width = this.comboBoxSelectionMode.Width = this.panelUi.Width - this.comboBoxParent.Left;
            this.comboBoxParent.Width = this.comboBoxInitialValue.Width;
        }
        #endregion

        #region Methods.Events
        public StiComboBoxElementEditorForm() : this(null) { }

        /// <summary>
        /// The steps run in order: controls are created, the meter lists are wired, the element is
        /// read, texts and selection mode items are set, the parent list is filled, and widths are
        /// scaled.
        /// </summary>
        public StiComboBoxElementEditorForm(StiElement element) : base(element)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;
            // Starts with the key list, so the Field box and the expression menu target the key
            // meter until the user moves to the name list.
            this.selectedListBox = this.listBoxKeys;

            // Only direct children of the form are scanned, which here means the key and name
            // lists; each is set to hold one meter without images and shares the expression
            // context menu.
            foreach (var control in base.Controls.Cast<Control>().Where(c => c is StiMeterListBox).Cast<StiMeterListBox>())
            {
                control.Designer = base.Designer;
                control.Editor = this;
                control.AllowMultipleElements = false;
                control.AllowImage = false;
                this.contextMenuBar.SetContextMenuEx(control, this.menuExpression);
            }

            InitializeMenus();
            ReadPropertiesFromElement();
            LocalizeInternal();
            ActivateDictionaryPanel();

            BuildParent();
            DoScaling();
        }

        private void InitializeMenus()
        {
            // The menu items are rebuilt on every popup, so they always match the list that is
            // selected at that moment.
            this.menuExpression.PopupOpen += (a, b) =>
            {
                new Menu.StiComboBoxExpressionMenu(this.menuExpression, this.textBoxField, this, this.selectedListBox).CreateItems();
            };
        }

        /// <summary>
        /// Ignores changes to other elements; after re-reading, the first item of each list is
        /// selected, which is the only meter that list holds.
        /// </summary>
        protected override void OnGlobalElementChanged(object sender, EventArgs e)
        {
            if (sender != Element)
                return;

            ReadPropertiesFromElement();

            this.listBoxKeys.SelectedMeterItem = this.listBoxKeys.FirstItem();
            this.listBoxNames.SelectedMeterItem = this.listBoxNames.FirstItem();
        }

        public override void ReadPropertiesFromElement()
        {
            ReadKeysPropertiesFromElement();
            ReadNamesPropertiesFromElement();
        }

        /// <summary>
        /// Returns early when the list already shows the element's name meter, so the current
        /// selection is not reset; otherwise the list is cleared and refilled with that one meter,
        /// which is then selected.
        /// </summary>
        private void ReadNamesPropertiesFromElement()
        {
            if (this.listBoxNames.ItemsEqualTo(this.ComboBoxName))
                return;

            this.listBoxNames.BeginUpdate();
            this.listBoxNames.Items.Clear();

            this.listBoxNames.AddItem(this.ComboBoxName, null);
            this.listBoxNames.SelectFirstItem();

            this.listBoxNames.EndUpdate();
        }

        /// <summary>
        /// Same steps as for the names, applied to the key list and the key meter.
        /// </summary>
        private void ReadKeysPropertiesFromElement()
        {
            if (this.listBoxKeys.ItemsEqualTo(this.ComboBoxKey))
                return;

            this.listBoxKeys.BeginUpdate();
            this.listBoxKeys.Items.Clear();

            this.listBoxKeys.AddItem(this.ComboBoxKey, null);
            this.listBoxKeys.SelectFirstItem();

            this.listBoxKeys.EndUpdate();
        }

        /// <summary>
        /// Both meters are written before the element view is refreshed once.
        /// </summary>
        public override void WritePropertiesToElement()
        {
            WriteNamesPropertiesToElement();
            WriteKeysPropertiesToElement();
            RefreshElementView();
        }

        private void WriteNamesPropertiesToElement()
        {
            // Only the first item counts; an empty list sets NameMeter to null, and so does a
            // meter of another type through the as-cast.
            var item = this.listBoxNames.FirstItem();

            this.ComboBoxElement.NameMeter = item?.Meter as StiNameComboBoxMeter;
        }

        private void WriteKeysPropertiesToElement()
        {
            // Only the first item counts; an empty list or a meter of another type sets KeyMeter
            // to null.
            var item = this.listBoxKeys.FirstItem();

            this.ComboBoxElement.KeyMeter = item?.Meter as StiKeyComboBoxMeter;
        }

        protected override void AttachEvents()
        {
            base.AttachEvents();
            AttachEventsToNames();
            AttachEventsToKeys();
        }

        private void AttachEventsToNames()
        {
            // Converting turns any meter placed in this list into a name meter (see
            // ListBox_ElementsConverting).
            this.listBoxNames.ElementsConverting += ListBox_ElementsConverting;

            // Any change to the list pushes both meters to the element and refreshes the panel.
            this.listBoxNames.ElementsChanged += (sender, changedArgs) =>
            {
                ProcessElementChanging(changedArgs);
                WritePropertiesToElement();
                RefreshUiPanel();
            };

            this.listBoxNames.ElementsDragEnter += (a, b) => { ResetComponentHighlights(); };

            // A dropped data column or variable is turned into a name meter; for a dropped table
            // element its first column is used, and nothing happens if it has no columns. Both
            // branches clear the list first, so it keeps a single meter.
            this.listBoxNames.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(Designer))
                {
                    var item = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
                    if (item == null) return;

                    this.listBoxNames.Items.Clear();
                    this.listBoxNames.AddItem(StiMeterHelper.ComboBox.GetName(item), null);

                    this.Designer.PageView.ResetDragging();
                    ComboBoxElement.Select();
                    WritePropertiesToElement();
                    // The last item is the only one here; selecting and focusing it lets the
                    // list's select and enter handlers show its expression in the Field box.
                    this.listBoxNames.SelectedMeterItem = this.listBoxNames.LastItem();
                    this.listBoxNames.Focus();
                }
                else if (StiDragDropColumnHelper.IsTableElementDragged(Designer))
                {
                    if (!(StiDragDropColumnHelper.GetDraggedTableElement(Designer) is StiTableElement table)) return;

                    var column = table.Columns.FirstOrDefault();
                    if (column == null) return;

                    this.listBoxNames.Items.Clear();
                    this.listBoxNames.AddItem(StiMeterHelper.ComboBox.GetName((StiMeter)column), null);

                    this.Designer.PageView.ResetDragging();
                    WritePropertiesToElement();
                    this.listBoxNames.SelectedMeterItem = this.listBoxNames.LastItem();
                    this.listBoxNames.Focus();
                }

                ResetComponentHighlights();
            };

            this.listBoxNames.ElementsSelectedChanged += (a, b) =>
            {
                ComboBoxElement.Select();
                RefreshUiPanel();
            };
        }

        private void AttachEventsToKeys()
        {
            // Converting turns any meter placed in this list into a key meter.
            this.listBoxKeys.ElementsConverting += ListBox_ElementsConverting;

            this.listBoxKeys.ElementsChanged += (sender, changedArgs) =>
            {
                ProcessElementChanging(changedArgs);
                WritePropertiesToElement();
                RefreshUiPanel();
            };

            this.listBoxKeys.ElementsDragEnter += (a, b) => { ResetComponentHighlights(); };

            // Same drop rules as the name list, building key meters instead of name meters.
            this.listBoxKeys.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(Designer))
                {
                    var item = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
                    if (item == null) return;

                    this.listBoxKeys.Items.Clear();
                    this.listBoxKeys.AddItem(StiMeterHelper.ComboBox.GetKey(item), null);

                    this.Designer.PageView.ResetDragging();
                    this.ComboBoxElement.Select();
                    WritePropertiesToElement();
                    this.listBoxKeys.SelectedMeterItem = this.listBoxKeys.LastItem();
                    this.listBoxKeys.Focus();
                }
                else if (StiDragDropColumnHelper.IsTableElementDragged(Designer))
                {
                    if (!(StiDragDropColumnHelper.GetDraggedTableElement(Designer) is StiTableElement table)) return;

                    var column = table.Columns.FirstOrDefault();
                    if (column == null) return;

                    this.listBoxKeys.Items.Clear();
                    this.listBoxKeys.AddItem(StiMeterHelper.ComboBox.GetKey((StiMeter)column), null);

                    this.Designer.PageView.ResetDragging();
                    WritePropertiesToElement();
                    this.listBoxKeys.SelectedMeterItem = this.listBoxKeys.LastItem();
                    this.listBoxKeys.Focus();
                }

                ResetComponentHighlights();
                // The panel is refreshed after a drop so the name list and options appear once a
                // key is present.
                RefreshUiPanel();
            };

            this.listBoxKeys.ElementsSelectedChanged += (a, b) =>
            {
                ComboBoxElement.Select();
                RefreshUiPanel();
            };
        }
        #endregion

        #region UiPanel
        /// <summary>
        /// Returns at once while locked, which also stops re-entry when setting the controls below
        /// raises their change handlers.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (this.LockRefresh)
                return;

            this.LockRefresh = true;
            SuspendLayout();

            try
            {
                this.LockRefresh = true;

                {
                    var index = 0;

                    // Selects the item whose element key equals the element's ParentKey; the empty
                    // first item has a null element, so it matches when ParentKey is null, giving
                    // index 0.
                    foreach (Editors.Helpers.StiFilterParentItem item in this.comboBoxParent.GetItems())
                    {
                        if (item?.Element?.Key == ComboBoxElement.ParentKey)
                            this.comboBoxParent.SelectedIndex = index;

                        index++;
                    }
                }

                this.comboBoxSelectionMode.SelectedItem = ComboBoxElement.SelectionMode == StiItemSelectionMode.One ? LocSelectionModeOne : LocSelectionModeMulti;
                this.comboBoxSelectionMode.SelectedItem = ComboBoxElement.SelectionMode;

                this.checkBoxShowAllValue.Checked = ComboBoxElement.ShowAllValue;
                this.checkBoxShowBlanks.Checked = ComboBoxElement.ShowBlanks;

                this.comboBoxInitialValue.Text = ComboBoxElement.InitialValue;

                // One chained assignment: all six controls are shown only while at least one meter
                // is present.
                this.labelKey.Visible =
                this.labelName.Visible =
                this.panelUi.Visible =
                this.labelField.Visible =
                this.textBoxField.Visible =
                this.listBoxNames.Visible = IsAnyPresent;

                // With no meters the key list fills the form and acts as the only drop target.
                this.listBoxKeys.Dock = IsAnyPresent ? DockStyle.Top : DockStyle.Fill;

                // List heights are set from their item counts before the window height and
                // position are recalculated from them.
                this.SetListHeightFromCount(listBoxNames, false);
                this.SetListHeightFromCount(listBoxKeys, false);
                this.CalculateWindowHeight();
                this.CalculateWindowPosition();

                this.LockRefresh = false;
            }
            finally
            {
                ResumeLayout();
                this.LockRefresh = false;
            }
        }

        protected override void CalculateWindowHeight()
        {
            // With no meters the client height comes from the key list's width plus
            // PaddingCorrection; a 311-wide list gives 311 + PaddingCorrection.
            if (IsAnyPresent)
                base.CalculateWindowHeight();
            else
                ClientSize = new System.Drawing.Size(ClientSize.Width, PaddingCorrection + this.listBoxKeys.Width);
        }
        #endregion

        #region Builders
        /// <summary>
        /// Parent candidates are the other components on the element's dashboard that implement
        /// IStiFilterElement; the element itself is excluded so it cannot be its own parent.
        /// </summary>
        private IEnumerable<StiComponent> GetParentElements()
        {
            var page = Element.Dashboard as StiDashboard;

            var componetns = page.GetComponents().ToList();
            return componetns.Where(c => c != Element && c is IStiFilterElement);
        }

        private void BuildParent()
        {
            this.comboBoxParent.BeginUpdate();
            this.comboBoxParent.Items.Clear();

            // The first entry has no element and stands for no parent.
            this.comboBoxParent.Items.Add(new Editors.Helpers.StiFilterParentItem());

            foreach (StiElement element in GetParentElements())
            {
                // Elements without a key are given one here, so ParentKey can refer to them; this
                // changes those elements.
                element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);
                this.comboBoxParent.Items.Add(new Editors.Helpers.StiFilterParentItem { Element = element });
            }

            this.comboBoxParent.EndUpdate();
        }
        #endregion

        /// <summary>
        /// The text is set under the lock so TextBoxField_TextChanged does not write it back; it
        /// shows the selected list's meter expression, or empty text when that meter is absent.
        /// </summary>
        internal void RefreshExpression()
        {
            this.LockRefresh = true;

            if (this.selectedListBox == this.listBoxKeys && this.ComboBoxKey != null)
                this.textBoxField.Text = this.ComboBoxKey.Expression;
            else if (this.selectedListBox == this.listBoxNames && this.ComboBoxName != null)
                this.textBoxField.Text = this.ComboBoxName.Expression;
            else
                this.textBoxField.Text = string.Empty;

            this.LockRefresh = false;
        }

        #region Events
        private void TextBoxField_ButtonClick2(object sender, EventArgs e)
        {
            // The expression editor works on the text box; the element view is refreshed only when
            // the editor reports a change.
            if (StiTextEditor.EditDashboardExpression(Element.Report, this.textBoxField))
                RefreshElementView();
        }

        /// <summary>
        /// The sender is the meter item, not the list; its meter is converted to a key or name
        /// meter depending on which list it belongs to.
        /// </summary>
        private void ListBox_ElementsConverting(object sender, EventArgs e)
        {
            var item = sender as StiMeterItem;

            if (item.List == this.listBoxKeys)
                item.Meter = StiMeterHelper.ComboBox.GetKey(item.Meter);

            if (item.List == this.listBoxNames)
                item.Meter = StiMeterHelper.ComboBox.GetName(item.Meter);
        }

        private void ComboBoxSelectionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mode comes from comparing the selected text with the localized One string; any
            // other value, including no selection, means Multiple.
            var isModeSingle = (this.comboBoxSelectionMode?.SelectedItem as string) == LocSelectionModeOne;

            this.ComboBoxElement.SelectionMode = isModeSingle ? StiItemSelectionMode.One : StiItemSelectionMode.Multiple;

            RefreshElementView();
            RefreshUiPanel();
        }

        private void ComboBoxParent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            // Picking the empty first item yields a null key, which clears the parent.
            this.ComboBoxElement.ParentKey = (this.comboBoxParent.SelectedItem as Editors.Helpers.StiFilterParentItem)?.Element?.Key;

            RefreshElementView();
            RefreshUiPanel();
        }

        private void ComboBoxInitialValue_TextChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            // The initial value is stored as the typed text.
            this.ComboBoxElement.InitialValue = this.comboBoxInitialValue.Text;

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Shared by both check boxes; both values are written whichever one changed.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            this.ComboBoxElement.ShowAllValue = this.checkBoxShowAllValue.Checked;
            this.ComboBoxElement.ShowBlanks = this.checkBoxShowBlanks.Checked;

            RefreshElementView();
            RefreshUiPanel();
        }

        private void TextBoxField_TextChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            // The typed expression goes to the meter of the selected list, and that list's shown
            // label is updated to match.
            if (this.selectedListBox == this.listBoxKeys && this.ComboBoxKey != null)
            {
                this.ComboBoxKey.Expression = this.textBoxField.Text;
                this.listBoxKeys.SetSelectedText(StiLabelHelper.GetLabel(ComboBoxKey));
            }

            if (this.selectedListBox == this.listBoxNames && this.ComboBoxName != null)
            {
                this.ComboBoxName.Expression = this.textBoxField.Text;
                this.listBoxNames.SetSelectedText(StiLabelHelper.GetLabel(ComboBoxName));
            }
        }

        /// <summary>
        /// Menu items are built for the current list, then the menu pops up just below the text
        /// box's right end; for a 311×24 box that is (311, 25) before conversion to screen
        /// coordinates.
        /// </summary>
        private void TextBoxField_ButtonClick(object sender, EventArgs e)
        {
            new Menu.StiComboBoxExpressionMenu(this.menuExpression, this.textBoxField, this, this.selectedListBox).CreateItems();

            var point = new System.Drawing.Point(this.textBoxField.Width, this.textBoxField.Height + 1);

            // In left-handed mode the point moves left by the popup width, so the menu's right
            // edge lines up with the box's right edge.
            if (StiLeftRightHandedHelper.IsLeftHanded)
                point.X -= this.menuExpression.PopupSize.Width;

            point = this.textBoxField.PointToScreen(point);
            this.menuExpression.Popup(point);
        }

        /// <summary>
        /// Entering, selecting in or clicking either list all make it the target of the Field box
        /// and refresh the shown expression.
        /// </summary>
        private void ListBox_Enter(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiMeterListBox;

            RefreshExpression();
        }

        private void ListBox_AfterSelect(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiMeterListBox;

            RefreshExpression();
        }

        private void ListBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.selectedListBox = sender as StiMeterListBox;

            RefreshExpression();
        }

        /// <summary>
        /// Values are loaded only when the list is empty, so they are fetched on the first
        /// drop-down and reused on later ones; if the fetch returns nothing the list stays empty
        /// and the next drop-down tries again.
        /// </summary>
        private void ComboBoxInitialValue_DropDown(object sender, EventArgs e)
        {
            if (this.comboBoxInitialValue.Items.Count > 0)
                return;

            var dataTable = StiElementDataCache.GetOrCreate(ComboBoxElement, StiDataRequestOption.All);
            var items = StiComboBoxHelper.FetchItems(ComboBoxElement, dataTable, ComboBoxElement.ShowBlanks);

            if (items != null && items.Length > 0)
            {
                // Duplicate values are removed, and an empty first entry lets the user clear the
                // initial value.
                var valueList = items.Select(i => (object)i.Value).Distinct().ToArray();

                this.comboBoxInitialValue.BeginUpdate();
                this.comboBoxInitialValue.Items.Add("");
                this.comboBoxInitialValue.Items.AddRange(valueList);
                this.comboBoxInitialValue.EndUpdate();
            }
        }

        /// <summary>
        /// Opens the help topic for the combo box filter in the browser.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e) =>
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DataFilteringComboBox);
        #endregion
    }
}
