using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        /// <summary>
        /// Opens the editors of the dictionary's items away from the dictionary panel's tree (the AI
        /// assistant's commands name the item); each item is selected in the panel's tree afterwards.
        /// </summary>
        public static class Dictionary
        {
            /// <summary>
            /// Selects the variable in the dictionary's tree and opens the panel's editor of it.
            /// </summary>
            public static void InvokeVariableEdit(StiDictionaryPanelService dictionaryService, StiVariable variable, StiDesignerControl designer)
            {
                if (variable == null || dictionaryService == null)
                    return;

                dictionaryService.EditItem(variable);
            }

            /// <summary>
            /// Opens the user function's editor; OK saves one undo point and rebuilds the dictionary.
            /// </summary>
            public static void InvokeUserFunctionEdit(StiDictionaryPanelService dictionaryService, StiUserFunction userFunction, StiDesignerControl designer)
            {
                if (userFunction == null || dictionaryService == null)
                    return;

                using (var form = new StiUserFunctionEditorForm(designer.Report, userFunction, true))
                {
                    designer.AddOwnedForm(form);
                    if (form.ShowDialog() != DialogResult.OK)
                        return;
                }

                designer.UndoRedoSave(StiLocalization.Get("UserFunctionEditor", "UserFunctionEdit"));
                dictionaryService.BuildDictionary();
                dictionaryService.DictionaryControl.SelectNodeByTag(userFunction);
            }

            /// <summary>
            /// Opens the resource's editor on its content; OK writes its name, alias, kind, content and
            /// availability in the viewer back, saves one undo point and rebuilds the dictionary.
            /// </summary>
            public static void InvokeResourceEdit(StiDictionaryPanelService dictionaryService, StiResource resource, StiDesignerControl designer)
            {
                if (resource == null || dictionaryService == null)
                    return;

                using (var form = new StiResourceEditForm(designer.Report, true, resource.Type, resource.Content))
                {
                    designer.AddOwnedForm(form);
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ResourceEdit"));
                    form.textBoxName.Text = resource.Name;
                    form.textBoxAlias.Text = resource.Alias;
                    form.checkBoxAvailableInTheViewer.Checked = resource.AvailableInTheViewer;
                    if (form.ShowDialog() != DialogResult.OK)
                        return;

                    designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceEdit"));
                    resource.Name = form.textBoxName.Text;
                    resource.Alias = form.textBoxAlias.Text;
                    resource.Type = form.ResourceType;
                    resource.Content = form.Content;
                    resource.AvailableInTheViewer = form.checkBoxAvailableInTheViewer.Checked && form.checkBoxAvailableInTheViewer.Enabled;
                }

                dictionaryService.BuildDictionary();
                dictionaryService.DictionaryControl.SelectNodeByTag(resource);
            }
        }
    }
}
