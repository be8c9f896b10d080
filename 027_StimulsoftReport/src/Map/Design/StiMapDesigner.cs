/*
 * Opens a map editing window from the report designer without blocking it, and reactivates the
 * designer's main form when that window closes.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Report.Map.Design
{
	/// <summary>
	/// Represents the designer used to create a map.
	/// </summary>        
	public class StiMapDesigner : StiComponentDesigner
    {

        #region Methods
        /// <summary>
        /// Returns OK once the window is shown, before any editing happens, because the window is
        /// modeless.
        /// </summary>
        public override DialogResult Design(StiComponent component)
        {
            var form = new StiMapDesignerForm((Maps.StiMap)component);
            // Skipped when the report or its designer is null, in which case the window is left
            // unowned.
            component?.Report?.Designer?.AddOwnedForm(form);
            form.FormClosed += SelectForm_FormClosed;
            form.Show();

            return DialogResult.OK;
        }

        private void SelectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reactivation only happens when the designer's control is a StiDesignerControl.
            if (this.Designer?.DesignerControl is StiDesignerControl)
            {
                var frm = (this.Designer.DesignerControl as StiDesignerControl).FindForm();
                frm?.Activate();
            }
        }

        #endregion

        #region Constructors
        public StiMapDesigner(IStiDesignerBase designer)
			: base(designer)
		{
		}

		#endregion
	}

}
