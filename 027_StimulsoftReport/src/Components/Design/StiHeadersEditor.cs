/*
 * Offers a drop-down list of checkboxes for editing a semicolon-separated list of header names on
 * a hierarchical band. EditValue parses the current string into a set and asks
 * StiDataBandV2Builder to find the band's headers. It then shows one checkbox per header,
 * pre-checked when the header's name is already in the string. After the drop-down closes, it
 * joins the checked names back with ';' and resets the builder's headers.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Collections;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components.Design
{
	public class StiHeadersEditor : UITypeEditor
	{
		#region Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
		}

        /// <summary>
        /// Filled on each EditValue call from the service provider and used only to show the
        /// drop-down panel.
        /// </summary>
        IWindowsFormsEditorService edSvc;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            if (context == null || context.Instance == null || provider == null) return null;
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            string[] arr = ((string)value).Split(new char[] { ';' });
            Hashtable headers = new Hashtable();
            foreach (string str in arr)
            {
                string s = str.Trim();
                // Name maps to itself, so the table works as a set: repeated names collapse and
                // lookup by header name finds them.
                headers[s] = s;
            }

            StiHierarchicalBand hierarchicalBand = context.Instance as StiHierarchicalBand;
            StiDataBandV2Builder builder = new StiDataBandV2Builder();
            // Fills hierarchicalBand.DataBandInfoV2.Headers, which the loop below reads;
            // ResetHeaders at the end pairs with this call.
            builder.FindHeaders(hierarchicalBand);

            Stimulsoft.Controls.StiPanel panel = new Stimulsoft.Controls.StiPanel() { Width = StiScaleUI.XXI(220), Height = StiScaleUI.YYI(60) };

            int index = 0;
            foreach (StiHeaderBand header in hierarchicalBand.DataBandInfoV2.Headers)
            {
                // Names in the incoming string that match no header get no checkbox, so they are
                // absent from the returned value.
                Stimulsoft.Controls.StiCheckBox box = new Stimulsoft.Controls.StiCheckBox() { Text = header.Name, Checked = headers[header.Name] != null };
                box.SetBounds(StiScaleUI.I12, StiScaleUI.I12 + index * StiScaleUI.YYI(28), StiScaleUI.XXI(200), StiScaleUI.YYI(24));
                panel.Controls.Add(box);
                index++;
            }

            // Sizes the panel to its boxes: with 3 headers it is 3*28+24 = 108 scaled units high.
            panel.Height = panel.Controls.Count * StiScaleUI.I(28) + StiScaleUI.I(24);

            // Blocks until the drop-down closes, so the checkbox states read next are the user's
            // final choices.
            edSvc.DropDownControl(panel);

            StringBuilder sb = new StringBuilder();
            foreach (Stimulsoft.Controls.StiCheckBox box in panel.Controls)
            {
                if (box.Checked)
                {
                    // The separator goes only between names, so checking A and C gives "A;C", and
                    // checking nothing returns an empty string.
                    if (sb.Length == 0)
                        sb.Append(box.Text);

                    else
                    {
                        sb.Append(";");
                        sb.Append(box.Text);
                    }
                }
            }

            builder.ResetHeaders(hierarchicalBand);

            return sb.ToString();
		}
		#endregion
	}
}
