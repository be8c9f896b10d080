/*
 * A drop-down property editor that lets the user pick a type from the list returned by
 * StiTypeWrapper.GetTypeWrappers. EditValue stores the editor service in a field and fills a list
 * box. It preselects the entry whose Type equals the current value and opens the list as a
 * drop-down. After a click or double-click closes it, EditValue returns the Type of the selected
 * wrapper.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Controls;

namespace Stimulsoft.Base.Design
{
    public class StiTypeEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Shared between EditValue and the click handler so the handler can close the drop-down
        /// that EditValue opened.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        internal void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.edSvc.CloseDropDown();
        }
        #endregion

        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null) return base.GetEditStyle(context);

            return UITypeEditorEditStyle.DropDown;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var types = StiTypeWrapper.GetTypeWrappers();

            var listBox = new StiListBox
            {
                Height = StiScaleUI.I(300),
                Width = StiScaleUI.I(100),
                BorderStyle = BorderStyle.None
            };

            int ind = 0;
            // Stays 0 when no wrapper's Type matches the value, so the first entry is preselected.
            int selectInd = 0;
            foreach (StiTypeWrapper wrap in types)
            {
                if (wrap.Type == (Type)value)
                {
                    selectInd = ind;
                    break;
                }
                ind++;
            }

            listBox.Items.AddRange(types);
            listBox.SelectedIndex = selectInd;
            listBox.DoubleClick += ListBox_DoubleClick;
            // A single click also closes the drop-down, so one click commits the choice.
            listBox.Click += ListBox_DoubleClick;

            this.edSvc.DropDownControl(listBox);

            // Read only after DropDownControl returns, which happens once the drop-down has been
            // closed.
            return ((StiTypeWrapper)listBox.SelectedItem).Type;
        }
        #endregion
    }
}
