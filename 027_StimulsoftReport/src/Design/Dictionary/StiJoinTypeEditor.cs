/*
 * Provides a drop-down editor for a StiDataJoinType property. EditValue fills a list with the four
 * localized join names and preselects the current value's name. It then blocks in the editor
 * service until a click or double-click closes the drop-down. The chosen string is mapped back to
 * the enum, with Left as the fallback.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiJoinTypeEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Set on each EditValue call and read by the click handler, so the handler only works
        /// while a drop-down opened by EditValue is showing.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);

            return UITypeEditorEditStyle.DropDown;
        }

        protected void ListBox_DoubleClick(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returns null rather than the incoming value when there is no context, instance or
            // provider.
            if (context == null || context.Instance == null || provider == null)
                return null;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            var listBox = new StiListBox { BorderStyle = BorderStyle.None };
            listBox.Items.Add(Loc.GetEnum("StiDataJoinTypeLeft"));
            listBox.Items.Add(Loc.GetEnum("StiDataJoinTypeInner"));
            listBox.Items.Add(Loc.GetEnum("StiDataJoinTypeFull"));
            listBox.Items.Add(Loc.GetEnum("StiDataJoinTypeRight"));
            // The incoming value is the enum, so its localized name is selected.
            if (value is StiDataJoinType) listBox.SelectedItem = Loc.GetEnum("StiDataJoinType" + value);
            // Sized to three rows, so one of the four entries is reached by scrolling.
            listBox.Height = listBox.ItemHeight * 3;
            listBox.DoubleClick += ListBox_DoubleClick;
            // A single click also closes the drop-down, so choosing an item needs only one click.
            listBox.Click += ListBox_DoubleClick;

            // Blocks until the drop-down closes; the selection is read only after that.
            edSvc.DropDownControl(listBox);
            // Matching is by localized text, so an empty selection or any other item falls through
            // to Left.
            if (listBox.SelectedItem as string == Loc.GetEnum("StiDataJoinTypeInner"))
                return StiDataJoinType.Inner;

            if (listBox.SelectedItem as string == Loc.GetEnum("StiDataJoinTypeFull"))
                return StiDataJoinType.Full;

            if (listBox.SelectedItem as string == Loc.GetEnum("StiDataJoinTypeRight"))
                return StiDataJoinType.Right;
            
            return StiDataJoinType.Left;
        }
        #endregion
    }
}
