using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class Borders
        {
            /// <summary>
            /// The commands of the borders have nothing to work on without a report or while an in-place editor
            /// is open.
            /// </summary>
            private static bool IsNotAvailable(StiDesignerControl designer)
            {
                return designer.Report == null || StiInplaceDesigner.IsEditorActivated;
            }

            /// <summary>
            /// Opens the editor of the border with the border of the selected component and gives the edited
            /// sides, color, size and style to all selected components with a border.
            /// </summary>
            public static void InvokeBordersDialog(StiDesignerControl designer)
            {
                try
                {
                    if (IsNotAvailable(designer)) return;

                    var comps = designer.Report.GetCurrentPage().GetSelectedComponents().ToList().OfType<IStiBorder>().ToList();
                    if (comps.Count == 0) return;

                    var border = comps[0].Border;
                    var simple = new StiSimpleBorder { Side = border.Side, Color = border.Color, Size = border.Size, Style = border.Style };

                    using (var form = new StiSimpleBorderEditorForm(simple))
                    {
                        designer.AddOwnedForm(form);
                        if (form.ShowDialog() != DialogResult.OK) return;

                        simple = form.Border;
                        StiActions.Font.Apply<IStiBorder>(designer, StiLocalization.Get("PropertyMain", "Borders"), c =>
                        {
                            var newBorder = (StiBorder)c.Border.Clone();
                            newBorder.Side = simple.Side;
                            newBorder.Color = simple.Color;
                            newBorder.Size = simple.Size;
                            newBorder.Style = simple.Style;
                            c.Border = newBorder;
                        });
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }
    }
}
