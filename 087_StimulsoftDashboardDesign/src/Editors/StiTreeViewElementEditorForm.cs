/*
 * Edits a tree-view dashboard element. It keeps an ordered list of key meters, an expression field
 * for the selected key, and an options panel with parent element, selection mode, filter mode,
 * show-all and show-blanks. The constructor reads the element's keys into the list, fills the
 * combo boxes and builds the parent list. List edits and drag-and-drop write all keys back through
 * WritePropertiesToElement, while each option control writes its own element property and then
 * calls RefreshElementView and RefreshUiPanel. RefreshUiPanel pushes element state into the
 * controls while LockRefresh is set, so handlers that check the flag skip writing values back.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Design.Editors.Helpers;
using Stimulsoft.Dashboard.Design.Editors.Menu;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Help;
using StiPanel = Stimulsoft.Controls.StiPanel;
using StiCheckBox = Stimulsoft.Controls.StiCheckBox;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Stimulsoft.Dashboard.Design.Editors
{
	public class StiTreeViewElementEditorForm : StiElementEditorForm
	{
		#region Fields
		/// <summary>
		/// The list whose selected meter the expression field and menu act on; the constructor
		/// points it at listBoxKeys, and the Enter, selection and mouse-down handlers reassign it.
		/// </summary>
		private StiMeterListBox selectedListBox;
		private IContainer components;
		private StiMeterListBox listBoxKeys;
		private ToolTip toolTip;
		private StiChartGroupLabel labelKey;
		private StiPanel panelUi;
		private StiLabel labelField;
		private StiCheckBox checkBoxShowAllValue;
		private StiLabel labelParent;
		private StiLabel labelSelectionMode;
		private StiLabel labelFilterMode;
		private StiComboBox comboBoxParent;
		private StiComboBox comboBoxSelectionMode;
		private StiComboBox comboBoxFilterMode;
		private StiContextMenuBarX contextMenuBar;
		private StiButtonItemX menuExpression;
		private StiMultiEditBox textBoxField;
		private StiCheckBox checkBoxShowBlanks;
		#endregion Fields

		#region Properties
		internal StiTreeViewElement TreeViewElement => Element as StiTreeViewElement;

		/// <summary>
		/// Null when nothing is selected or the selected meter is of another type;
		/// RefreshExpression and TextBoxField_TextChanged test for null before using it.
		/// </summary>
		internal StiKeyTreeViewMeter TreeViewKey =>
			(listBoxKeys.SelectedMeterItem?.Meter as StiKeyTreeViewMeter);

		internal bool IsKeysPresent => listBoxKeys.Items.Count > 0;

		/// <summary>
		/// Drives the visibility of the option panel and the field in RefreshUiPanel, and the
		/// branch taken in CalculateWindowHeight.
		/// </summary>
		public override bool IsAnyPresent => IsKeysPresent;

		public override bool AllowResize => false;
		#endregion

		#region Localization
		private string LocSelectionModeOne
		{
			get
			{
				return Loc.Get("PropertyEnum", "StiItemSelectionModeOne");
			}
		}
		private string LocSelectionModeMulti
		{
			get
			{
				return Loc.Get("PropertyEnum", "StiItemSelectionModeMulti");
			}
		}

		private string LocFilterModeSelected
		{
			get
			{
				return Loc.Get("PropertyEnum", "StiItemFilterModeSelectedOnly");
			}
		}
		private string LocFilterModeFull
		{
			get
			{
				return Loc.Get("PropertyEnum", "StiItemFilterModeFullPath");
			}
		}

		public override void Localize()
		{
			LocalizeInternal();
			listBoxKeys.Invalidate();
		}

		/// <summary>
		/// The handlers compare SelectedItem with the localized strings, so the combo items are
		/// rebuilt in the current language. Add order fixes the index meaning: 0 is One or
		/// SelectedOnly, and 1 is Multi or FullPath.
		/// </summary>
		private void LocalizeInternal()
		{
			Text = Loc.Get("Components", "StiTreeView");

			labelKey.Text = Loc.Get("PropertyMain", "Key");
			labelParent.Text = Loc.Get("Dashboard", "ParentElement");
			labelField.Text = Loc.Get("PropertyMain", "Field");
			labelSelectionMode.Text = Loc.Get("PropertyMain", "SelectionMode");
			labelFilterMode.Text = Loc.Get("PropertyMain", "FilterMode");

			checkBoxShowAllValue.Text = Loc.Get("Dashboard", "ShowAllValue");
			checkBoxShowBlanks.Text = Loc.Get("Dashboard", "ShowBlanks");

			comboBoxSelectionMode.BeginUpdate();
			// The index is saved before Clear and restored afterwards, so the choice survives
			// relocalization; on the first call it is -1 and stays unselected.
			int selectedIndex = comboBoxSelectionMode.SelectedIndex;
			comboBoxSelectionMode.Items.Clear();
			comboBoxSelectionMode.Items.Add(LocSelectionModeOne);
			comboBoxSelectionMode.Items.Add(LocSelectionModeMulti);
			comboBoxSelectionMode.SelectedIndex = selectedIndex;
			comboBoxSelectionMode.EndUpdate();

			comboBoxFilterMode.BeginUpdate();
			selectedIndex = comboBoxFilterMode.SelectedIndex;
			comboBoxFilterMode.Items.Clear();
			comboBoxFilterMode.Items.Add(LocFilterModeSelected);
			comboBoxFilterMode.Items.Add(LocFilterModeFull);
			comboBoxFilterMode.SelectedIndex = selectedIndex;
			comboBoxFilterMode.EndUpdate();
		}
		#endregion

		#region Init
		public StiTreeViewElementEditorForm()
			: this(null)
		{
		}

		/// <summary>
		/// The order matters: controls must exist before the list box is wired, and the keys, combo
		/// items and parent list are filled before DoScaling sizes the combos.
		/// </summary>
		public StiTreeViewElementEditorForm(StiElement element)
			: base(element)
		{
			InitializeComponent();

			if (StiOptions.Appearance.ShowFormsHelp)
			{
				HelpButton = true;
			}

			selectedListBox = listBoxKeys;

			// Only the direct children of the form are scanned, and listBoxKeys is the one meter
			// list among them, so only that list gets the designer, editor and context menu.
			foreach (var listBox in Controls.Cast<Control>().Where(c => c is StiMeterListBox).Cast<StiMeterListBox>())
			{
				listBox.Designer = Designer;
				listBox.Editor = this;

				listBox.AllowMultipleElements = true;
				listBox.AllowImage = false;

				contextMenuBar.SetContextMenuEx(listBox, menuExpression);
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
			// The menu items are rebuilt on every popup, so they always target the list selected
			// at that moment.
			menuExpression.PopupOpen += (a, b) => new StiTreeViewExpressionMenu(menuExpression, textBoxField, this, selectedListBox).CreateItems();
		}

		public override void DoScaling()
		{
			textBoxField.ButtonBitmap2 = StiReportDesignImages.Actions.EditSmall();

			// The combos stretch from their left edge to the panel's right edge; for example, a
			// panel 325 wide and a left of 123 give a width of 202.
			comboBoxSelectionMode.Width = comboBoxFilterMode.Width = comboBoxParent.Width = panelUi.Width - comboBoxParent.Left;
		}
		#endregion Init

		/// <summary>
		/// Reacts only to changes of the edited element; after rereading, the first key is
		/// selected, which replaces the user's selection.
		/// </summary>
		protected override void OnGlobalElementChanged(object sender, EventArgs e)
		{
			if (sender != Element)
			{
				return;
			}

			ReadPropertiesFromElement();

			listBoxKeys.SelectedMeterItem = listBoxKeys.FirstItem();
		}

		#region Read/Write
		public override void ReadPropertiesFromElement()
		{
			ReadKeysPropertiesFromElement();
		}

		private void ReadKeysPropertiesFromElement()
		{
			// Skips the rebuild when the list already matches the element's meters, so selection
			// and scrolling are not reset.
			if (listBoxKeys.ItemsEqualTo(TreeViewElement.KeyMeters))
			{
				return;
			}

			listBoxKeys.BeginUpdate();
			listBoxKeys.Items.Clear();

			listBoxKeys.AddItems(TreeViewElement.KeyMeters, StiMeterItemImage.Measure);
			listBoxKeys.SelectFirstItem();

			listBoxKeys.EndUpdate();
		}

		public override void WritePropertiesToElement()
		{
			WriteKeysPropertiesToElement();

			RefreshElementView();
		}

		private void WriteKeysPropertiesToElement()
		{
			// List order becomes key order; Cast throws if any item holds a meter of another type.
			TreeViewElement.KeyMeters = listBoxKeys.ToItems().Select(t => t.Meter).Cast<StiKeyTreeViewMeter>().ToList();
		}
		#endregion

		#region Events
		protected override void AttachEvents()
		{
			base.AttachEvents();
			AttachEventsToKeys();
		}

		private void AttachEventsToKeys()
		{
			// Any add, remove or reorder in the list rewrites the whole key collection and then
			// refreshes the panel.
			listBoxKeys.ElementsChanged += (sender, changedArgs) =>
				{
					ProcessElementChanging(changedArgs);

					WritePropertiesToElement();
					RefreshUiPanel();
				};

			listBoxKeys.ElementsDragEnter += (a, b) => ResetComponentHighlights();

			// Two drop sources are handled. A single column or variable becomes one key, inserted
			// before the item under the mouse or appended at the end. A dropped table adds one key
			// per column directly to the element, after which the list is reread from it.
			listBoxKeys.ElementsDragDrop += (a, b) =>
			{
				if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(Designer))
				{
					var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);

					if (cell == null)
					{
						return;
					}

					var key = StiMeterHelper.TreeView.GetKey(cell);

					var item = new StiMeterItem(key.GetLabel(), key, StiMeterItemImage.Measure);
					var destinationItem = listBoxKeys.GetItemAtMouse();

					if (destinationItem != null)
					{
						var index = listBoxKeys.Items.IndexOf(destinationItem);
						listBoxKeys.InsertItem(index, item);
					}
					else
					{
						listBoxKeys.AddItem(item);
					}

					Designer.PageView.ResetDragging();
					TreeViewElement.Select();

					// The keys are written before the new item is selected, so the element already
					// holds the key that selection refers to.
					WritePropertiesToElement();

					listBoxKeys.SelectedMeterItem = item;
					listBoxKeys.Focus();
				}
				else if (StiDragDropColumnHelper.IsTableElementDragged(Designer))
				{
					if (StiDragDropColumnHelper.GetDraggedTableElement(Designer) is not StiTableElement tableElement)
					{
						return;
					}

					// For example, two existing keys and a three-column table give startIndex 2;
					// after the reread there are five items and index 2, the first new key, is
					// selected.
					var startIndex = listBoxKeys.Items.Count;

					foreach (var column in tableElement.Columns)
					{
						TreeViewElement.KeyMeters.Add(StiMeterHelper.TreeView.GetKey(column));
					}

					// ReadPropertiesFromElement rebuilds the list because KeyMeters now differs
					// from the list items.
					RefreshElementView();
					ReadPropertiesFromElement();

					Designer.PageView.ResetDragging();

					if (startIndex < listBoxKeys.Items.Count)
					{
						listBoxKeys.SelectedIndex = startIndex;
					}
				}

				// Also runs for drops of any other kind, but not after the early returns above.
				ResetComponentHighlights();
				RefreshUiPanel();
			};
			listBoxKeys.ElementsSelectedChanged += (a, b) =>
			{
				TreeViewElement.Select();

				RefreshUiPanel();
			};
		}
		#endregion

		#region UiPanel
		/// <summary>
		/// LockRefresh stops re-entry: setting combo selections below fires handlers that call
		/// RefreshUiPanel again, and those nested calls return at this guard.
		/// </summary>
		public override void RefreshUiPanel()
		{
			if(LockRefresh)
			{
				return;
			}

			LockRefresh = true;

			SuspendLayout();

			try
			{
				LockRefresh = true;

				//parent
				var index = 0;

				// The first, empty item has no element, so a null ParentKey selects index 0; if
				// several items match, the last match wins.
				foreach (var item in comboBoxParent.GetItems().Cast<StiFilterParentItem>())
				{
					if (item?.Element?.Key == TreeViewElement.ParentKey)
					{
						comboBoxParent.SelectedIndex = index;
					}

					index++;
				}

				//selection mode
				comboBoxSelectionMode.SelectedItem = TreeViewElement.SelectionMode == StiItemSelectionMode.One ? LocSelectionModeOne : LocSelectionModeMulti;
				// The selection-mode and filter-mode handlers do not check LockRefresh, so they
				// run here and write their values to the element; in Multi mode the selection
				// handler also sets the filter mode to selected-only.
				comboBoxFilterMode.SelectedItem = TreeViewElement.FilterMode == StiItemFilterMode.FullPath ? LocFilterModeFull : LocFilterModeSelected;
				checkBoxShowAllValue.Checked = TreeViewElement.ShowAllValue;
				checkBoxShowBlanks.Checked = TreeViewElement.ShowBlanks;

				SetListHeightFromCount(listBoxKeys, true);

				//visible if listbox has items
				labelKey.Visible = panelUi.Visible = labelField.Visible = textBoxField.Visible = IsAnyPresent;

				// With no keys, the list fills the whole form as the drop target.
				listBoxKeys.Dock = IsAnyPresent ? DockStyle.Top : DockStyle.Fill;

				CalculateWindowHeight();
				CalculateWindowPosition();

				LockRefresh = false;
			}
			finally
			{
				ResumeLayout();
				LockRefresh = false;
			}
		}

        /// <summary>
        /// With keys, the base calculation applies; otherwise the height comes from the list width,
        /// so a width of 325 gives 325 plus PaddingCorrection.
        /// </summary>
        protected override void CalculateWindowHeight()
        {
			if (IsAnyPresent)
			{
				base.CalculateWindowHeight();
				return;
			}

            ClientSize = new Size(ClientSize.Width, PaddingCorrection + listBoxKeys.Width);
        }
		#endregion

		#region KeyParentHelpers
		/// <summary>
		/// Candidates are all components of the dashboard that implement IStiFilterElement, except
		/// the edited element itself.
		/// </summary>
		private IEnumerable<StiComponent> GetParentElements()
		{
			return (Element.Dashboard as StiDashboard).GetComponents().ToList().Where(c => c != Element && c is IStiFilterElement);
		}
		
		/// <summary>
		/// The first item has no element and stands for no parent. Elements without a key get one
		/// here, so ParentKey can refer to them; this changes those elements.
		/// </summary>
		private void BuildParent()
		{
			comboBoxParent.BeginUpdate();
			
			comboBoxParent.Items.Clear();
			comboBoxParent.Items.Add(new StiFilterParentItem());

			foreach (StiElement element in GetParentElements())
			{
				element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);

				comboBoxParent.Items.Add(new StiFilterParentItem() { Element = element });
			}

			comboBoxParent.EndUpdate();
		}
		#endregion

		#region Helpers
		internal void RefreshExpression()
		{
			// Holding the lock keeps TextBoxField_TextChanged from writing the displayed text back
			// into the meter.
			LockRefresh = true;

			if (selectedListBox == listBoxKeys && TreeViewKey != null)
			{
				textBoxField.Text = TreeViewKey.Expression;
			}
			else
			{
				textBoxField.Text = string.Empty;
			}

			LockRefresh = false;
		}
		#endregion
		#region Handlers
		private void TextBoxField_ButtonClick2(object sender, EventArgs e)
		{
			// The element view is refreshed only when the expression dialog reports a change.
			if (StiTextEditor.EditDashboardExpression(Element.Report, textBoxField))
			{
				this.RefreshElementView();
			}
		}

		private void ComboBoxSelectionMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			var isModeOnly = (comboBoxSelectionMode?.SelectedItem as string) == LocSelectionModeOne;

			TreeViewElement.SelectionMode = isModeOnly ? StiItemSelectionMode.One : StiItemSelectionMode.Multi;

			// Multi selection forces the filter mode to selected-only and disables that combo, so
			// full-path filtering is only available in One mode.
			if(!isModeOnly)
			{
				comboBoxFilterMode.SelectedItem = LocFilterModeSelected;
			}

			comboBoxFilterMode.Enabled = isModeOnly;

			RefreshElementView();
			RefreshUiPanel();
		}

		private void ComboBoxParent_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (LockRefresh)
			{
				return;
			}

			// Picking the empty first item yields a null key, which clears the parent.
			TreeViewElement.ParentKey = (comboBoxParent.SelectedItem as StiFilterParentItem)?.Element?.Key;

			RefreshElementView();
			RefreshUiPanel();
		}

		private void ComboBoxFilterMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			var isModeFullPath = (comboBoxFilterMode?.SelectedItem as string) == LocFilterModeFull;

			TreeViewElement.FilterMode = isModeFullPath? StiItemFilterMode.FullPath : StiItemFilterMode.SelectedOnly;

			RefreshElementView();
			RefreshUiPanel();
		}

		/// <summary>
		/// Both checkboxes share this handler, so each change writes both values.
		/// </summary>
		private void CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (LockRefresh)
			{
				return;
			}

			TreeViewElement.ShowAllValue = checkBoxShowAllValue.Checked;
			TreeViewElement.ShowBlanks = checkBoxShowBlanks.Checked;

			RefreshElementView();
			RefreshUiPanel();
		}

		private void TextBoxField_ButtonClick(object sender, EventArgs e)
		{
			new StiTreeViewExpressionMenu(menuExpression, textBoxField, this, selectedListBox).CreateItems();

			// The popup opens one pixel below the field's bottom-right corner; when left-handed it
			// shifts left by the menu width. For example, a 325x24 field gives (325,25), and a
			// menu 200 wide moves it to (125,25).
			var p = new Point(textBoxField.Width, textBoxField.Height + 1);

			if (StiLeftRightHandedHelper.IsLeftHanded)
			{
				p.X -= menuExpression.PopupSize.Width;
			}

			p = textBoxField.PointToScreen(p);

			menuExpression.Popup(p);
		}

		private void TextBoxField_TextChanged(object sender, EventArgs e)
		{
			if (LockRefresh)
			{
				return;
			}

			// Typing changes only the selected key of the key list, and its label is refreshed to
			// show the new expression.
			if (selectedListBox == listBoxKeys && TreeViewKey != null)
			{
				TreeViewKey.Expression = textBoxField.Text;
				
				listBoxKeys.SetSelectedText(TreeViewKey.GetLabel());
			}
		}

		private void ListBox_Enter(object sender, EventArgs e)
		{
			// Entering, selecting in or clicking a list makes it the target of the field and menu,
			// then reloads the field text.
			selectedListBox = sender as StiMeterListBox;

			RefreshExpression();
		}

		private void ListBox_AfterSelect(object sender, EventArgs e)
		{
			selectedListBox = sender as StiMeterListBox;

			RefreshExpression();
		}

		private void ListBox_MouseDown(object sender, MouseEventArgs e)
		{
			selectedListBox = sender as StiMeterListBox;

			RefreshExpression();
		}

		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DataFilteringTreeView);
		}
		#endregion

		#region Windows Forms Designer Code
		protected override void Dispose(bool disposing)
		{
			// components owns the tooltip, so disposing it releases the tooltip as well.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Top-docked controls stack in reverse order of addition, so labelKey, listBoxKeys,
		/// labelField and textBoxField run downward, with panelUi docked at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listBoxKeys = new Stimulsoft.Dashboard.Design.Controls.StiMeterListBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.labelKey = new Stimulsoft.Report.Chart.Design.StiChartGroupLabel();
			this.panelUi = new Stimulsoft.Controls.StiPanel();
			this.checkBoxShowBlanks = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxShowAllValue = new Stimulsoft.Controls.StiCheckBox();
			this.labelParent = new Stimulsoft.Controls.StiLabel();
			this.labelSelectionMode = new Stimulsoft.Controls.StiLabel();
			this.labelFilterMode = new Stimulsoft.Controls.StiLabel();
			this.comboBoxParent = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxSelectionMode = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxFilterMode = new Stimulsoft.Controls.StiComboBox();
			this.textBoxField = new Stimulsoft.Controls.StiMultiEditBox();
			this.labelField = new Stimulsoft.Controls.StiLabel();
			this.contextMenuBar = new Stimulsoft.Report.Design.Controls.StiContextMenuBarX();
			this.menuExpression = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
			this.panelUi.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
			this.SuspendLayout();
			// 
			// listBoxKeys
			// 
			this.listBoxKeys.AllowDrop = true;
			this.listBoxKeys.Dock = System.Windows.Forms.DockStyle.Top;
			this.listBoxKeys.Location = new System.Drawing.Point(12, 44);
			this.listBoxKeys.Margin = new System.Windows.Forms.Padding(2);
			this.listBoxKeys.Name = "listBoxKeys";
			this.listBoxKeys.Size = new System.Drawing.Size(325, 50);
			this.listBoxKeys.TabIndex = 1;
			this.listBoxKeys.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
			this.listBoxKeys.Enter += new System.EventHandler(this.ListBox_Enter);
			this.listBoxKeys.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
			// 
			// labelKey
			// 
			this.labelKey.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelKey.Location = new System.Drawing.Point(12, 12);
			this.labelKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelKey.Name = "labelKey";
			this.labelKey.Size = new System.Drawing.Size(325, 32);
			this.labelKey.TabIndex = 0;
			this.labelKey.Text = "Key";
			// 
			// panelUi
			// 
			this.panelUi.Controls.Add(this.checkBoxShowBlanks);
			this.panelUi.Controls.Add(this.checkBoxShowAllValue);
			this.panelUi.Controls.Add(this.labelParent);
			this.panelUi.Controls.Add(this.labelSelectionMode);
			this.panelUi.Controls.Add(this.labelFilterMode);
			this.panelUi.Controls.Add(this.comboBoxParent);
			this.panelUi.Controls.Add(this.comboBoxSelectionMode);
			this.panelUi.Controls.Add(this.comboBoxFilterMode);
			this.panelUi.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelUi.Location = new System.Drawing.Point(12, 225);
			this.panelUi.Margin = new System.Windows.Forms.Padding(2);
			this.panelUi.Name = "panelUi";
			this.panelUi.Size = new System.Drawing.Size(325, 167);
			this.panelUi.TabIndex = 4;
			// 
			// checkBoxShowBlanks
			// 
			this.checkBoxShowBlanks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxShowBlanks.Location = new System.Drawing.Point(123, 77);
			this.checkBoxShowBlanks.Name = "checkBoxShowBlanks";
			this.checkBoxShowBlanks.Size = new System.Drawing.Size(201, 24);
			this.checkBoxShowBlanks.TabIndex = 3;
			this.checkBoxShowBlanks.Text = "Show Blanks";
			this.checkBoxShowBlanks.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// checkBoxShowAllValue
			// 
			this.checkBoxShowAllValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxShowAllValue.Location = new System.Drawing.Point(123, 45);
			this.checkBoxShowAllValue.Name = "checkBoxShowAllValue";
			this.checkBoxShowAllValue.Size = new System.Drawing.Size(201, 24);
			this.checkBoxShowAllValue.TabIndex = 2;
			this.checkBoxShowAllValue.Text = "Show Select All";
			this.checkBoxShowAllValue.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// labelParent
			// 
			this.labelParent.Location = new System.Drawing.Point(0, 111);
			this.labelParent.Name = "labelParent";
			this.labelParent.Size = new System.Drawing.Size(118, 21);
			this.labelParent.TabIndex = 4;
			this.labelParent.Text = "Parent";
			this.labelParent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSelectionMode
			// 
			this.labelSelectionMode.Location = new System.Drawing.Point(0, 14);
			this.labelSelectionMode.Name = "labelSelectionMode";
			this.labelSelectionMode.Size = new System.Drawing.Size(118, 21);
			this.labelSelectionMode.TabIndex = 0;
			this.labelSelectionMode.Text = "Selection Mode";
			this.labelSelectionMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelFilterMode
			// 
			this.labelFilterMode.Location = new System.Drawing.Point(0, 143);
			this.labelFilterMode.Name = "labelFilterMode";
			this.labelFilterMode.Size = new System.Drawing.Size(118, 21);
			this.labelFilterMode.TabIndex = 4;
			this.labelFilterMode.Text = "Filter Mode";
			this.labelFilterMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxParent
			// 
			this.comboBoxParent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParent.FormattingEnabled = true;
			this.comboBoxParent.Location = new System.Drawing.Point(123, 109);
			this.comboBoxParent.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxParent.Name = "comboBoxParent";
			this.comboBoxParent.Size = new System.Drawing.Size(202, 24);
			this.comboBoxParent.TabIndex = 5;
			this.comboBoxParent.SelectedIndexChanged += new System.EventHandler(this.ComboBoxParent_SelectedIndexChanged);
			// 
			// comboBoxSelectionMode
			// 
			this.comboBoxSelectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxSelectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelectionMode.FormattingEnabled = true;
			this.comboBoxSelectionMode.Location = new System.Drawing.Point(123, 12);
			this.comboBoxSelectionMode.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxSelectionMode.Name = "comboBoxSelectionMode";
			this.comboBoxSelectionMode.Size = new System.Drawing.Size(202, 24);
			this.comboBoxSelectionMode.TabIndex = 1;
			this.comboBoxSelectionMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSelectionMode_SelectedIndexChanged);
			// 
			// comboBoxFilterMode
			// 
			this.comboBoxFilterMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxFilterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFilterMode.FormattingEnabled = true;
			this.comboBoxFilterMode.Location = new System.Drawing.Point(123, 141);
			this.comboBoxFilterMode.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxFilterMode.Name = "comboBoxFilterMode";
			this.comboBoxFilterMode.Size = new System.Drawing.Size(206, 24);
			this.comboBoxFilterMode.TabIndex = 6;
			this.comboBoxFilterMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFilterMode_SelectedIndexChanged);
			// 
			// textBoxField
			// 
			this.textBoxField.ButtonIconKind2 = Stimulsoft.Controls.StiButtonIconKind.Custom;
			this.textBoxField.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxField.Location = new System.Drawing.Point(12, 126);
			this.textBoxField.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxField.Name = "textBoxField";
			this.textBoxField.ReadOnly = true;
			this.textBoxField.ShowButton2 = false;
			this.textBoxField.Size = new System.Drawing.Size(325, 24);
			this.textBoxField.TabIndex = 3;
			this.textBoxField.ButtonClick2 += new System.EventHandler(this.TextBoxField_ButtonClick2);
			this.textBoxField.ButtonClick += new System.EventHandler(this.TextBoxField_ButtonClick);
			this.textBoxField.TextChanged += new System.EventHandler(this.TextBoxField_TextChanged);
			// 
			// labelField
			// 
			this.labelField.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelField.Location = new System.Drawing.Point(12, 94);
			this.labelField.Name = "labelField";
			this.labelField.Size = new System.Drawing.Size(325, 32);
			this.labelField.TabIndex = 2;
			this.labelField.Text = "Field";
			this.labelField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// contextMenuBar
			// 
			this.contextMenuBar.AntiAlias = true;
			this.contextMenuBar.DockTabStripHeight = 50;
			this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
			this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
			this.contextMenuBar.Location = new System.Drawing.Point(237, 175);
			this.contextMenuBar.Margin = new System.Windows.Forms.Padding(1);
			this.contextMenuBar.Name = "contextMenuBar";
			this.contextMenuBar.Size = new System.Drawing.Size(100, 31);
			this.contextMenuBar.Stretch = true;
			this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.contextMenuBar.TabIndex = 13;
			this.contextMenuBar.TabStop = false;
			this.contextMenuBar.Text = "contextMenuBar";
			this.contextMenuBar.WrapItemsDock = true;
			// 
			// menuExpression
			// 
			this.menuExpression.AutoExpandOnClick = true;
			this.menuExpression.ImagePaddingHorizontal = 16;
			this.menuExpression.ImagePaddingVertical = 12;
			this.menuExpression.Name = "menuExpression";
			this.menuExpression.Text = "menuExpression";
			// 
			// StiTreeViewElementEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(349, 404);
			this.Controls.Add(this.contextMenuBar);
			this.Controls.Add(this.textBoxField);
			this.Controls.Add(this.panelUi);
			this.Controls.Add(this.labelField);
			this.Controls.Add(this.listBoxKeys);
			this.Controls.Add(this.labelKey);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "StiTreeViewElementEditorForm";
			this.Padding = new System.Windows.Forms.Padding(12);
			this.Text = "Tree View";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
			this.panelUi.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
