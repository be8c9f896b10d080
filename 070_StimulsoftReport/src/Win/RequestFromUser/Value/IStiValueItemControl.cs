/*
 * Contract for a value control tied to a StiVariable, raising SelectedValue and filtering by a
 * chosen value.
 */
#region Using directives

using System;

using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Win.Parameters.Value
{
    public interface IStiValueItemControl
    {
        object Value
        {
            get;
        }

        StiVariable Variable
        {
            get;
        }

        event EventHandler SelectedValue;

        void InvokeSelectedValue();

        void FilterValues(object valueSelected);
    }
}
