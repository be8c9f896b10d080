/*
 * Supplies a float-valued entry for the designer's property grid. Six constructors fill in the id,
 * the property name (or the id's text form when none is given), three update flags and a
 * canBeNegative flag. GetProperty passes all of these to a new StiFloatProperty for the grid and
 * the selected objects. Any value a constructor does not set stays false.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiFloatPropertyObject : StiPropertyObject
    {
        readonly bool updatePage;
        readonly bool updateOnlyComponents;
        readonly bool updatePropertyGrid;
        /// <summary>
        /// Only the two longest overloads set this; every other constructor leaves it false, so
        /// those entries pass false to StiFloatProperty.
        /// </summary>
        readonly bool canBeNegative;

        /// <summary>
        /// Called with the grid and the objects being edited; the stored settings are passed
        /// unchanged on every call.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiFloatProperty(progGrid, objs, propertyName, 
                updatePage, updateOnlyComponents, updatePropertyGrid, canBeNegative);
        }

        /// <summary>
        /// Name-only overload: all four flags stay false.
        /// </summary>
        public StiFloatPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Takes the name from the id's text form and leaves all four flags false.
        /// </summary>
        public StiFloatPropertyObject(StiPropertyObjectId objectId)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
        }

        public StiFloatPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// Same as the previous overload except that the name comes from the id's text form;
        /// canBeNegative stays false.
        /// </summary>
        public StiFloatPropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        /// <summary>
        /// One of the two overloads that can set canBeNegative; this one takes an explicit name,
        /// the next derives it from the id.
        /// </summary>
        public StiFloatPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
        }

        public StiFloatPropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.canBeNegative = canBeNegative;
        }
    }
}
