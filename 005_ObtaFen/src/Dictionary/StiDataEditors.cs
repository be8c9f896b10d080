/*
 * Supplies the designer's data-editor service: it shows a login prompt and returns the entered
 * user name, password and CacheData value, or null when the dialog is not confirmed.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Controls;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using ObtaFen.Helpers;
using Stimulsoft.Data.Engine;

namespace ObtaFen.Dictionary
{
    public sealed class StiDataEditors : IStiDataEditors
    {
        public StiUserNameAndPassword PromptUserNameAndPassword()
        {
            var prompt = new StiPromptWindow();
            // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation;
            // false and null both lead to a null result.
            if (prompt.ShowDialog() == true)
                return new StiUserNameAndPassword(prompt.UserName, prompt.Password, prompt.CacheData);
            else
                return null;
        }
    }
}
