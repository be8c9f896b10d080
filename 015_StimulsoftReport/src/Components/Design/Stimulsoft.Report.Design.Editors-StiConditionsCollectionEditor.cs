/*
 * Supplies a modal property-grid editor for the conditions of report components. EditValue takes
 * the component from the descriptor context, using the first element when the context holds an
 * array of selected components. It saves an undo step in the report designer and opens
 * StiConditionsEditorForm on that component's conditions collection. When the dialog ends with OK
 * and several components were selected, each of the others receives a clone of the first
 * component's collection.
 */
#region Using directives

using System;
using System.Data;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Summary description for StiConditionsCollectionEditor.
	/// </summary>
	public class StiConditionsCollectionEditor : UITypeEditor
	{
        #region Methods.overided
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// A modal dialog is offered only when there is a component instance to edit; otherwise
			// the base style is used, which for UITypeEditor is None, so no editor button appears.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}

			return base.GetEditStyle (context);
		}

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
            StiComponent comp = null;
            Array comps = null;
            // A multi-selection arrives as an array, and its first element is the component whose
            // conditions are shown; with A, B and C selected, only A's collection is opened in the
            // form.
            if (context.Instance is Array)
            {
                comps = context.Instance as Array;
                comp = comps.GetValue(0) as StiComponent;
            }
            else
            {
                comp = context.Instance as StiComponent;
            }

            if (comp != null)
			{
                // Requires the component to implement IStiConditions; the cast throws
                // InvalidCastException otherwise.
                StiConditionsCollection conditions = ((IStiConditions)comp).Conditions;
                using (StiConditionsEditorForm form = new StiConditionsEditorForm(comp.Report, conditions))
				{
                    // The undo snapshot is taken before the dialog opens so the state before
                    // editing can be restored, and the dialog is registered as owned by the
                    // designer form; both steps are skipped when there is no report or no
                    // designer.
                    if (comp != null && comp.Report != null && comp.Report.Designer != null)
                    {
                        comp.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"));
                        comp.Report.Designer.AddOwnedForm(form);
                    }
					if (form.ShowDialog() == DialogResult.OK)
					{
                        if (comps != null)
                        {
                            // On OK every selected component is given a copy of the first component's
                            // collection, so each keeps its own instance afterwards.
                            foreach (StiComponent resComp in comps)
                            {
                                // The first component already holds the edited collection, so it
                                // is not given a clone of itself.
                                if (resComp == comp) continue;
                                resComp.Conditions = (StiConditionsCollection)((IStiConditions)comp).Conditions.Clone();
                            }
                        }
                        return ((IStiConditions)comp).Conditions;
					}
                    // On cancel the same collection object is returned as on OK, so the property
                    // value is the component's current collection either way.
                    return ((IStiConditions)comp).Conditions;
				}

			}
            // Reached when the instance is neither a component nor an array whose first element is
            // one; the property keeps its current value.
            return Value;
        }
        #endregion
    }
}
