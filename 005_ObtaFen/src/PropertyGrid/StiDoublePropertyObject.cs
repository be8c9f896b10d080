/*
 * Describes a double-valued entry of the property grid. A constructor captures an identifier, a
 * property name and six update or behaviour flags. GetProperty later turns these into a fresh
 * StiDoubleProperty editor for the objects passed in. The flags are fixed at construction, so
 * every editor made from one instance gets the same settings. Any flag a constructor does not take
 * stays false.
 */
namespace ObtaFen.PropertyGrid
{
    public sealed class StiDoublePropertyObject : Stimulsoft.Report.PropertyGrid.StiPropertyObject
    {
        #region IStiPropertyObject.Members

        /// <summary>
        /// Creates a new editor on each call. The flags go out in the order canBeNegative,
        /// updateSelection, startEvent, while the constructors take them as startEvent,
        /// updateSelection, so keep both lists aligned when adding or moving a flag.
        /// </summary>
        public override Stimulsoft.Report.PropertyGrid.IStiProperty GetProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDoubleProperty(progGrid, objs, this.propertyName, this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, this.canBeNegative, this.updateSelection, this.startEvent);
        }

        #endregion

        private readonly bool updatePage;
        private readonly bool updateOnlyComponents;
        private readonly bool updatePropertyGrid;
        private readonly bool canBeNegative;
        private readonly bool startEvent;
        private readonly bool updateSelection;

        /// <summary>
        /// Binds to the seven-argument overload at the end of the class, so the name comes from
        /// objectId.ToString() and canBeNegative, startEvent and updateSelection are all false.
        /// </summary>
        public StiDoublePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : this(objectId, updatePage, updateOnlyComponents, updatePropertyGrid, false, false, false)
        {
        }

        /// <summary>
        /// Same as the full constructor below, with updateSelection left false.
        /// </summary>
        public StiDoublePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative, bool startEvent)
            : this(objectId, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid, canBeNegative, startEvent, false)
        {
        }

        public StiDoublePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative, bool startEvent, bool updateSelection)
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

        /// <summary>
        /// Matches the full constructor except that the property name is the identifier's enum text
        /// rather than a separate argument.
        /// </summary>
        public StiDoublePropertyObject(Stimulsoft.Report.PropertyGrid.StiPropertyObjectId objectId, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative, bool startEvent, bool updateSelection)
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
