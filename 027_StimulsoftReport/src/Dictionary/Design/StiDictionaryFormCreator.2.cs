/*
 * Creates the variable editor form from a settable type, so a host can supply its own form by
 * assigning DefaultVariableEditorForm.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Dictionary;
using System;


namespace Stimulsoft.Report.Dictionary.Design
{
    public static class StiDictionaryFormCreator
    {
        public static Type DefaultVariableEditorForm { get; set; } = typeof(StiVariableEditForm);

        public static IStiVariableEditForm CreateVariableEditorForm(StiReport report, StiVariable variable, bool isEditMode)
        {
            // The type is built with report, variable and edit-flag arguments, and any result not
            // implementing IStiVariableEditForm becomes null.
            return StiActivator.CreateObject(DefaultVariableEditorForm, new object[] { report, variable, isEditMode }) as IStiVariableEditForm;
        }
    }
}
