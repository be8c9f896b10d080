/*
 * Describes an action that sends an email with a subject, body, recipient list and attached file
 * list. It writes these into a JSON object tagged SendEmail and reads them back by property name,
 * ignoring names it does not know.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    public class StiSendEmailActionItem : StiActionItem
    {
        #region Properties
        /// <summary>
        /// No initializer, so To stays null until set or loaded; the same holds for Files.
        /// </summary>
        public List<string> To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> Files { get; set; }

        public override StiActionItemType ActionType => StiActionItemType.SendEmail;
        #endregion

        #region Methods
        public override string ToString()
        {
            return "Send Email";
        }

        /// <summary>
        /// The ActionType entry is what StiActionItemCollection matches against "SendEmail" to
        /// recreate this class when loading.
        /// </summary>
        public override JObject SaveToJsonObject()
        {
            var jObject = new JObject();
            jObject.AddPropertyEnum("ActionType", this.ActionType);
            jObject.AddPropertyListString("To", To);
            jObject.AddPropertyStringNullOrEmpty("Subject", Subject);
            jObject.AddPropertyStringNullOrEmpty("Body", Body);
            jObject.AddPropertyListString("Files", Files);
            return jObject;
        }

        /// <summary>
        /// A property missing from the JSON keeps its current value, so To and Files remain null on
        /// a fresh instance when their keys are absent.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "To":
                        this.To = StiJsonReportObjectHelper.DeserializeListString(property);
                        break;

                    case "Subject":
                        this.Subject = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Body":
                        this.Body = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Files":
                        this.Files = StiJsonReportObjectHelper.DeserializeListString(property);
                        break;
                }
            }
        }
        #endregion
    }
}
