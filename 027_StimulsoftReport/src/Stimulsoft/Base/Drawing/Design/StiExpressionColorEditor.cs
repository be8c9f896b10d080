/*
 * Expression color editor type inheriting all behaviour from StiColorEditor.
 */
using System.Windows.Forms;
using System.Drawing.Design;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiExpressionColorEditor : StiColorEditor
    {
    }
}
