using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Design.Editors.Menu;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The base of the pop-up editors of the dashboard elements: it holds the element being edited and the
    /// designer that shows it, reads the element into the editor and writes the editor back into it, and
    /// redraws the element on the page after each change.
    /// </summary>
    public class StiElementEditorForm : StiInplaceEditorForm
    {
        #region Properties
        /// <summary>
        /// The element that the editor edits (null for the editors of the dashboard and of several elements).
        /// </summary>
        public StiElement Element { get; }

        /// <summary>
        /// The designer that shows the element: the designer of the element's report.
        /// </summary>
        internal virtual StiDesignerControl Designer => Element?.Report?.Designer?.DesignerControl as StiDesignerControl;

        internal StiReport Report => Element?.Report;

        protected bool? UseAliases => Designer?.UseAliases;

        /// <summary>
        /// The box of the expression of the selected meter (null in an editor without one).
        /// </summary>
        protected StiMultiEditBox TextBoxField { get; private set; }

        /// <summary>
        /// The element's expression menu, popped up from the button of the box and from the lists' context menu.
        /// </summary>
        protected StiButtonItemX MenuExpression { get; private set; }

        /// <summary>
        /// The list whose selected meter the box edits: the list that was entered or selected in last.
        /// </summary>
        protected StiMeterListBox SelectedListBox { get; private set; }
        #endregion

        #region Methods.Virtual
        /// <summary>
        /// Fills the editor's controls from the element.
        /// </summary>
        public virtual void ReadPropertiesFromElement()
        {
        }

        /// <summary>
        /// Writes the editor's controls into the element.
        /// </summary>
        public virtual void WritePropertiesToElement()
        {
        }

        /// <summary>
        /// Writes what the editor shows (the expression typed or picked in a menu) into the element.
        /// </summary>
        public virtual void SetSettingsFromEditorToElement()
        {
            WritePropertiesToElement();
        }

        /// <summary>
        /// Takes a change of a list of the editor (an item removed, all cleared) into the element.
        /// </summary>
        public virtual void ProcessElementChanging(StiElementChangedArgs args)
        {
            StiElementChangedProcessor.ProcessElementChanging(Element, args);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Redraws the element on the page (its data are read again for its new meters) and marks the report changed.
        /// </summary>
        public void RefreshElementView()
        {
            if (Report != null)
                Report.IsModified = true;

            Designer?.Refresh();
            Designer?.Builder?.Redraw();
        }

        /// <summary>
        /// Clears the highlights that a column dragged over the page leaves on its components.
        /// </summary>
        protected void ResetComponentHighlights()
        {
            var page = Element?.Page;
            if (page == null) return;

            page.GetComponents().ToList().ForEach(c => c.HighlightState = StiHighlightState.None);
            RefreshElementView();
        }

        /// <summary>
        /// Brings the dictionary forward, where the columns are dragged from into the editor's lists.
        /// </summary>
        protected void ActivateDictionaryPanel()
        {
            if (Designer != null)
                StiDictionaryPanelHelper.ActivatePanel(Designer);
        }

        /// <summary>
        /// Makes the list take a column or variable dragged from the dictionary: the call adds it to the element as its
        /// meter, the lists are read again and the new meter selected.
        /// </summary>
        protected StiMeterListBox TakeDroppedColumn(StiMeterListBox list, Action<IStiAppDataCell> add)
        {
            list.Designer = Designer;
            list.ElementsDragDrop += (sender, args) =>
            {
                var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
                if (cell == null) return;

                add(cell);
                Designer.PageView.ResetDragging();
                ReadPropertiesFromElement();
                list.SelectedMeterItem = list.LastItem();
                RefreshElementView();
            };
            return list;
        }

        /// <summary>
        /// Makes the list as high as its items (one item where only one is allowed or none is there, else
        /// one more than it holds for a column to be dropped below them).
        /// </summary>
        protected void SetListHeightFromCount(StiMeterListBox list, bool allowEmptyItem)
        {
            var count = list.AllowMultipleElements && allowEmptyItem ? list.Items.Count + 1 : list.Items.Count;
            list.Height = Math.Max(1, count) * list.ItemHeight + StiScaleUI.I2;
        }

        /// <summary>
        /// Adds below the editor's lists the box of the element's selection mode (One or Multi), which picks the viewer's
        /// one-pick or multi-pick control; a pick is written to the element and redrawn at once.
        /// </summary>
        protected void AddSelectionModeBox(IStiItemElement element)
        {
            var one = Loc.Get("PropertyEnum", "StiItemSelectionModeOne");
            var multi = Loc.Get("PropertyEnum", "StiItemSelectionModeMulti");

            var panel = new Stimulsoft.Controls.StiPanel { Dock = DockStyle.Bottom, Height = 36 };
            Controls.Add(panel);
            panel.Controls.Add(new StiLabel { Text = Loc.Get("PropertyMain", "SelectionMode"), Location = new Point(0, 14), Size = new Size(118, 21), TextAlign = ContentAlignment.MiddleLeft });
            var box = new StiComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(123, 12), Width = 197, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            box.Items.Add(one);
            box.Items.Add(multi);
            panel.Controls.Add(box);

            box.SelectedItem = element?.SelectionMode == StiItemSelectionMode.One ? one : multi;
            box.SelectedIndexChanged += (sender, args) =>
            {
                element.SelectionMode = (box.SelectedItem as string) == one ? StiItemSelectionMode.One : StiItemSelectionMode.Multi;
                RefreshElementView();
            };
        }
        #endregion

        #region Methods.Expression
        /// <summary>
        /// Adds above the lists the box of the selected meter's expression, as the combo box, date picker and tree
        /// view editors hold it: a typed expression is written into the meter, the button beside it pops up the
        /// element's expression menu (made anew for the selected list each time), the second button opens the
        /// expression editor, and the same menu is the lists' context menu.
        /// </summary>
        protected StiMultiEditBox AddExpressionBox(Func<StiMeterListBox, StiExpressionMenu> createMenu, params StiMeterListBox[] lists)
        {
            SelectedListBox = lists.FirstOrDefault();

            MenuExpression = new StiButtonItemX { AutoExpandOnClick = true, ImagePaddingHorizontal = 16, ImagePaddingVertical = 12, Name = "menuExpression" };
            MenuExpression.PopupOpen += (sender, args) => createMenu(SelectedListBox).CreateItems();

            var contextMenuBar = new StiContextMenuBarX { AntiAlias = true, Font = new Font("Arial", 9F), Stretch = true, TabStop = false, WrapItemsDock = true };
            contextMenuBar.Items.Add(MenuExpression);

            TextBoxField = new StiMultiEditBox { Dock = DockStyle.Top, ShowButton2 = true, ButtonBitmap2 = StiReportDesignImages.Actions.EditSmall() };
            TextBoxField.TextChanged += (sender, args) =>
            {
                var meter = SelectedListBox?.SelectedMeterItem?.Meter;
                if (LockRefresh || meter == null) return;

                meter.Expression = TextBoxField.Text;
                SelectedListBox.SetSelectedText(StiLabelHelper.GetLabel(meter));
                RefreshElementView();
            };
            TextBoxField.ButtonClick += (sender, args) =>
            {
                createMenu(SelectedListBox).CreateItems();

                var point = new Point(TextBoxField.Width, TextBoxField.Height + 1);
                if (StiLeftRightHandedHelper.IsLeftHanded)
                    point.X -= MenuExpression.PopupSize.Width;

                MenuExpression.Popup(TextBoxField.PointToScreen(point));
            };
            TextBoxField.ButtonClick2 += (sender, args) =>
            {
                if (StiTextEditor.EditDashboardExpression(Report, TextBoxField))
                    RefreshElementView();
            };

            foreach (var list in lists)
            {
                contextMenuBar.SetContextMenuEx(list, MenuExpression);
                list.Enter += (sender, args) => SelectListBox(list);
                list.MouseDown += (sender, args) => SelectListBox(list);
                list.ElementsSelectedChanged += (sender, args) => SelectListBox(list);
                list.ElementsChanged += (sender, args) => RefreshExpression();
            }

            Controls.Add(TextBoxField);
            Controls.Add(contextMenuBar);
            RefreshExpression();
            return TextBoxField;
        }

        /// <summary>
        /// Shows in the box the expression of the selected meter of the selected list.
        /// </summary>
        protected void RefreshExpression()
        {
            if (TextBoxField == null) return;

            LockRefresh = true;
            TextBoxField.Text = SelectedListBox?.SelectedMeterItem?.Meter?.Expression ?? string.Empty;
            LockRefresh = false;
        }

        private void SelectListBox(StiMeterListBox list)
        {
            SelectedListBox = list;
            RefreshExpression();
        }
        #endregion

        #region Methods.override
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            Designer?.Refresh();
        }
        #endregion

        public StiElementEditorForm() : this(null)
        {
        }

        public StiElementEditorForm(StiElement element)
        {
            Element = element;
        }
    }
}
