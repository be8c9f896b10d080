/*
 * Builds a StiEnumProperty with the same arguments that StiEnumPropertyObject passes: a name and
 * three update flags. The two constructors differ only in whether the name is given or taken from
 * the id's text form.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNotLocalizableEnumPropertyObject : StiPropertyObject
    {
        /// <summary>
        /// Both constructors require all three flags, so none of them defaults to false here.
        /// </summary>
        readonly bool updatePage;
        readonly bool updateOnlyComponents;
        readonly bool updatePropertyGrid;

        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiEnumProperty(progGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid);
        }

        /// <summary>
        /// The name comes from the id's text form.
        /// </summary>
        public StiNotLocalizableEnumPropertyObject(StiPropertyObjectId objectId,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            propertyName = objectId.ToString();
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
        /// <summary>
        /// Explicit-name overload; the flags are set the same way as in the other constructor.
        /// </summary>
        public StiNotLocalizableEnumPropertyObject(StiPropertyObjectId objectId, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
        {
            ObjectId = objectId;
            this.propertyName = propertyName;
            this.updatePage = updatePage;
            this.updateOnlyComponents = updateOnlyComponents;
            this.updatePropertyGrid = updatePropertyGrid;
        }
    }
}
