/*
 * Opens the rich-text editor when the designer asks to design a component. Design reads the text
 * value through IStiText, lets StiRichTextEditor.EditText change it by reference, and writes it
 * back only on OK.
 */
#region Using directives

using System.Drawing.Design;
using System.Resources;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Printing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.Editors;

#endregion

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Summary description for StiRichTextDesigner.
    /// </summary>
    public class StiRichTextDesigner : StiComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            string text = ((IStiText)component).Text.Value;
            // The edited text comes back through the ref argument; on Cancel it is discarded and
            // the component keeps its old value, while the dialog result is still passed to the
            // caller.
            DialogResult result = StiRichTextEditor.EditText(component.Report, ref text, true);
            if (result == DialogResult.OK)
            {
                ((IStiText)component).Text.Value = text;
            }
            return result;
        }
        #endregion

        #region Constructors
        public StiRichTextDesigner(StiDesigner designer) :
            base(designer)
        {
        }
        #endregion
    }
}
