/*
 * Describes a boolean entry for the designer's property grid. It holds an id, a display name and
 * four flags, and GetProperty turns them into a new ObtaFen StiBoolProperty for the selected
 * objects. The flags are readonly, so they are fixed once a constructor finishes. Each GetProperty
 * call builds a fresh property object from the same stored values.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiBoolPropertyObject : StiPropertyObject
    {
        #region IStiPropertyObject
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            // ObjectId is passed along with the name and the four flags, in the order the
            // StiBoolProperty constructor takes them.
            return new  ObtaFen.PropertyGrid.StiBoolProperty(progGrid, objs, ObjectId, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, startEvent);
        }
        #endregion

        private readonly bool updatePage = false;
        private readonly bool updateOnlyComponents = false;
        private readonly bool updatePropertyGrid = false;
        private readonly bool startEvent = false;
        
        /// <summary>
        /// Chains to the full constructor with objectId.ToString() as the name and every flag set
        /// to false.
        /// </summary>
        public StiBoolPropertyObject(StiPropertyObjectId objectId)
            : this(objectId, objectId.ToString(), false, false, false, false)
        {
        }

        /// <summary>
        /// Works like the full constructor, except that the name is taken from objectId.ToString()
        /// instead of being supplied.
        /// </summary>
        public StiBoolPropertyObject(StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            this.ObjectId = objectId;            
            this.propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }

        public StiBoolPropertyObject(StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
        {
            this.ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
            this.startEvent = startEvent;
        }
    }
}
