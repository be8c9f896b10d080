/*
 * Expression brush editor type inheriting all behaviour from StiBrushEditor.
 */
using Stimulsoft.Base.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiExpressionBrushEditor : StiBrushEditor
    {
    }
}
