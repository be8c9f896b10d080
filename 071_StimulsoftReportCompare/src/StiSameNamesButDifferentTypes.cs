/*
 * Detects a component in the first report whose name is used by a component of a different runtime
 * type in the second report. ProcessCompare stores its arguments on this instance and lets Compare
 * search every page of the second report. It returns a new instance pairing the two components, or
 * null when no conflict exists. Entries carry a High status, and the message reads each report
 * name from the component itself.
 */
namespace Stimulsoft.Report.Compare
{
    public class StiSameNamesButDifferentTypes : StiComponentCompare
    {
        #region Properties.Get
        private Components.StiComponent Component1
        {
            get
            {
                return this.Element1 as Components.StiComponent;
            }
        }

        private Components.StiComponent Component2
        {
            get
            {
                return this.Element2 as Components.StiComponent;
            }
        }
        #endregion

        #region Properties.Override
        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiSameNamesButDifferentTypesShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Report names come from each component's Report property, so the message works
                // even though the returned entry has no Report1 or Report2 set.
                return string.Format(
                    Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiSameNamesButDifferentTypesLong"),
                    this.Component1.Name, 
                    this.Component1.Report.ReportName,
                    this.Component1.GetType(), 
                    this.Component2.Report.ReportName, 
                    this.Component2.GetType());
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.SameNamesButDifferent;
            }
        }

        public override string Comment
        {
            get
            {
                // Formatting an empty template yields an empty string, so this entry has no
                // comment text.
                return string.Format("", string.Empty);
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.High;
            }
        }
        #endregion

        /// <summary>
        /// Treats Element2 as the second report's page collection and walks each page's components
        /// in order. It returns the first one whose name equals component1's (ordinal) but whose
        /// runtime type differs, or null if none does. Example: "Text1" as a text in report1 and
        /// "Text1" as an image in report2 returns the image.
        /// </summary>
        private Components.StiComponent Compare()
        {
            Components.StiPagesCollection pages2 = this.Element2 as Components.StiPagesCollection;
            Components.StiComponent component1 = this.Element1 as Components.StiComponent;
            //для каждой страницы ищем этот компонент
            foreach (Components.StiPage page2 in pages2)
            {
                foreach (Components.StiComponent component2 in page2.GetComponents())
                {
                    if (component1.Name == component2.Name && component1.GetType() != component2.GetType())
                    {
                        return component2;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Element1 and Element2 must be assigned before Compare runs, since Compare reads them
        /// rather than the arguments. object2 is expected to be a page collection; any other object
        /// leaves pages2 null.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            this.Element1 = object1;
            this.Element2 = object2;

            var component = this.Compare();

            if (component != null)
            {
                // The new entry pairs the original component with the conflicting one found, not
                // with the page collection.
                return new StiSameNamesButDifferentTypes { Element1 = object1, Element2 = component };
            }
            return null;
       }
    }
}
