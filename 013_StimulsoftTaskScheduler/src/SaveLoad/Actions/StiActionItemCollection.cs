/*
 * Holds a task's ordered actions and stores them as one JSON object whose keys are the positions
 * "0", "1" and so on. Loading reads each entry's ActionType string to pick the concrete class,
 * then lets that instance read the rest of its own fields.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    public sealed class StiActionItemCollection : List<StiActionItem>
    {
        #region Methods
        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();

            var index = 0;
            foreach (var item in this)
            {
                jObject.AddPropertyJObject(index.ToString(), item.SaveToJsonObject());
                index++;
            }
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Entries are taken in document order and their keys are ignored; loaded items are
            // appended, so the collection keeps anything already in it.
            foreach (var property in jObject.Properties())
            {
                var subJObject = (JObject)property.Value;
                var type = subJObject.Properties().FirstOrDefault(x => x.Name == "ActionType").Value.ToObject<string>();
                StiActionItem item = null;
                switch (type)
                {
                    case "RunReport":
                        item = new StiRunReportActionItem();
                        break;

                    case "SendEmail":
                        item = new StiSendEmailActionItem();
                        break;
                }

                // An ActionType other than RunReport or SendEmail leaves item null, so that entry
                // is skipped without error.
                if (item != null)
                {
                    item.LoadFromJsonObject(subJObject);
                    this.Add(item);
                }
            }
        }
        #endregion
    }
}
