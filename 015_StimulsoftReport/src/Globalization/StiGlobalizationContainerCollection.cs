using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The localized strings of a report, one container for each culture.
    /// </summary>
    public class StiGlobalizationContainerCollection : CollectionBase
    {
        #region Fields
        private StiReport report;
        #endregion

        #region Methods
        public void Add(StiGlobalizationContainer container)
        {
            List.Add(container);
        }

        public StiGlobalizationContainer this[int index]
        {
            get
            {
                return (StiGlobalizationContainer)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiGlobalizationContainer this[string cultureName]
        {
            get
            {
                foreach (StiGlobalizationContainer container in List)
                {
                    if (container.CultureName == cultureName) return container;
                }
                return null;
            }
        }

        public List<StiGlobalizationContainer> ToList()
        {
            return List.Cast<StiGlobalizationContainer>().ToList();
        }

        /// <summary>
        /// Moves the strings kept for a component under its old name to its new name, in each culture (the designer
        /// renames a component).
        /// </summary>
        public void RenameComponent(StiComponent component, string oldName, string newName)
        {
            var prefix = oldName + ".";
            foreach (StiGlobalizationContainer container in List)
            {
                foreach (StiGlobalizationItem item in container.Items)
                {
                    if (item.PropertyName.StartsWith(prefix, System.StringComparison.Ordinal))
                        item.PropertyName = newName + "." + item.PropertyName.Substring(prefix.Length);
                }
            }
        }

        /// <summary>
        /// Adds to each culture the strings of the report that it does not hold yet.
        /// </summary>
        public void FillItemsFromReport()
        {
            foreach (StiGlobalizationContainer container in List)
                container.FillItemsFromReport(report);
        }

        /// <summary>
        /// Removes from each culture the strings whose component or property the report no longer has.
        /// </summary>
        public void RemoveUnlocalizedItemsFromReport()
        {
            var names = new HashSet<string>();
            foreach (StiComponent component in report.GetComponents())
            {
                var provider = component as IStiGlobalizationProvider;
                if (provider == null) continue;

                foreach (var propertyName in provider.GetAllStrings())
                    names.Add($"{component.Name}.{propertyName}");
            }

            foreach (StiGlobalizationContainer container in List)
            {
                for (var index = container.Items.Count - 1; index >= 0; index--)
                {
                    if (!names.Contains(container.Items[index].PropertyName))
                        container.Items.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Sets the strings of the report to those of the culture; nothing changes when the report holds no such culture.
        /// </summary>
        public void LocalizeReport(string cultureName)
        {
            this[cultureName]?.LocalizeReport(report);
        }
        #endregion

        public StiGlobalizationContainerCollection(StiReport report)
        {
            this.report = report;
        }
    }
}
