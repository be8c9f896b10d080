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
