using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The localized strings of a report for one culture: each component that gives strings
    /// (IStiGlobalizationProvider) has an item for each of its strings.
    /// </summary>
    public class StiGlobalizationContainer
    {
        #region Properties
        [StiSerializable]
        [DefaultValue("")]
        public string CultureName { get; set; } = string.Empty;

        [StiSerializable(StiSerializationVisibility.List)]
        public StiGlobalizationItemsCollection Items { get; set; } = new StiGlobalizationItemsCollection();
        #endregion

        #region Methods
        private static string GetItemName(StiComponent component, string propertyName)
        {
            return $"{component.Name}.{propertyName}";
        }

        /// <summary>
        /// Adds an item for each string of the report's components that has none yet; its text is
        /// the string the component holds now.
        /// </summary>
        public void FillItemsFromReport(StiReport report)
        {
            foreach (StiComponent component in report.GetComponents())
            {
                var provider = component as IStiGlobalizationProvider;
                if (provider == null) continue;

                foreach (var propertyName in provider.GetAllStrings())
                {
                    var name = GetItemName(component, propertyName);
                    if (Items[name] == null)
                        Items.Add(new StiGlobalizationItem(name, provider.GetString(propertyName)));
                }
            }
        }

        /// <summary>
        /// Sets the strings of the report's components to the texts of this culture.
        /// </summary>
        public void LocalizeReport(StiReport report)
        {
            foreach (StiComponent component in report.GetComponents())
            {
                var provider = component as IStiGlobalizationProvider;
                if (provider == null) continue;

                foreach (var propertyName in provider.GetAllStrings())
                {
                    var item = Items[GetItemName(component, propertyName)];
                    if (item != null)
                        provider.SetString(propertyName, item.Text);
                }
            }
        }

        public override string ToString()
        {
            return CultureName;
        }
        #endregion

        public StiGlobalizationContainer()
        {
        }

        public StiGlobalizationContainer(string cultureName)
        {
            this.CultureName = cultureName;
        }
    }
}
