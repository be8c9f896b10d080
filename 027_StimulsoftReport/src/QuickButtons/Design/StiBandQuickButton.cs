/*
 * Provides a designer quick button for data bands, with a localized label and normal and selected
 * icons. On click it saves an undo step, then opens a modal band form for the given component on
 * the data source tab, and shows any exception instead of letting it propagate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiBandQuickButton : StiQuickButton
    {
        #region Properties
        public override string Name => StiLocalization.Get("Components", "StiDataBand");

        public override Image Image => StiReportDesignImages.QuickButtons.Band(StiImageSize.Normal, true);

        public override Image SelectedImage => StiReportDesignImages.QuickButtons.Band_Selected(StiImageSize.Normal, true);
        #endregion

        #region Methods
        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
        {
            try
            {
                // The undo point is saved before the form opens, so it holds the state from before
                // any edits made in the form.
                designer.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);
                using (var form = new StiBandForm(component, StiDataSelectionControl.StartTab.DataSource))
                {
                    // If the component, its report or the report's designer is null, the form is
                    // not made an owned form but is still shown.
                    component?.Report?.Designer?.AddOwnedForm(form);
                    form.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                StiExceptionProvider.Show(exception, false, null);
            }
        }
        #endregion

    }
}
