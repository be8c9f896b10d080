/*
 * Supplies an enum-valued entry for the designer's property grid. A constructor records the id,
 * the property name and three update flags, and GetProperty later passes those same values to a
 * new StiEnumProperty built for the grid and the selected objects. Constructors without a name use
 * the id's text form, and constructors without flags leave them false.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiEnumPropertyObject : StiPropertyObject
    {
        /// <summary>
        /// Assigned only in the constructors; the two shorter overloads leave all three flags at
        /// their default of false.
        /// </summary>
        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;

        /// <summary>
        /// Builds a fresh StiEnumProperty on every call from the grid, the objects being edited and
        /// the stored settings.
        /// </summary>
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiEnumProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }

        public StiEnumPropertyObject(StiPropertyObjectId objectId, string propertyName)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
        }

        public StiEnumPropertyObject(StiPropertyObjectId objectId)
        {
            ObjectId = objectId;
            // No separate name here: the id's text form becomes the property name handed to
            // StiEnumProperty.
            propertyName = objectId.ToString();
        }

        public StiEnumPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }

        public StiEnumPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
