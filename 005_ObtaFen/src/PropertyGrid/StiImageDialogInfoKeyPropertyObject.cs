/*
 * Under the ImageDialogInfoKey id, GetProperty returns a dialog-info image property built from the
 * grid and objects; the constructor fixes that id.
 */
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiImageDialogInfoKeyPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDialogInfoImageProperty(progGrid, objs);
        }

        public StiImageDialogInfoKeyPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.ImageDialogInfoKey;
        }
    }
}
