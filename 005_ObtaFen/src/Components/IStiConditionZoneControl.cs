/*
 * Contract with two members: SetTextColumn hands the control a column text, and Save returns a
 * StiBaseCondition.
 */
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen.Components
{
    public interface IStiConditionZoneControl
    {
        void SetTextColumn(string text);

        StiBaseCondition Save();
    }
}
