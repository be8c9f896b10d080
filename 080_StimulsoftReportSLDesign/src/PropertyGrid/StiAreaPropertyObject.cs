/*
 * Builds the grid editor for the Area entry: the constructor sets the Area id, and GetProperty
 * wraps the grid and selected objects in a StiAreaProperty.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiAreaPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiAreaProperty(progGrid, objs);
        }

        public StiAreaPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Area;
        }
    }
}
