/*
 * Supplies the wizard, action and message images that are embedded as manifest resources in this
 * assembly. The nested accessor classes hand a resource path and a default pixel size to
 * GetResource, which delegates to the shared controls image library together with a single cache
 * dictionary. GetByName and GetWinFormsByName bypass that cache and read the resource stream
 * directly, choosing a file by the current icon scale. The static constructor subscribes to theme
 * and icon set events, and the handler clears the cache when the icon set changes, or when the app
 * theme changes while the default icon set is active, so later lookups build fresh images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Wizard.Wpf.Images
{
    public static class StiWizardWpfImages
    {
        #region Class StiWizardWpfImages
        /// <summary>
        /// Shared image cache for every GetResource and GetThemeResource call. It is passed by
        /// reference to the library, so entries added there land in this same dictionary that the
        /// theme handler clears.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();
        /// <summary>
        /// Assembly whose manifest resources are read, both directly by the name-based loaders and
        /// by the library calls.
        /// </summary>
        private static Assembly assembly = typeof(StiWizardWpfImages).Assembly;
        private const string RootPath = "Stimulsoft.Wizard.Wpf.Images";
        /// <summary>
        /// The dark and light roots are passed only by the theme-aware lookups, together with
        /// RootPath.
        /// </summary>
        private const string RootDarkPath = "Stimulsoft.Wizard.Wpf.ImagesDark";
        private const string RootLightPath = "Stimulsoft.Wizard.Wpf.ImagesLight";

        #region Class Wizards
        /// <summary>
        /// Wizard preview images; most accessors give an explicit width and height rather than a
        /// single square size.
        /// </summary>
        public static class Wizards
        {
            #region Methods
            /// <summary>
            /// Picks "&lt;RootPath&gt;.Wizards.&lt;name&gt;.png" at 100% icon scale and the
            /// "_x2.png" variant at any other scale. For example, name "Invoice" at a non-100%
            /// scale reads "Stimulsoft.Wizard.Wpf.Images.Wizards.Invoice_x2.png". A missing
            /// resource yields null with no fallback to the other scale, and nothing is cached, so
            /// each call creates a new BitmapImage.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static BitmapImage GetByName(string name)
            {
                if (StiScaleUI.IconId == SystemScaleIconID.x100)
                {
                    var resourceName = $"{RootPath}.Wizards.{name}.png";
                    var stream = assembly.GetManifestResourceStream(resourceName);
                    if (stream != null)
                    {
                        // BeginInit and EndInit bracket the StreamSource assignment, so the image
                        // is initialized from the stream in one step.
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = stream;
                        image.EndInit();
                        return image;
                    }
                }
                else
                {
                    var resourceName = $"{RootPath}.Wizards.{name}_x2.png";
                    var stream = assembly.GetManifestResourceStream(resourceName);
                    if (stream != null)
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = stream;
                        image.EndInit();
                        return image;
                    }
                }
                return null;
            }

            /// <summary>
            /// Uses the same name and scale rule as GetByName but returns a System.Drawing image
            /// built by Image.FromStream; a missing resource yields null.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static Image GetWinFormsByName(string name)
            {
                if (StiScaleUI.IconId == SystemScaleIconID.x100)
                {
                    var stream = assembly.GetManifestResourceStream($"{RootPath}.Wizards.{name}.png");
                    if (stream != null) return Image.FromStream(stream);
                }
                else
                {
                    var stream = assembly.GetManifestResourceStream($"{RootPath}.Wizards.{name}_x2.png");
                    if (stream != null) return Image.FromStream(stream);
                }
                return null;
            }

            /// <summary>
            /// Each accessor passes a path relative to RootPath plus its default size in pixels.
            /// Here "Wizards.BillingStatement" is requested at 288 wide by 406 high through the
            /// width and height overload of GetResource.
            /// </summary>
            public static StiScaleImage BillingStatement()
            {
                return GetResource("Wizards.BillingStatement", 288, 406);
            }

            public static StiScaleImage BlankDashboard()
            {
                return GetResource("Wizards.BlankDashboard", 259, 144);
            }

            public static StiScaleImage BlankForm()
            {
                return GetResource("Wizards.BlankForm", 160, 189);
            }

            public static StiScaleImage BlankReport()
            {
                return GetResource("Wizards.BlankReport", 144, 203);
            }

            /// <summary>
            /// A single size value goes to the square overload, so this preview defaults to 190 by
            /// 190.
            /// </summary>
            public static StiScaleImage BlankScreen()
            {
                return GetResource("Wizards.BlankScreen", 190);
            }

            public static StiScaleImage BusinessInvoice()
            {
                return GetResource("Wizards.BusinessInvoice", 288, 406);
            }

            public static StiScaleImage ChartReport()
            {
                return GetResource("Wizards.ChartReport", 288, 406);
            }

            public static StiScaleImage ChartReportWinForms()
            {
                return GetResource("Wizards.ChartReportWinForms", 288, 406);
            }

            /// <summary>
            /// The customize previews use smaller default sizes than their full counterparts: 130
            /// by 72 here, and 72 by 100 for the report blank.
            /// </summary>
            public static StiScaleImage CustomizeDashboardBlank()
            {
                return GetResource("Wizards.CustomizeDashboardBlank", 130, 72);
            }

            public static StiScaleImage CustomizeReportBlank()
            {
                return GetResource("Wizards.CustomizeReportBlank", 72, 100);
            }

            /// <summary>
            /// Square default of 174 pixels, passed through the single-size overload.
            /// </summary>
            public static StiScaleImage DataWizard()
            {
                return GetResource("Wizards.DataWizard", 174);
            }

            public static StiScaleImage FastFoodLunch()
            {
                return GetResource("Wizards.FastFoodLunch", 259, 144);
            }

            public static StiScaleImage FinancialDashboard()
            {
                return GetResource("Wizards.FinancialDashboard", 259, 144);
            }

            public static StiScaleImage FinancialDashboardWinForms()
            {
                return GetResource("Wizards.FinancialDashboardWinForms", 259, 144);
            }

            public static StiScaleImage FormInvoice()
            {
                return GetResource("Wizards.FormInvoice", 288, 406);
            }

            public static StiScaleImage FormMedicalHistoryInvoice()
            {
                return GetResource("Wizards.FormMedicalHistoryInvoice", 288, 406);
            }

            public static StiScaleImage FormSchooInvoice()
            {
                return GetResource("Wizards.FormSchooInvoice", 288, 406);
            }

            public static StiScaleImage Invoice()
            {
                return GetResource("Wizards.Invoice", 288, 406);
            }

            public static StiScaleImage InvoiceWinForms()
            {
                return GetResource("Wizards.InvoiceWinForms", 288, 406);
            }

            public static StiScaleImage LabelReport()
            {
                return GetResource("Wizards.LabelReport", 144, 203);
            }

            public static StiScaleImage LabelReportWinForms()
            {
                return GetResource("Wizards.LabelReportWinForms", 144, 203);
            }

            public static StiScaleImage MasterDetailReport()
            {
                return GetResource("Wizards.MasterDetailReport", 144, 203);
            }

            public static StiScaleImage MasterDetailReportWinForms()
            {
                return GetResource("Wizards.MasterDetailReportWinForms", 144, 203);
            }

            public static StiScaleImage Order()
            {
                return GetResource("Wizards.Order", 288, 406);
            }

            public static StiScaleImage OrdersDashboard()
            {
                return GetResource("Wizards.OrdersDashboard", 259, 144);
            }

            public static StiScaleImage OrdersDashboardWinForms()
            {
                return GetResource("Wizards.OrdersDashboardWinForms", 259, 144);
            }

            public static StiScaleImage OrderWinForms()
            {
                return GetResource("Wizards.OrderWinForms", 288, 406);
            }

            public static StiScaleImage PurchaseOrder()
            {
                return GetResource("Wizards.PurchaseOrder", 288, 406);
            }

            public static StiScaleImage Quotation()
            {
                return GetResource("Wizards.Quotation", 288, 406);
            }

            public static StiScaleImage QuotationWinForms()
            {
                return GetResource("Wizards.QuotationWinForms", 288, 406);
            }

            public static StiScaleImage RecurringInvoice()
            {
                return GetResource("Wizards.RecurringInvoice", 288, 406);
            }

            public static StiScaleImage SalesInvoice()
            {
                return GetResource("Wizards.SalesInvoice", 288, 406);
            }

            public static StiScaleImage SalesOverviewDashboard()
            {
                return GetResource("Wizards.SalesOverviewDashboard", 259, 144);
            }

            public static StiScaleImage ServiceInvoice()
            {
                return GetResource("Wizards.ServiceInvoice", 288, 406);
            }

            public static StiScaleImage StandardReport()
            {
                return GetResource("Wizards.StandardReport", 144, 203);
            }

            public static StiScaleImage StandardReportWinForms()
            {
                return GetResource("Wizards.StandardReportWinForms", 144, 203);
            }

            public static StiScaleImage TicketsStatisticsDashboard()
            {
                return GetResource("Wizards.TicketsStatisticsDashboard", 259, 144);
            }

            public static StiScaleImage TicketsStatisticsDashboardWinForms()
            {
                return GetResource("Wizards.TicketsStatisticsDashboardWinForms", 259, 144);
            }

            public static StiScaleImage TrafficAnalyticsDashboard()
            {
                return GetResource("Wizards.TrafficAnalyticsDashboard", 259, 144);
            }

            public static StiScaleImage UserActivityStats()
            {
                return GetResource("Wizards.UserActivityStats", 259, 144);
            }
            /// <summary>
            /// Dashboard previews in this class share the 259 by 144 default size, and the WinForms
            /// variants use the same sizes as their non-WinForms names.
            /// </summary>
            public static StiScaleImage VehicleProductionDashboard()
            {
                return GetResource("Wizards.VehicleProductionDashboard", 259, 144);
            }

            public static StiScaleImage VehicleProductionDashboardWinForms()
            {
                return GetResource("Wizards.VehicleProductionDashboardWinForms", 259, 144);
            }

            public static StiScaleImage WebsiteAnalyticsDashboard()
            {
                return GetResource("Wizards.WebsiteAnalyticsDashboard", 259, 144);
            }

            public static StiScaleImage WebsiteAnalyticsDashboardWinForms()
            {
                return GetResource("Wizards.WebsiteAnalyticsDashboardWinForms", 259, 144);
            }
            #endregion
        }
        #endregion

        #region Class Actions
        /// <summary>
        /// Small action icons. The white cloud and folder icons let the caller pass an image size,
        /// while the others always use the default size.
        /// </summary>
        public static class Actions
        {
            #region Methods
            public static StiScaleImage Add()
            {
                return GetResource("Actions.Add", 16);
            }

            /// <summary>
            /// The caller's size is forwarded as the size argument, and the default square size
            /// stays 16.
            /// </summary>
            public static StiScaleImage CloudWhite(StiImageSize size = StiImageSize.Default)
            {
                return GetResource("Actions.CloudWhite", 16, size);
            }

            /// <summary>
            /// The dashboard and report icons use a 20-pixel square default instead of the 16 used
            /// by the other actions.
            /// </summary>
            public static StiScaleImage DashboardWhite()
            {
                return GetResource("Actions.DashboardWhite", 20);
            }

            public static StiScaleImage FolderWhite(StiImageSize size = StiImageSize.Default)
            {
                return GetResource("Actions.FolderWhite", 16, size);
            }

            public static StiScaleImage Remove()
            {
                return GetResource("Actions.Remove", 16);
            }

            public static StiScaleImage ReportWhite()
            {
                return GetResource("Actions.ReportWhite", 20);
            }
            #endregion
        }
        #endregion

        #region Class Message
        public static class Message
        {
            #region Methods
            /// <summary>
            /// Single 128-pixel square image, cached like the other accessors.
            /// </summary>
            public static StiScaleImage Update()
            {
                return GetResource("Message.Update", 128);
            }
            #endregion
        }
        #endregion

        #region Methods
        private static Color? GetAccentColor()
        {
            return StiControlsWpfImages.GetAccentColor();
        }

        /// <summary>
        /// Square overload that repeats defaultSize as both width and height. For example,
        /// GetResource("Actions.Add", 16) becomes a 16 by 16 request at default size that is added
        /// to the cache and has no paint color.
        /// </summary>
        private static StiScaleImage GetResource(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Default, bool addToCache = true, Color? paintColor = null)
        {
            return GetResource(path, defaultSize, defaultSize, size, addToCache, paintColor);
        }

        /// <summary>
        /// The library receives the assembly, RootPath, the cache by reference and every option
        /// unchanged, so how the name resolves and whether the image is cached or painted is
        /// decided there.
        /// </summary>
        private static StiScaleImage GetResource(string imageName, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Default, bool addToCache = true, Color? paintColor = null)
        {
            return StiControlsWpfImages.GetResourceInternal(assembly, RootPath, ref cacheResources, imageName, defaultWidth, defaultHeight, size, addToCache, paintColor);
        }

        /// <summary>
        /// Square overload for theme-aware images; like its counterpart, it has no paint color
        /// parameter.
        /// </summary>
        private static StiScaleImage GetThemeResource(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Default, bool addToCache = true)
        {
            return GetThemeResource(path, defaultSize, defaultSize, size, addToCache);
        }

        /// <summary>
        /// Differs from GetResource by also passing the light and dark roots, so the library can
        /// choose a variant for the current theme.
        /// </summary>
        private static StiScaleImage GetThemeResource(string imageName, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Default, bool addToCache = true)
        {
            return StiControlsWpfImages.GetThemeResourceInternal(assembly, RootPath, RootLightPath, RootDarkPath, ref cacheResources, imageName, defaultWidth, defaultHeight, size, addToCache);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Snapshots taken when the type is initialized. Static field initializers run before the
        /// static constructor body, so these hold the values from before any event subscription.
        /// </summary>
        private static StiAppThemeAppearance oldAppTheme = StiUXTheme.ActualAppTheme;
        private static StiUIIconSet oldIconSet = StiUXTheme.IconSet;

        /// <summary>
        /// Both events go to the same handler, so either one can invalidate the cache.
        /// </summary>
        static StiWizardWpfImages()
        {
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            StiUXTheme.IconSetInternalChanged += StiUXTheme_ThemeChanged;
        }

        /// <summary>
        /// Compares the current icon set and theme with the stored snapshots and clears the cache
        /// only if something relevant changed.
        /// </summary>
        private static void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            bool themeChanged = false;

            // Any icon set change counts and updates the snapshot.
            if (oldIconSet != StiUXTheme.IconSet)
            {
                oldIconSet = StiUXTheme.IconSet;
                themeChanged = true;
            }

            // This test reads oldIconSet after the update above, so it checks the current icon
            // set. App theme changes matter only under the default icon set. While another set is
            // active, oldAppTheme stays unchanged until the set returns to Default, and then this
            // test catches up. Example: the set stays Default while the theme goes from light to
            // dark, so the snapshot is updated and the cache is cleared.
            if (oldIconSet == StiUIIconSet.Default && oldAppTheme != StiUXTheme.ActualAppTheme)
            {
                oldAppTheme = StiUXTheme.ActualAppTheme;
                themeChanged = true;
            }

            if (themeChanged)
            {
                // Clearing the cache makes later GetResource calls rebuild their images. Images
                // from GetByName are not in the cache and are unaffected.
                cacheResources.Clear();
            }
        }
        #endregion
        #endregion
    }
}
