/*
 * Describes a numeric double entry in the property grid. Six constructors come in pairs: each pair
 * has one overload with an explicit property name and one that uses the id's enum member name,
 * such as "Area". The pairs differ in how many of six flags they set. Flags a constructor does not
 * take stay false. GetProperty passes the fixed name and flags to each new StiDoubleProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiDoublePropertyObject : StiPropertyObject
    {
        /// <summary>
        /// Readonly after construction. canBeNegative and startEvent are set only by the six- and
        /// seven-flag overloads. updateSelection is set only by the two overloads that end with it.
        /// </summary>
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool canBeNegative;
        private readonly bool startEvent;
        private readonly bool updateSelection;

        /// <summary>
        /// The constructors take startEvent before updateSelection, but this call passes
        /// canBeNegative, then updateSelection, then startEvent. Keep this argument order when
        /// editing either side.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDoubleProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid,
                canBeNegative, updateSelection, startEvent);
        }

        /// <summary>
        /// Only the three update flags are set, so negatives, startEvent and updateSelection all
        /// stay false.
        /// </summary>
        public StiDoublePropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        public StiDoublePropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// Adds canBeNegative and startEvent. updateSelection stays false.
        /// </summary>
        public StiDoublePropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid,
            bool canBeNegative, bool startEvent)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
            this.startEvent = startEvent;
        }

        public StiDoublePropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid,
            bool canBeNegative, bool startEvent)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
            this.startEvent = startEvent;
        }

        /// <summary>
        /// The one overload with an explicit name that sets every flag. Its twin below derives the
        /// name from objectId.
        /// </summary>
        public StiDoublePropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid,
            bool canBeNegative, bool startEvent, bool updateSelection)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
            this.startEvent = startEvent;
            this.updateSelection = updateSelection;
        }

        public StiDoublePropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid,
            bool canBeNegative, bool startEvent, bool updateSelection)
        {
            this.ObjectId = objectId;
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
            this.startEvent = startEvent;
            this.updateSelection = updateSelection;
        }
    }
}
