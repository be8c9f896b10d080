using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// A group of components taken from a page (the selected ones) to be put on a page again: the designer's
    /// clipboard holds a group as text (a header line, then the components in JSON).
    /// </summary>
    public class StiGroup
    {
        #region Properties
        /// <summary>
        /// Gets the components of the group.
        /// </summary>
        public StiComponentsCollection Components { get; } = new StiComponentsCollection();

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a group of copies of the selected components of the page (a selected container brings its
        /// components with it).
        /// </summary>
        public static StiGroup GetGroupFromPage(StiPage page)
        {
            var group = new StiGroup();
            var selected = page.GetSelectedComponents().ToList();

            foreach (var comp in selected)
            {
                // A component whose container is selected too goes with its container.
                if (selected.Any(c => c != comp && c is StiContainer cont && cont.GetComponents().ToList().Contains(comp)))
                    continue;

                var clone = (StiComponent)comp.Clone();
                clone.ClientRectangle = comp.ComponentToPage(comp.ClientRectangle);
                group.Components.Add(clone);
            }
            return group;
        }

        /// <summary>
        /// Returns the group as text: the header on the first line, then the components.
        /// </summary>
        public string ToString(string header)
        {
            var components = new JArray(Components.ToList().Select(c => c.SaveToJsonObject(StiJsonSaveMode.Report)));
            return header + Environment.NewLine + components.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Reads a group from text that ToString made with the same header; other text throws.
        /// </summary>
        public static StiGroup CreateFromString(string text, string header)
        {
            using (var reader = new StringReader(text ?? string.Empty))
            {
                if (reader.ReadLine() != header)
                    throw new FormatException("The text holds no group of components.");

                // The components are read as the components of a container, as a template reads them.
                var items = new JObject();
                var index = 0;
                foreach (var item in JArray.Parse(reader.ReadToEnd()).OfType<JObject>())
                    items[(index++).ToString()] = item;

                var holder = new StiContainer();
                holder.LoadFromJsonObject(new JObject { ["Components"] = items });

                var group = new StiGroup();
                foreach (var comp in holder.Components.ToList())
                {
                    holder.Components.Remove(comp);
                    group.Components.Add(comp);
                }
                return group;
            }
        }

        /// <summary>
        /// Returns the components of the group.
        /// </summary>
        public StiComponentsCollection GetComponents()
        {
            return Components;
        }

        /// <summary>
        /// Puts the components of the group on the page (each into the container under it, as a band), selected and
        /// with names not yet taken in its report.
        /// </summary>
        public void InsertIntoPage(StiPage page)
        {
            page.ResetSelection();
            foreach (StiComponent comp in Components)
            {
                page.Components.Add(comp);
                comp.Page = page;
                comp.Report = page.Report;

                var all = comp is StiContainer cont ? cont.GetComponents().ToList().Prepend(comp) : new[] { comp };
                foreach (var item in all)
                {
                    item.Page = page;
                    item.Report = page.Report;
                    if (page.Report != null && !StiNameCreation.IsValidName(page.Report, item.Name))
                        item.Name = StiNameCreation.CreateName(page.Report, StiNameCreation.GenerateName(item));
                }
                Tools.StiSelectToolService.PlaceInContainer(comp);
                comp.Select();
            }
        }
        #endregion
    }
}
