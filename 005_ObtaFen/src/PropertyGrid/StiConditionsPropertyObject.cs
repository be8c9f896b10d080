/*
 * Supplies the conditions entry. GetProperty returns a new StiConditionsProperty built from the
 * grid and the selection on every call, and the constructor tags this object with
 * StiPropertyObjectId.Conditions.
 */
#region Using directives
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    #region StiConditionsPropertyObject
    public sealed class StiConditionsPropertyObject : StiPropertyObject
    {
        public override IStiProperty GetProperty(IStiPropertyGrid progGrid, object[] objs)
        {
            return new StiConditionsProperty(progGrid, objs);
        }

        public StiConditionsPropertyObject()
        {
            this.ObjectId = StiPropertyObjectId.Conditions;
        }
    }
    #endregion
}
