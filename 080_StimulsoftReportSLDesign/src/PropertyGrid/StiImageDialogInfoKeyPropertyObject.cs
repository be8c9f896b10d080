/*
 * Grid entry whose GetProperty returns a new StiDialogInfoImageProperty for the grid and selected
 * objects; the constructor fixes its id.
 */
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiImageDialogInfoKeyPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiDialogInfoImageProperty(progGrid, objs);
        }


        public StiImageDialogInfoKeyPropertyObject()
        {
            ObjectId = StiPropertyObjectId.ImageDictionaryProperty;
        }
    }
}
