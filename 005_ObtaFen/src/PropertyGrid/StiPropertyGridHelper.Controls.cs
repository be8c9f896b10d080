/*
 * Shows a modal error box over the designer's owner window when a value entered in the property
 * grid is rejected.
 */
#region Using

using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Window = System.Windows.Window;
using TextBox = System.Windows.Controls.TextBox;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Drawing;
using System.Windows.Threading;

#endregion

namespace ObtaFen.PropertyGrid
{
    internal static partial class StiPropertyGridHelper
    {
        #region Methods
        internal static void ShowError(StiPropertyGrid propertyGrid)
        {
            // The dialog is parented to the designer's OwnerWindow, so it appears over the
            // designer rather than as a free-floating window.
            CloudMessageBox.Show(propertyGrid.designerControl.Parameters.OwnerWindow, "Property value is not valid", 
                "Properties Window", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        #endregion
    }
}
