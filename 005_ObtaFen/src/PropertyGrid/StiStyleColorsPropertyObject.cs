/*
 * Creates a StiStyleColorsProperty for the grid, naming it with the text of the object id stored
 * by the constructor. It keeps no other settings.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    public sealed class StiStyleColorsPropertyObject : StiPropertyObject
	{
        #region IStiPropertyObject.Methods
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiStyleColorsProperty(progGrid, objs, this.ObjectId.ToString());
        }
        #endregion

		#region Constructors
		public StiStyleColorsPropertyObject(StiPropertyObjectId id)
		{
            this.ObjectId = id;
		}
		#endregion
	}
}
