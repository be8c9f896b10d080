/*
 * Integer grid entry whose two constructors both require three update flags and startEvent. They
 * differ only in whether the property name is given or taken from the id's text form, and
 * GetProperty forwards all of these to a new StiIntProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNotLocalizableIntPropertyObject : StiPropertyObject
    {
        readonly bool updatePage;
        readonly bool updateOnlyComponents;
        readonly bool updatePropertyGrid;
        /// <summary>
        /// No overload leaves this unset, unlike StiIntPropertyObject, where most overloads default
        /// it to false.
        /// </summary>
        readonly bool startEvent;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiIntProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startEvent);
        }

        public StiNotLocalizableIntPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }

        /// <summary>
        /// The name is derived from the id's text form; all four flags are as given.
        /// </summary>
        public StiNotLocalizableIntPropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }
    }
}
