using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Items.Settings;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    /// <summary>
    /// The form: its pages with their elements, the form-wide settings and the additional fields.
    /// A form is kept in a report file as the report's only page (a form container); saved alone it
    /// is a JSON object.
    /// </summary>
    public sealed class StiForm : StiFormItem
    {
        #region Serialization
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Guid), Guid);
            objectToSaveInto.WriteString(nameof(VersionKey), VersionKey);
            objectToSaveInto.WriteFormObject(nameof(Settings), Settings);
            objectToSaveInto.WriteListOfStiFormObjects(nameof(AdditionalFields), AdditionalFields);
            objectToSaveInto.WriteListOfStiFormObjects(nameof(Pages), Pages);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Guid):
                        Guid = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(VersionKey):
                        VersionKey = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(Settings):
                        Component<StiItemComponent<StiFormSettingsItem>>().Child.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(AdditionalFields):
                        using (GetSingleChange())
                        {
                            AdditionalFields.Clear();
                            foreach (var field in objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiAdditionalField>(propertyName))
                                AdditionalFields.Add(field);
                        }
                        break;

                    case nameof(Pages):
                        using (GetSingleChange())
                        {
                            Pages.Clear();
                            foreach (var page in objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiFormPage>(propertyName))
                                Pages.Add(page);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The form alone, as a JSON string.
        /// </summary>
        public string SaveFormOnlyToJsonString()
        {
            return new StiJsonSerializedObject(this).JObject.ToString();
        }

        public void LoadFormOnlyFromJsonString(string formJson)
        {
            LoadFromSerializedObject(new StiJsonSerializedObject(formJson));
        }

        /// <summary>
        /// The form as a report file (JSON): a report whose only page is the form container.
        /// </summary>
        public string SaveToString()
        {
            var report = new StiJsonSerializedObject(new JObject());
            report.WriteStiFormIntoReport(this);
            return report.JObject.ToString();
        }

        public byte[] SaveToByteArray()
        {
            return Encoding.UTF8.GetBytes(SaveToString());
        }

        /// <summary>
        /// Loads the form from a report file (JSON) that holds it as its form container.
        /// </summary>
        public void LoadFromString(string reportJson)
        {
            LoadFromSerializedObject(new StiJsonSerializedObject(reportJson).ReadSerializedStiFormFromReport());
        }

        /// <summary>
        /// All elements of all pages; the elements inside a panel come before the panel.
        /// </summary>
        public List<StiFormElement> GetAllItems()
        {
            return Pages.SelectMany(page => page.AllElements).ToList();
        }

        /// <summary>
        /// A new form with one empty page.
        /// </summary>
        public static StiForm GetEmpty()
        {
            var form = new StiForm();
            form.Pages.Add(new StiFormPage());
            return form;
        }
        #endregion

        #region Properties
        public IList<StiFormPage> Pages => Component<StiItemListComponent<StiFormPage>>();

        public IList<StiAdditionalField> AdditionalFields => Component<StiItemListComponent<StiAdditionalField>>();

        public StiFormSettingsItem Settings => Component<StiItemComponent<StiFormSettingsItem>>().Child;

        public string Guid
        {
            get => Component<StiGuidComponent>().GuidString;
            set => Component<StiGuidComponent>().GuidString = value;
        }

        public string VersionKey
        {
            get => Component<StiVersionKeyComponent>().Value;
            set => Component<StiVersionKeyComponent>().Value = value;
        }
        #endregion

        #region Constructors
        public StiForm()
        {
            Register(new StiItemListComponent<StiFormPage>(this, nameof(Pages)));
            Register(new StiItemListComponent<StiAdditionalField>(this, nameof(AdditionalFields)));
            Register(new StiItemComponent<StiFormSettingsItem>(this, new StiFormSettingsItem()));
            Register(new StiGuidComponent());
            Register(new StiVersionKeyComponent(string.Empty));
            Register(new StiNamedItemValuesComponent());
        }
        #endregion
    }
}
