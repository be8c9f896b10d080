/*
 * Hosts a dashboard report in a standalone WPF window that serves as a viewer form. Assigning
 * Report sets the window title and adds a trial suffix when the license key fails validation. It
 * then calls Build, which replaces the window content with a helper-made viewer control, but only
 * when the report holds at least one dashboard. The constructor sets the icon, name and
 * right-to-left flow before assigning the report, and the configured window state afterwards. The
 * report is therefore built before ShowViewer or ShowDialogViewer displays the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    public partial class StiWpfDashboardViewerWindow : StiWindow, IStiViewerForm
    {
        #region Properties
        public StiWpfDashboardViewerControl ViewerControl { get; set; }
        #endregion

        #region Properties.IStiViewerForm
        /// <summary>
        /// Recomputed from the current report on every read; Build relies on it to skip reports
        /// with no dashboards.
        /// </summary>
        public List<Components.StiDashboard> Dashboards => StiWpfDashboardViewerHelper.GetDashboardList(Report);

        [Browsable(false)]
        public virtual StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                // Assigning the same report again does nothing. A null report is stored but leaves
                // the existing title and content in place.
                if (value == this.report) return;
                this.report = value;
                if (value == null) return;

                // An empty ReportAlias is passed to the title mask as null.
                string title = StiOptions.Viewer.GetViewerTitleWithMask(value.ReportAlias.Length == 0 ? null : value.ReportAlias);

                #region Validate Key
                var key = StiLicenseKeyValidator.GetLicenseKey();
                // Starts from the validator's verdict for the dashboard product. The checks below
                // can only turn a non-trial result into trial, never the reverse.
                bool isTrial = !StiLicenseKeyValidator.IsValid(StiProductIdent.DashboardUltimate, key);

                // The license type's assembly-qualified name must carry this public key token;
                // otherwise the window is treated as trial.
                if (!typeof(StiLicense).AssemblyQualifiedName!.Contains("PublicKeyToken=ebe6666cba19647a"))
                    isTrial = true;

                if (!isTrial)
                {
                    try
                    {
                        using var rsa = RSA.Create();
                        rsa.ImportParameters(new RSAParameters()
                        {
                            Modulus = Convert.FromBase64String("iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs="),
                            Exponent = new byte[] { 1, 0, 1 }
                        });
                        // The key's check bytes must verify against its signature bytes under the
                        // embedded RSA public key, using SHA-1 with PKCS#1 padding.
                        isTrial = !rsa.VerifyData(key!.GetCheckBytes(), key.GetSignatureBytes(), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                    }
                    catch
                    {
                        // Any exception during import or verification, including one from a null
                        // key, counts as trial.
                        isTrial = true;
                    }
                }

                if (isTrial) title += ", Trial Version";
                #endregion

                this.Title = title;

                // Runs after the title is set, so each newly assigned report with dashboards gets
                // a fresh viewer control.
                this.Build();
            }
        }

        [Browsable(false)]
        public object ViewerOwner
        {
            get
            {
                return this.Owner;
            }
            set
            {
                // A value that is not a Window sets the owner to null instead of throwing.
                this.Owner = value as Window;
            }
        }

        [Browsable(false)]
        public bool TopLevel
        {
            get
            {
                return this.Topmost;
            }
            set
            {
                this.Topmost = value;
            }
        }

        bool IStiViewerForm.ShowInTaskbar
        {
            get
            {
                return this.ShowInTaskbar;
            }
            set
            {
                this.ShowInTaskbar = value;
            }
        }
        #endregion

        #region Methods.IStiViewerForm
        /// <summary>
        /// Returns null when the form is not a Window or has no owner.
        /// </summary>
        public object GetOwner(object form)
        {
            return (form as Window)?.Owner;
        }

        public void ShowViewer()
        {
            this.ShowViewer(null);
        }

        public void ShowDialogViewer()
        {
            this.ShowDialogViewer(null);
        }

        public void ShowViewer(object? win32Window)
        {
            // A null or non-Window argument leaves the window without an owner.
            this.Owner = win32Window as Window;
            this.Show();
        }

        public void ShowDialogViewer(object? win32Window)
        {
            this.Owner = win32Window as Window;
            this.ShowDialog();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Leaves the current content unchanged when no report is set or it has no dashboards.
        /// Otherwise the new viewer control becomes the window's entire content.
        /// </summary>
        public void Build()
        {
            if (this.report == null || !this.Dashboards.Any())
                return;

            this.ViewerControl = StiWpfDashboardViewerHelper.CreateViewerControl(this.Report);
            this.Content = this.ViewerControl;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Backing store for Report; it stays null until the constructor assigns a report through
        /// the property.
        /// </summary>
        private StiReport report = null!;
        #endregion

        #region Constructors
        public StiWpfDashboardViewerWindow(StiReport report)
        {
            this.InitializeComponent();

            this.Icon = (ImageSource)StiAppIconHelper.Get();
            this.Name = StiWindowHelper.GetName(this);

            this.InitializeComponent();

            if (StiOptions.Viewer.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }

            // Going through the property runs the license check and Build before the window state
            // and icon options below are applied.
            this.Report = report;

            // Maps the WinForms window-state option onto the WPF enum; any other value keeps the
            // default state.
            switch (StiOptions.Viewer.Windows.ViewerWindowState)
            {
                case System.Windows.Forms.FormWindowState.Maximized:
                    this.WindowState = WindowState.Maximized;
                    break;

                case System.Windows.Forms.FormWindowState.Minimized:
                    this.WindowState = WindowState.Minimized;
                    break;

                case System.Windows.Forms.FormWindowState.Normal:
                    this.WindowState = WindowState.Normal;
                    break;
            }

            // A configured WPF icon replaces the app icon set earlier; an icon of any other type
            // is ignored.
            if (StiOptions.Viewer.Windows.ViewerWpfIcon is ImageSource)
            {
                this.Icon = StiOptions.Viewer.Windows.ViewerWpfIcon as ImageSource;
            }
        }
        #endregion
    }
}
