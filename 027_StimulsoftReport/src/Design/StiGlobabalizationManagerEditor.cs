/*
 * Drop-down property editor that lets a component pick one globalized name from its report's
 * globalization manager. EditValue builds a list box with a blank first entry plus the image or
 * text names. The list is shown through the Windows Forms editor service, and the selected string
 * is returned when the drop-down closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design
{
    public class StiGlobabalizationManagerEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Stored so the click handler can close the drop-down that EditValue opened.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a context instance the base style is used, so no drop-down button appears.
            if (context == null || context.Instance == null) return base.GetEditStyle(context);
            return UITypeEditorEditStyle.DropDown;
        }
        #endregion

        #region Handlers
        internal void ListBoxItems_DoubleClick(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
		}
        #endregion

        #region Methods.override
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null) return null;

            string originalValue = value as string;
            var component = context.Instance as StiComponent;
            // With several components selected, the instance is an array and only the first one is
            // used to find the report.
            if (component == null && context.Instance is object[] instances && instances.Length > 0)
                component = instances[0] as StiComponent;
            if (component == null) return originalValue;
            var gl = component.Report.GlobalizationManager as IStiGlobalizationManagerList;
            // If the report's manager does not expose name lists, the value is returned unchanged
            // and no drop-down is shown.
            if (gl == null) return originalValue;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            var listBoxItems = new StiListBox();
            // The blank first entry lets the user clear the value; choosing it returns an empty
            // string.
            listBoxItems.Items.Add(string.Empty);
            listBoxItems.BorderStyle = BorderStyle.None;
            listBoxItems.SelectedIndex = 0;		

            // Image components get image names; every other component type gets text names.
            var names = (component is StiImage) ? gl.GetImageGlobalizedNames() : gl.GetTextGlobalizedNames();
            listBoxItems.Items.AddRange(names);

            listBoxItems.SelectedItem = originalValue;
		
            listBoxItems.DoubleClick += ListBoxItems_DoubleClick;
            // A single click also closes the drop-down, so one click both selects and commits.
            listBoxItems.Click += ListBoxItems_DoubleClick;

            // Height fits every item but is capped at 300 scaled pixels: if ItemHeight were 20, 10
            // items give 200 px, while 25 items give 500 px, cut to 300.
            listBoxItems.Height = listBoxItems.ItemHeight * listBoxItems.Items.Count;
			if (listBoxItems.Height > StiScaleUI.I(300))
            {
                listBoxItems.Height = StiScaleUI.I(300);
            }
		
            // DropDownControl blocks until the drop-down closes, so SelectedItem below already
            // holds the user's choice.
            edSvc.DropDownControl(listBoxItems);

            return listBoxItems.SelectedItem as string;
        }
        #endregion
    }
}
