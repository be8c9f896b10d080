/*
 * Shows a dialog that lists the products in the current license key as tiles, with the owner and
 * user name above them. Build fills the wrap panel from the license key. For a signed-in user
 * without a key, it shows trial tiles instead. Build runs on load, and again after Refresh
 * confirms the login and checks notifications. GetProductTile and GetTrialProductTile each dock an
 * image, labels and hidden purchase buttons into a panel, and store the product or ident in the
 * button Tag. Hovering a tile shows its buttons, and clicking one opens a store page built from
 * the locale, the URL product name and the session key.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    /// <summary>
    /// Interaction logic for StiSubscriptionsWindow.xaml
    /// </summary>
    public partial class StiSubscriptionsWindow : StiWindow, IStiDialogWindow
    {
        #region IStiDialogWindow
        /// <summary>
        /// Explicit interface member that forwards to Window.ShowDialog, so callers holding only
        /// the interface can open the window modally.
        /// </summary>
        Boolean? IStiDialogWindow.ShowDialog()
        {
            return ShowDialog();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("Cloud", "Subscriptions");
            groupBoxLicenseInformation.Header = StiLocalization.Get("Cloud", "LicenseInformation");
            groupBoxProducts.Header = StiLocalization.Get("Cloud", "Products");

            labelOwner.Text = Loc.GetCleaned("Cloud", "TextOwner");
            labelUserName.Text = Loc.GetCleaned("Cloud", "TextUserName");

            // Localized strings mark access keys with an ampersand, while WPF content uses an
            // underscore, so the marker is swapped to keep the mnemonic working.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonRefresh.Content = StiLocalization.Get("PropertyMain", "Refresh");
        }

        /// <summary>
        /// Rebuilds the product list from scratch; clearing first means a second call, as from
        /// Refresh, replaces the tiles instead of appending duplicates. With neither a license key
        /// nor a signed-in user, the panel stays empty and the owner and user name boxes keep
        /// whatever they held.
        /// </summary>
        private void Build()
        {
            progress.IsActive = true;

            wrapPanelRootProducts.Children.Clear();

            if (!String.IsNullOrEmpty(StiLicense.Key))
            {
                // Parses the stored key string into owner, user name and product list; everything
                // below reads from this parsed key.
                var key = StiLicenseKey.Get(StiLicense.Key);

                textBoxOwner.Text = key.Owner;
                textBoxUserName.Text = key.UserName;

                // Tiles appear in ascending numeric order of the product ident, not in the order
                // the products occur in the key.
                var products = key.Products.OrderBy(x => (long)x.Ident);
                foreach (var product in products)
                {
                    wrapPanelRootProducts.Children.Add(GetProductTile(product));
                }

                // A key with no products gets the same two trial tiles as a signed-in user without
                // a key.
                if (key.Products.Count < 1)
                {
                    wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.Designer, "Trial"));
                    wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.Cloud, "Trial"));
                }

                if (key.Products.Count > 0)
                {
                    // When some products exist but none of them grants cloud access, a Cloud tile
                    // labelled Basic is added so the cloud offer is still listed.
                    if (!key.Products.Any(p => p.IsCloudAvailable()))
                    {
                        wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.Cloud, "Basic"));
                    }
                }
            }
            else
            {
                if (StiAccountSettings.CurrentAccount != null && 
                    StiAccountSettings.CurrentAccount.User != null)
                {
                    // Without a key the owner is the account's first and last name joined by a
                    // space, for example Ann and Lee give Ann Lee.
                    textBoxOwner.Text = StiAccountSettings.CurrentAccount.User.FirstName + " " + StiAccountSettings.CurrentAccount.User.LastName;
                    textBoxUserName.Text = StiAccountSettings.CurrentAccount.User.UserName;

                    wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.Designer, "Trial"));
                    wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.Cloud, "Trial"));
                }
            }

            progress.IsActive = false;
        }

        /// <summary>
        /// Builds a tile for a product that is not licensed: image, product name, the given caption
        /// such as Trial or Basic, and an Upgrade button whose Tag holds the ident for
        /// ButtonTrial_Click. Only the Cloud ident gets an extra Show more button that opens the
        /// cloud product page.
        /// </summary>
        private ProductButton GetTrialProductTile(StiProductIdent ident, string textLicense)
        {
            var imageProduct = GetProductImage(ident);

            var stackText = new StackPanel();
            var labelProduct = new StiLabelDefault
            {
                Margin = new Thickness(0, 10, 6, 0),
                FontSize = 15,
                Text = GetProductName(ident)
            };

            var labelLicense = new StiLabelDefault
            {
                Margin = new Thickness(0, 4, 6, 4),
                FontSize = 12,
                Text = textLicense
            };

            stackText.Children.Add(labelProduct);
            stackText.Children.Add(labelLicense);

            // Visibility.Hidden rather than Collapsed keeps the button's layout space, so the tile
            // does not change size when Item_MouseEnter shows it.
            var buttonBuy = new PurchaseButton
            {
                Content = StiLocalization.Get("Buttons", "Upgrade"),
                Margin = new Thickness(10),
                Visibility = Visibility.Hidden,
                Tag = ident
            };
            buttonBuy.Click += ButtonTrial_Click;

            DockPanel.SetDock(imageProduct, Dock.Left);
            DockPanel.SetDock(stackText, Dock.Left);
            DockPanel.SetDock(buttonBuy, Dock.Right);

            // With LastChildFill off, the last docked child keeps its natural width instead of
            // stretching over the remaining space, so the right-docked buttons stay button sized.
            var dockProductPanel = new DockPanel { LastChildFill = false };
            dockProductPanel.Children.Add(imageProduct);
            dockProductPanel.Children.Add(stackText);
            dockProductPanel.Children.Add(buttonBuy);

            if (ident == StiProductIdent.Cloud)
            {
                var buttonMore = new StiButtonColor
                {
                    FontSize = 12,
                    Height = 28,
                    Content = StiLocalization.Get("Buttons", "ShowMore"),
                    Margin = new Thickness(10, 10, 0, 10),
                    Visibility = Visibility.Hidden
                };
                DockPanel.SetDock(buttonMore, Dock.Right);
                // Added after the Upgrade button and also docked right, so the DockPanel places it
                // to the left of that button.
                dockProductPanel.Children.Add(buttonMore);
                buttonMore.Click += MoreDetailsButton_Click;
            }

            var item = new ProductButton
            {
                Content = dockProductPanel
            };
            item.MouseEnter += Item_MouseEnter;
            item.MouseLeave += Item_MouseLeave;

            return item;
        }

        /// <summary>
        /// Builds a tile for a licensed product showing its name and expiration date. Its Renew
        /// button's Tag carries the whole product, so Button_Click can mark the purchase as a
        /// renewal.
        /// </summary>
        private ProductButton GetProductTile(StiLicenseProduct product)
        {
            var imageProduct = GetProductImage(product.Ident);

            var stackText = new StackPanel();
            var labelProduct = new StiLabelDefault
            {
                Margin = new Thickness(0, 4, 6, 0),
                FontSize = 15,
                Text = GetProductName(product.Ident)
            };

            // The date uses a day, full month name and four-digit year pattern, formatted with the
            // current culture.
            var labelExpiration = new StiLabelDefault
            {
                Margin = new Thickness(0, 4, 6, 4),
                FontSize = 12,
                Text = StiLocalization.Get("Cloud", "ExpiredDate") + ": " + product.ExpirationDate.ToString("dd MMMM yyyy")
            };

            // Compared against local time; an expired product gets a bold label in a fixed color
            // so it stands out from current ones.
            if (product.ExpirationDate < DateTime.Now)
            {
                labelExpiration.FontWeight = FontWeights.Bold;
                labelExpiration.Foreground = new SolidColorBrush(Color.FromRgb(184, 68, 1));
            }

            stackText.Children.Add(labelProduct);
            stackText.Children.Add(labelExpiration);

            var buttonBuy = new PurchaseButton
            {
                FontSize = 12,
                Content = StiLocalization.Get("Cloud", "ButtonRenew"),
                Margin = new Thickness(10),
                Visibility = Visibility.Hidden,
                Tag = product
            };
            buttonBuy.Click += Button_Click;

            DockPanel.SetDock(imageProduct, Dock.Left);
            DockPanel.SetDock(stackText, Dock.Left);
            DockPanel.SetDock(buttonBuy, Dock.Right);

            var dockProductPanel = new DockPanel { LastChildFill = false };
            dockProductPanel.Children.Add(imageProduct);
            dockProductPanel.Children.Add(stackText);
            dockProductPanel.Children.Add(buttonBuy);

            var item = new ProductButton
            {
                Content = dockProductPanel
            };
            item.MouseEnter += Item_MouseEnter;
            item.MouseLeave += Item_MouseLeave;

            return item;
        }

        /// <summary>
        /// Turns the colored product image registered for the ident into a WPF Image, centered with
        /// a 16-unit margin on every side.
        /// </summary>
        private Image GetProductImage(StiProductIdent ident)
        {
            var image = StiControlsWpfImages.ToImage(StiAccountImages.ProductsColor.GetByIdent(ident));
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.VerticalAlignment = VerticalAlignment.Center;
            image.Margin = new Thickness(16);
            return image;
        }

        /// <summary>
        /// Maps idents to display names; any ident not listed falls back to the Reports prefix plus
        /// its enum name in upper case.
        /// </summary>
        private string GetProductName(StiProductIdent ident)
        {
            switch (ident)
            {
                case StiProductIdent.All: return "Stimulsoft Ultimate";
                case StiProductIdent.DashboardsJs: return "Stimulsoft Dashboards.JS";
                case StiProductIdent.DashboardsWeb: return "Stimulsoft Dashboards.WEB";
                case StiProductIdent.DashboardsWin: return "Stimulsoft Dashboards.WIN";
                case StiProductIdent.DashboardsPhp: return "Stimulsoft Dashboards.PHP";
                case StiProductIdent.DashboardsAngular: return "Stimulsoft Dashboards.ANGULAR";
                case StiProductIdent.DashboardsPython: return "Stimulsoft Dashboards.PYTHON";
                case StiProductIdent.ReportsJs: return "Stimulsoft Reports.JS";
                case StiProductIdent.ReportsPhp: return "Stimulsoft Reports.PHP";
                case StiProductIdent.ReportsAvalonia: return "Stimulsoft Reports.AVALONIA";
                case StiProductIdent.ReportsAngular: return "Stimulsoft Reports.ANGULAR";
                case StiProductIdent.ReportsPython: return "Stimulsoft Reports.PYTHON";
                case StiProductIdent.Designer: return "Stimulsoft Designer";
                case StiProductIdent.Desktop: return "Stimulsoft Desktop";
                case StiProductIdent.Server: return "Stimulsoft Server";
                case StiProductIdent.Cloud: return "Stimulsoft Cloud";
                case StiProductIdent.DashboardsCloud: return "Stimulsoft Dashboards Cloud";
                case StiProductIdent.ReportsCloud: return "Stimulsoft Reports Cloud";
                case StiProductIdent.FormsJs: return "Stimulsoft Forms.JS";
                case StiProductIdent.FormsPhp: return "Stimulsoft Forms.PHP";
                case StiProductIdent.FormsWeb: return "Stimulsoft Forms.WEB";
                case StiProductIdent.FormsWin: return "Stimulsoft Forms.WIN";
            }

            return "Stimulsoft Reports." + ident.ToString().ToUpper();
        }

        /// <summary>
        /// Gives the product segment used in store links. The dashboards and cloud editions listed
        /// get fixed hyphenated names. Designer, Desktop, Server and Cloud are lowercased with
        /// their first two characters removed. Any other ident is just its enum name lowercased.
        /// </summary>
        private string GetUrlProductName(StiProductIdent ident)
        {
            switch (ident)
            {
                case StiProductIdent.DashboardsJs: return "dashboards-js";
                case StiProductIdent.DashboardsWeb: return "dashboards-web";
                case StiProductIdent.DashboardsWin: return "dashboards-win";
                case StiProductIdent.DashboardsPhp: return "dashboards-php";
                case StiProductIdent.DashboardsCloud: return "dashboards-cloud";
                case StiProductIdent.ReportsCloud: return "reports-cloud";

                case StiProductIdent.Designer:
                case StiProductIdent.Desktop:
                case StiProductIdent.Server:
                case StiProductIdent.Cloud:
                    return ident.ToString().ToLower().Remove(0, 2);
            }

            return ident.ToString().ToLower();
        }

        /// <summary>
        /// Lets a caller with only a native window handle become the owner; the owner must be set
        /// before ShowDialog so the modal window stays above that host window.
        /// </summary>
        public Boolean? ShowDialog(IntPtr intPtr)
        {
            var ownerHelper = new WindowInteropHelper(this);
            ownerHelper.Owner = intPtr;

            return ShowDialog();
        }

        /// <summary>
        /// Disables the whole window while working so the user cannot start a second refresh; the
        /// finally block restores it on every path, including the early returns.
        /// </summary>
        private async Task Refresh()
        {
            IsEnabled = false;
            progress.IsActive = true;

            // The handle is taken once and reused for both login checks, including the one in the
            // catch block.
            IntPtr handler = new WindowInteropHelper(this).Handle;

            try
            {
                // If the login check fails, the tiles are left as they were and only the finally
                // block runs.
                if (!StiAccountHelper.CheckIsLogin(handler))
                    return;

                await StiAccountMessageHelper.CheckNotificationsAsync();

                Build();
            }
            catch (StiServerException e)
            {
                // A server error that the account checker recognizes as a session notice leads to
                // a new login check and then a full retry. The retry is recursive, so each further
                // session notice repeats this while the login check succeeds.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(e.Notice))
                {
                    if (!StiAccountHelper.CheckIsLogin(handler))
                        return;

                    await Refresh();
                    return;
                }

                // Any other server error is shown in the error element with its message, and the
                // existing tiles are kept.
                error.Visibility = Visibility.Visible;
                error.Text = e.Message;
            }
            finally
            {
                progress.IsActive = false;
                IsEnabled = true;
            }
        }
        #endregion

        #region Handlers
        private void MoreDetailsButton_Click(object sender, RoutedEventArgs e)
        {
            // Only Russian and English pages are used; any non-Russian UI language gets the
            // English page.
            string lr = StiLocalization.IsRussian ? "ru" : "en";
            StiProcess.Start("https://www.stimulsoft.com/" + lr + "/products/cloud");
        }

        private void ButtonTrial_Click(object sender, RoutedEventArgs e)
        {
            // The Tag set in GetTrialProductTile holds the product ident, so it is unboxed here
            // rather than read from a license product.
            var button = sender as Button;
            var ident = (StiProductIdent)button.Tag;

            var locTrial = StiLocalization.IsRussian ? "ru" : "en";
            // The session key is the only query parameter, so it opens the query string with a
            // question mark.
            var strTrial = string.Format("?sessionKey={0}", StiAccountSettings.CurrentAccount.User.SessionKey);

            var link = string.Format("https://www.stimulsoft.com/{0}/online-store/purchase/{1}{2}", locTrial, GetUrlProductName(ident), strTrial);
            StiProcess.Start(link);
        }

        /// <summary>
        /// Opens the renewal page for the product stored in the Tag by GetProductTile.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            var product = button.Tag as StiLicenseProduct;
            string typeRenewal = String.Empty;
            // A license product in the Tag marks the purchase as a renewal.
            if (product != null)
                typeRenewal = "?type=renewal";
            // Unlike the other handlers, the locale comes from the culture name: only an exact ru
            // keeps Russian, and every other culture falls back to en.
            string localization = StiLocalization.CultureName;
            if (localization != "ru")
                localization = "en";
            // When the renewal flag is present it opens the query string, so the session key that
            // follows is joined with an ampersand; otherwise the session key opens it with a
            // question mark.
            string sessionKeyState = product != null ?
                string.Format("&sessionKey={0}", StiAccountSettings.CurrentAccount.User.SessionKey)
                : string.Format("?sessionKey={0}", StiAccountSettings.CurrentAccount.User.SessionKey);

            // For a Russian culture this yields the ru store path, the URL product name, then
            // ?type=renewal and &sessionKey with the user's key.
            string link = string.Format("https://www.stimulsoft.com/{0}/online-store/purchase/{1}{2}{3}",
                localization, GetUrlProductName(product.Ident), typeRenewal, sessionKeyState);

            StiProcess.Start(link);
        }

        /// <summary>
        /// async void is needed for an event handler; Refresh catches server exceptions itself and
        /// re-enables the window in its finally block.
        /// </summary>
        private async void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            await Refresh();
        }

        /// <summary>
        /// Hides every direct child of the tile's dock panel that is a Button, putting the purchase
        /// and Show more buttons out of sight once the pointer leaves.
        /// </summary>
        private void Item_MouseLeave(object sender, MouseEventArgs e)
        {
            var item = sender as ProductButton;
            var panel = item.Content as DockPanel;

            foreach (UIElement element in panel.Children)
            {
                var button = element as Button;
                if (button != null)
                    button.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Counterpart of Item_MouseLeave that shows the tile's buttons while the pointer is over
        /// it. Both handlers rely on the tile's Content being the DockPanel built by the tile
        /// factories.
        /// </summary>
        private void Item_MouseEnter(object sender, MouseEventArgs e)
        {
            var item = sender as ProductButton;
            var panel = item.Content as DockPanel;

            foreach (UIElement element in panel.Children)
            {
                var button = element as Button;
                if (button != null)
                    button.Visibility = Visibility.Visible;
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops the Escape press from routing further before the
                // window closes.
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Handler of the event. The event occurs when the page is loaded.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The first fill uses the license already in memory, without the login or notification
            // checks that Refresh performs.
            Build();
        }
        #endregion

        #region Controls

        public StiSubscriptionsWindow()
        {
            // InitializeComponent must run first, since Localize writes to the named controls that
            // the XAML creates.
            this.InitializeComponent();
            Localize();
        }
        #endregion
    }
}
