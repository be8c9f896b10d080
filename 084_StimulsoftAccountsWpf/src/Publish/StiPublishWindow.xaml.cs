/*
 * Holds the report it was opened for and shows itself as a modal dialog over a native owner
 * window. The constructor builds the XAML content, loads window state through the window helper,
 * sets the help link, localizes and scales, and hides the minimize and maximize buttons once a
 * native handle exists. The two ShowDialog overloads differ only in placement: one centers the
 * window on a given point, the other on the screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Publish;
using Stimulsoft.Report.Publish.Builders;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls.Primitives;
using SMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using Stimulsoft.Base.Plans;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Editor.Wpf;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    /// <summary>
    /// Логика взаимодействия для StiPublishWindow.xaml
    /// </summary>
    public partial class StiPublishWindow : StiWindow, IStiPublishWindow
    {
        #region Properties
        private bool IsShowOptions { get; set; } = true;
        #endregion

        #region Fields
        private StiReport report;
        private StiBuilder builder;
        private PublishRadioButton buttonAutoLocalizaton;
        private PublishRadioButton buttonDefaultLocalizaton;
        private string nuGetId;
        private JToken buildsJson;
        private bool lockBuild = true;
        private StiBuilderOptions builderOptions;
        private List<StiReportConnection> reportConnections;
        private List<StiReportParameter> reportParameters;
        #endregion

        #region Methods
        public StiPublishWindow(StiReport report)
        {
            InitializeComponent();
            StiWindowHelper.LoadStateWindow(this);
            this.HelpUrl = Report.Help.StiHelpProvider.Designer.Publish;

            this.report = report;

            this.Localize();
            this.DoScaling();

            // Runs on SourceInitialized, the WPF event raised once the window's native handle has
            // been created.
            this.SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };
        }
        #endregion

        #region IStiPublishWindow
        public bool IsNeedToCheck { get; set; }

        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            // Left and Top are moved back by half the window size so the window's middle lands on
            // the point; for example, a point at (800, 600) and a 400x300 window give Left 600 and
            // Top 450.
            this.Left = centerOwner.X - this.Width / 2;
            this.Top = centerOwner.Y - this.Height / 2;

            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            // Setting Owner through WindowInteropHelper ties the dialog to a raw native window
            // handle rather than to a WPF Window.
            helper.Owner = intPtr;

            return ShowDialog();
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            helper.Owner = intPtr;

            // No Left or Top is set here, so the window relies on CenterScreen, which takes effect
            // when the window is shown.
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            return ShowDialog();
        }
        #endregion
    }
}
