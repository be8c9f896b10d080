/*
 * Hosts a dashboard viewer control for a report in a Windows Forms window and exposes it through
 * the viewer-form interface. Setting Report retitles the window, appending a trial marker unless
 * the license key passes every check, then calls Build, which swaps any existing viewer control
 * for a new one docked to fill the form. The constructor applies window options from the viewer
 * settings and assigns Report last, so the title and viewer come from the supplied report. Closing
 * the form cleans up the viewer and its dictionary cache; Escape leaves element full-screen mode
 * first and closes the form only otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Viewer;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Dashboard.Viewer
{
    public class StiDashboardViewerForm : Form, IStiViewerForm
    {
        #region Fields
        private Container components;
        /// <summary>
        /// Backing field for Report; Build reads it directly, so while it is null Build does
        /// nothing.
        /// </summary>
        private StiReport report;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDashboardViewerControl ViewerControl { get; set; }

        /// <summary>
        /// Recomputed from the report's pages on every access, keeping only enabled dashboards;
        /// yields null when Report is null.
        /// </summary>
        public List<StiDashboard> Dashboards => StiDashboardViewerHelper.GetDashboardList(Report);

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiReport Report
        {
            get { return report; }
            set
            {
                // Reassigning the same report returns here, so neither the title nor the viewer is
                // rebuilt.
                if (value == report) return;

                report = value;
                // Setting null clears the field but leaves the current title and viewer control in
                // place.
                if (value == null) return;

                // An empty alias is passed as null so the title mask handles the no-alias case.
                var text = StiOptions.Viewer.GetViewerTitleWithMask(value.ReportAlias.Length == 0 ? null : value.ReportAlias);

                var idx = StiLicenseKeyValidator.GetLicenseKey();
                // flag true means the title gets the trial marker; it starts as the inverse of the
                // validator's verdict for the dashboard product.
                var flag = !StiLicenseKeyValidator.IsValid(StiProductIdent.Dashboard, idx);
                // The marker is also forced when the licensing type's assembly-qualified name
                // lacks the expected public key token.
                if (!typeof(StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a")) flag = true;
                if (!flag)
                {
                    try
                    {
                        // Reached only if the earlier checks passed: the key's check bytes are
                        // verified against its signature with RSA, SHA-1 and PKCS#1 v1.5 padding,
                        // using the embedded modulus and exponent 65537.
                        using (var rsa = RSA.Create())
                        {
                            rsa.ImportParameters(new RSAParameters
                            {
                                Modulus = Convert.FromBase64String("iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs="),
                                Exponent = new byte[3] { 1, 0, 1 }
                            });
                            flag = !rsa.VerifyData(idx.GetCheckBytes(), idx.GetSignatureBytes(), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception during import or verification, such as a malformed key,
                        // counts as an unverified license.
                        flag = true;
                    }
                }
                if (flag)
                    text += ", Trial Version";

                Text = text;

                // Runs after Text is set, so the window is titled before the viewer control is
                // created.
                Build();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ViewerOwner
        {
            // Ownership maps onto the MDI parent; assigning anything that is not a Form sets
            // MdiParent to null.
            get { return MdiParent; }
            set { MdiParent = value as Form; }
        }
        #endregion

        #region IStiViewerForm.Methods
        public object GetOwner(object form)
        {
            // Null or non-Form arguments give null instead of an exception.
            if (!(form is Form)) return null;

            return ((Form)form).MdiParent;
        }

        public void ShowViewer()
        {
            Show();
        }

        public void ShowDialogViewer()
        {
            ShowDialog();
        }

        public void ShowViewer(object win32Window)
        {
            // A value that is not an IWin32Window becomes null, so the form is shown without an
            // owner.
            Show(win32Window as IWin32Window);
        }

        public void ShowDialogViewer(object win32Window)
        {
            ShowDialog(win32Window as IWin32Window);
        }
        #endregion

        public StiDashboardViewerForm()
            : this(null)
        {
        }

        public StiDashboardViewerForm(StiReport report)
        {
            StiFormExt.InitializeNetCoreFont(this);
            InitializeComponent();
            // Window state, taskbar visibility, minimum size and icon come from global viewer
            // options, falling back to the application icon.
            WindowState = StiOptions.Viewer.Windows.ViewerWindowState;
            ShowInTaskbar = StiOptions.Viewer.Windows.ShowInTaskbar;
            MinimumSize = StiOptions.Viewer.Windows.MinimumSize;
            Icon = StiOptions.Viewer.Windows.ViewerIcon ?? StiAppIcons.GetIcon();
            Report = report;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ClientSize = new Size(938, 641);
            KeyPreview = true;
            Name = nameof(StiDashboardViewerForm);
            FormClosed += This_FormClosed;
            FormClosing += This_FormClosing;
            KeyDown += This_KeyDown;
            ResumeLayout(false);

        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A null ViewerControl casts to null, so a form without a viewer closes normally.
            var accessor = (IStiViewerAccessor)ViewerControl;

            // The block covers one close attempt: the flag is cleared and this close cancelled, so
            // the next close goes through.
            if (accessor != null && accessor.BlockFormClose)
            {
                accessor.BlockFormClose = false;
                e.Cancel = true;
            }
        }
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ViewerControl != null)
            {
                // Same cleanup Build performs before replacing the control.
                ViewerControl.CleanUp(true, true);
                StiCacheCleaner.Clean(ViewerControl.Dashboard?.GetDictionary());
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // KeyPreview lets the form see Escape before child controls; in element full
                // screen it clicks that view's close button instead of closing the form.
                if (ViewerControl != null && ViewerControl.ElementFullScreen.IsActivated)
                {
                    var control = ViewerControl.ElementFullScreen.CurrentControl as IStiActionButtons;
                    control.CloseFullScreenButton.InvokeClick();
                }
                else
                {
                    Close();
                }
            }
        }

        public void Build()
        {
            // For a null report or one without enabled dashboards nothing changes, and any
            // previous viewer stays.
            if (report == null || !Dashboards.Any()) return;

            // The old viewer is cleaned, its cache cleared, removed and disposed before a new one
            // is made, so Controls holds one viewer at a time.
            if (ViewerControl != null)
            {
                ViewerControl.CleanUp(true, true);
                StiCacheCleaner.Clean(ViewerControl.Dashboard?.GetDictionary());
                Controls.Remove(ViewerControl);
                ViewerControl.Dispose();
            }

            // -1 is passed as the start page, matching the helper's default.
            ViewerControl = StiDashboardViewerHelper.CreateViewerControl(Report, -1);
            ViewerControl.Dock = DockStyle.Fill;
            Controls.Add(ViewerControl);
        }

        #region IStiViewerForm
        bool IStiViewerForm.ShowInTaskbar
        {
            get { return ShowInTaskbar; }
            set { ShowInTaskbar = value; }
        }

        bool IStiViewerForm.TopLevel
        {
            get { return TopLevel; }
            set { TopLevel = value; }
        }
        #endregion
    }
}
