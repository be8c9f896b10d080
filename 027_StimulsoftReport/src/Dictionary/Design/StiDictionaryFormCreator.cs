/*
 * Creates the variable editor form from a replaceable type. DefaultVariableEditorForm is
 * instantiated with the report, the variable and the edit-mode flag, and the "as" cast yields null
 * if that type does not implement IStiVariableEditForm.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Dictionary;

namespace Stimulsoft.Report.Dictionary.Design
{
    public static class StiDictionaryFormCreator
    {
        public static IStiVariableEditForm CreateVariableEditorForm(StiReport report, StiVariable variable, bool isEditMode)
        {
            return StiActivator.CreateObject(
                DefaultVariableEditorForm,
                new object[] { report, variable, isEditMode }
                ) as IStiVariableEditForm;
        }

        public static Type DefaultVariableEditorForm { get; set; } = typeof(Report.Design.Dictionary.StiVariableEditForm);
    }
}
