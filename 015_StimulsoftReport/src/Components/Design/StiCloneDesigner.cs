#region Using directives

using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Класс, предназначенный для создания специфичного диалога редактирования свойств копий компонентов.
	/// </summary>
	public class StiCloneDesigner : StiComponentDesigner
	{
		#region Methods
		/// <summary>
		/// Вызывает диалоговое окно компонента.
		/// </summary>
		/// <param name="component">компонент, для которого будет вызван диалоговое окно.</param>
		public override DialogResult Design(StiComponent component)
		{
			// Opens the container selection dialog, made owned by the report designer when there
			// is one, and refreshes the designer after it closes.
			using (StiContainerSelectForm form = new StiContainerSelectForm(component))
			{				
				if (component != null && component.Report != null && component.Report.Designer != null)
				{
					component.Report.Designer.AddOwnedForm(form);
				}

                // A component with no page is given the current designer page before the dialog
                // opens.
                if (component.Page == null)
                {
                    component.Page = Designer.Report.GetCurrentPage();
                }

				form.ShowDialog();
				Designer.Refresh();

                return form.DialogResult;
			}
		}
		#endregion

		public StiCloneDesigner(StiDesigner designer) : base(designer)
		{
		}
    }
}
