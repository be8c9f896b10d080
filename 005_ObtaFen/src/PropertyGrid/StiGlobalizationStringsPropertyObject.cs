/*
 * Links the GlobalizationStrings id to a globalization-strings grid property: the constructor
 * fixes the id, and GetProperty wraps the grid and objects.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiGlobalizationStringsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiGlobalizationStringsProperty(progGrid, objs);
        }

        public StiGlobalizationStringsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.GlobalizationStrings;
        }
    }
}
