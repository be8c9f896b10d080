/*
 * Referenced-assemblies entry: the constructor fixes the id, and GetProperty creates a
 * StiReferencedAssembliesProperty from the grid and the selected objects.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiReferencedAssembliesPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiReferencedAssembliesProperty(progGrid, objs);
        }

        public StiReferencedAssembliesPropertyObject()
        {
            ObjectId = StiPropertyObjectId.ReferencedAssemblies;
        }
    }
}
