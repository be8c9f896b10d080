/*
 * Shows the signed-in user's license subscriptions as a panel of product tiles and opens store
 * pages for renewals, upgrades and cloud details. Build fills the owner and user-name boxes and
 * the tile panel, either from the license key or, when there is none, from the current account's
 * user. Two tile factories share one layout of image, name-and-status text and hover-revealed
 * action buttons, and store in each button's Tag what the click handlers later read back. Build
 * runs on Loaded, on account user-info changes and after a successful refresh.
 */
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Accounts.Wpf.Notifications;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Accounts.Wpf.Account
{
    /// <summary>
    /// Interaction logic for StiAccountSubscriptionControl.xaml.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiAccountSubscriptionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owner window handle from the constructor, passed to the account checker's login checks
        /// during refresh.
        /// </summary>
        private IntPtr intPtrOwner;

        #endregion

        #region Methods
        /// <summary>
        /// Sets the static captions from localization resources. The constructor calls it once, so
        /// a language change made later is applied only when this is called again.
        /// </summary>
        public void Localize()
        {
            labelSubscription.Text = StiLocalization.Get("Cloud", "Subscriptions");
            groupBoxProducts.Header = StiLocalization.Get("Cloud", "Products");
            labelOwner.Text = Loc.GetCleaned("Cloud", "TextOwner");
            labelUserName.Text = Loc.GetCleaned("Cloud", "TextUserName");
            buttonRefresh.Content = StiLocalization.Get("PropertyMain", "Refresh");
        }

        /// <summary>
        /// Rebuilds the tile panel from scratch. A license key takes priority; otherwise account
        /// user data is used. With neither, the panel stays empty and the owner and user-name boxes
        /// keep their previous text.
        /// </summary>
        private void Build()
        {
            progress.IsActive = true;

            // Clearing first keeps repeated calls from Loaded, user-info changes and refresh from
            // adding duplicate tiles.
            wrapPanelRootProducts.Children.Clear();

            if (!string.IsNullOrEmpty(StiLicense.Key))
            {
                var licKey = StiLicenseKey.Get(StiLicense.Key);

                textBoxOwner.Text = licKey.Owner;
                textBoxUserName.Text = licKey.UserName;

                // Sorts by the numeric value of the product identifier, so tiles appear in enum
                // order rather than in key order.
                var products = licKey.Products.OrderBy(x => (long)x.Ident);

                foreach (var product in products)
                {
                    wrapPanelRootProducts.Children.Add(GetProductTile(product));
                }

                // A key with no products gets Designer and Cloud trial tiles, the same pair that
                // an account without a key gets.
                if (licKey.Products.Count < 1)
                {
                    wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.BIDesigner, "Trial"));
                    wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.BICloud, "Trial"));
                }

                // If products exist but none reports cloud availability, one extra Cloud tile
                // labelled "Basic" is appended after the licensed products.
                if (licKey.Products.Count > 0)
                {
                    var availableCloud = licKey.Products.Any(p => p.IsCloudAvailable());
                    if (!availableCloud)
                    {
                        wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.BICloud, "Basic"));
                    }
                }
            }
            else if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
            {
                // The owner is built as first name, a space and last name; a null part turns into
                // an empty string through string concatenation.
                textBoxOwner.Text = StiAccountSettings.CurrentAccount.User.FirstName + " " + StiAccountSettings.CurrentAccount.User.LastName;
                textBoxUserName.Text = StiAccountSettings.CurrentAccount.User.UserName;

                wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.BIDesigner, "Trial"));
                wrapPanelRootProducts.Children.Add(GetTrialProductTile(StiProductIdent.BICloud, "Trial"));
            }

            progress.IsActive = false;
        }

        /// <summary>
        /// Builds a tile for a product the user has no license for. The purchase button's Tag holds
        /// the identifier itself, which ButtonTrial_Click casts back.
        /// </summary>
        private ProductButton GetTrialProductTile(StiProductIdent ident, string textLicense)
        {
            var stackPanel = new StackPanel()
            {
                VerticalAlignment = VerticalAlignment.Center
            };

            var textBlockName = new StiLabelDefault()
            {
                Margin = new Thickness(6, 0, 6, 0),
                FontSize = 15,
                Text = GetProductName(ident),
            };
            var textBlockUser = new StiLabelDefault()
            {
                Margin = new Thickness(6, 6, 0, 0),
                FontSize = 12,
                Text = textLicense,
            };

            stackPanel.Children.Add(textBlockName);
            stackPanel.Children.Add(textBlockUser);

            // Starts hidden; ButtonItem_MouseEnter shows it while the pointer is over the tile,
            // and Hidden rather than Collapsed keeps the tile from changing size.
            var purchaseButton = new PurchaseButton()
            {
                Height = 28,
                Content = StiLocalization.Get("Buttons", "Upgrade"),
                Margin = new Thickness(10),
                MinWidth = 80,
                Tag = ident,
                Visibility = Visibility.Hidden
            };
            purchaseButton.Click += ButtonTrial_Click;

            var image = GetProductImage(ident);

            DockPanel.SetDock(image, Dock.Left);
            DockPanel.SetDock(stackPanel, Dock.Left);
            // Docking the buttons right with LastChildFill off keeps them at the right edge
            // instead of stretching the last one across the free space.
            DockPanel.SetDock(purchaseButton, Dock.Right);

            var dockPanel = new DockPanel()
            {
                LastChildFill = false
            };

            dockPanel.Children.Add(image);
            dockPanel.Children.Add(stackPanel);
            dockPanel.Children.Add(purchaseButton);

            // Only the Cloud tile gets a second, details button. It is added after the purchase
            // button, so it docks to the purchase button's left.
            if (ident == StiProductIdent.BICloud)
            {
                var moreDetailsButton = new StiButtonColor()
                {
                    Height = 28,
                    Content = StiLocalization.Get("Buttons", "ShowMore"),
                    Margin = new Thickness(10, 10, 0, 10),
                    MinWidth = 80,
                    Visibility = Visibility.Hidden,
                    Padding = new Thickness(10, 0, 10, 0)
                };
                DockPanel.SetDock(moreDetailsButton, Dock.Right);

                dockPanel.Children.Add(moreDetailsButton);

                moreDetailsButton.Click += MoreDetailsButton_Click;
            }

            // The tile itself is a button whose content is the dock panel, and the hover handlers
            // search that panel for child buttons.
            var button = new ProductButton
            {
                Content = dockPanel,
            };

            button.MouseEnter += ButtonItem_MouseEnter;
            button.MouseLeave += ButtonItem_MouseLeave;

            return button;
        }

        /// <summary>
        /// Builds a tile for a licensed product, showing its expiration date with a day, full month
        /// name and year format. The purchase button's Tag holds the whole license product for
        /// Button_Click.
        /// </summary>
        private ProductButton GetProductTile(StiLicenseProduct product)
        {
            var stackPanel = new StackPanel()
            {
                VerticalAlignment = VerticalAlignment.Center
            };

            var textBlockName = new StiLabelDefault()
            {
                Margin = new Thickness(6, 0, 6, 0),
                FontSize = 15,
                Text = GetProductName(product.Ident),
            };
            var textBlockUser = new StiLabelDefault()
            {
                Margin = new Thickness(6, 6, 0, 0),
                FontSize = 12,
                Text = $"{StiLocalization.Get("Cloud", "ExpiredDate")}: {product.ExpirationDate.ToString("dd MMMM yyyy")}",
            };

            // Compares with local time, so a date earlier today already counts as expired and the
            // text turns bold with a custom brush.
            if (product.ExpirationDate < DateTime.Now) 
            {
                textBlockUser.FontWeight = FontWeights.Bold;
                textBlockUser.Foreground = new SolidColorBrush(Color.FromRgb(184, 68, 1));
            }

            stackPanel.Children.Add(textBlockName);
            stackPanel.Children.Add(textBlockUser);

            var purchaseButton = new PurchaseButton()
            {
                Height = 28,
                Content = StiLocalization.Get("Cloud", "ButtonRenew"),
                Margin = new Thickness(10),
                MinWidth = 80,
                Visibility = Visibility.Hidden,
                Tag = product
            };
            purchaseButton.Click += Button_Click;

            var image = GetProductImage(product.Ident);

            DockPanel.SetDock(image, Dock.Left);
            DockPanel.SetDock(stackPanel, Dock.Left);
            DockPanel.SetDock(purchaseButton, Dock.Right);

            var dockPanel = new DockPanel()
            {
                LastChildFill = false
            };

            dockPanel.Children.Add(image);
            dockPanel.Children.Add(stackPanel);
            dockPanel.Children.Add(purchaseButton);

            var button = new ProductButton
            {
                Content = dockPanel,
            };

            button.MouseEnter += ButtonItem_MouseEnter;
            button.MouseLeave += ButtonItem_MouseLeave;

            return button;
        }

        /// <summary>
        /// Loads the coloured product icon for the identifier from the account image set and
        /// centres it with a 16-unit margin on every side.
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
        /// Maps identifiers to display names; the four forms identifiers share one name. Any
        /// identifier not listed falls through to a prefixed name built from the enum name in upper
        /// case.
        /// </summary>
        private string GetProductName(StiProductIdent ident)
        {
            switch (ident)
            {
                case StiProductIdent.Ultimate:
                    {
                        return "Stimulsoft Ultimate";
                    }
                case StiProductIdent.DbsJs:
                    {
                        return "Stimulsoft Dashboards.JS";
                    }
                case StiProductIdent.DbsWeb:
                    {
                        return "Stimulsoft Dashboards.WEB";
                    }
                case StiProductIdent.DbsWin:
                    {
                        return "Stimulsoft Dashboards.WIN";
                    }
                case StiProductIdent.DbsPhp:
                    {
                        return "Stimulsoft Dashboards.PHP";
                    }
                case StiProductIdent.DbsAngular:
                    {
                        return "Stimulsoft Dashboards.ANGULAR";
                    }
                case StiProductIdent.DbsPython:
                    {
                        return "Stimulsoft Dashboards.PYTHON";
                    }
                case StiProductIdent.Js:
                    {
                        return "Stimulsoft Reports.JS";
                    }
                case StiProductIdent.Php:
                    {
                        return "Stimulsoft Reports.PHP";
                    }
                case StiProductIdent.Angular:
                    {
                        return "Stimulsoft Reports.ANGULAR";
                    }
                case StiProductIdent.Avalonia:
                    {
                        return "Stimulsoft Reports.AVALONIA";
                    }
                case StiProductIdent.Python:
                    {
                        return "Stimulsoft Reports.PYTHON";
                    }
                case StiProductIdent.BIDesigner:
                    {
                        return "Stimulsoft Designer";
                    }
                case StiProductIdent.BIDesktop:
                    {
                        return "Stimulsoft Desktop";
                    }
                case StiProductIdent.BIServer:
                    {
                        return "Stimulsoft Server";
                    }
                case StiProductIdent.BICloud:
                    {
                        return "Stimulsoft Cloud";
                    }
                case StiProductIdent.CloudDashboards:
                    {
                        return "Stimulsoft Dashboards Cloud";
                    }
                case StiProductIdent.CloudReports:
                    {
                        return "Stimulsoft Reports Cloud";
                    }

                case StiProductIdent.PdfForms:
                case StiProductIdent.FormsJs:
                case StiProductIdent.FormsAngular:
                case StiProductIdent.FormsPhp:
                    {
                        return "Stimulsoft PDF Forms";
                    }
            }

            // For example, an identifier named Wpf would become the prefix followed by "WPF".
            return "Stimulsoft Reports." + ident.ToString().ToUpper();
        }

        /// <summary>
        /// Produces the product segment of store purchase URLs. The dashboard and cloud variants
        /// have hyphenated slugs, and any other identifier is its enum name in lower case.
        /// </summary>
        private string GetUrlProductName(StiProductIdent ident)
        {
            switch (ident)
            {
                case StiProductIdent.DbsJs:
                    {
                        return "dashboards-js";
                    }
                case StiProductIdent.DbsWeb:
                    {
                        return "dashboards-web";
                    }
                case StiProductIdent.DbsWin:
                    {
                        return "dashboards-win";
                    }
                case StiProductIdent.DbsPhp:
                    {
                        return "dashboards-php";
                    }
                case StiProductIdent.CloudDashboards:
                    {
                        return "dashboards-cloud";
                    }
                case StiProductIdent.CloudReports:
                    {
                        return "reports-cloud";
                    }
                case StiProductIdent.BIDesigner:
                case StiProductIdent.BIDesktop:
                case StiProductIdent.BIServer:
                case StiProductIdent.BICloud:
                    {
                        // Lower-cases and then strips the first two characters, so BIDesigner
                        // becomes "bidesigner" and then "designer", and BICloud becomes "cloud".
                        var str = ident.ToString().ToLower();
                        return str.Remove(0, 2);
                    }
            }
            return ident.ToString().ToLower();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Applies the theme before InitializeComponent so that the controls the XAML creates pick
        /// up the theme resources. The handler subscription needs a non-null current account.
        /// </summary>
        public StiAccountSubscriptionControl(IntPtr intPtrOwner)
        {
            StiWpfV3ThemeHelper.InitTheme(this);
            InitializeComponent();
            this.intPtrOwner = intPtrOwner;

            Localize();

            StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
        }

        /// <summary>
        /// Disables the whole control while it checks the login, refreshes notifications and
        /// rebuilds. The finally block restores the progress ring and enabled state whether this
        /// succeeds or fails.
        /// </summary>
        private async Task RefreshAsync()
        {
            this.IsEnabled = false;
            progress.IsActive = true;

            try
            {
                // If the login check fails, nothing is rebuilt and no error is shown.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(intPtrOwner))
                {
                    await StiAccountMessageHelper.CheckNotificationsAsync();
                    Build();
                }
            }
            catch (StiServerException e)
            {
                // A server exception carrying a session notice is handled by logging in again and
                // running the refresh again recursively. Any other server exception shows its
                // message in the error text, and that text is not cleared by later successful
                // refreshes.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(e.Notice))
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(intPtrOwner))
                    {
                        // The nested call's finally re-enables the control before this call's
                        // finally runs. A retry happens only when the second login check succeeds,
                        // so the recursion stops once login fails.
                        await RefreshAsync();
                    }
                }
                else
                {
                    error.Visibility = Visibility.Visible;
                    error.Text = e.Message;
                }
            }
            finally
            {
                progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the tiles whenever the account's user data changes, which also refreshes the
        /// owner and user-name boxes on the fallback path.
        /// </summary>
        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            Build();
        }

        /// <summary>
        /// Opens the cloud product page in Russian when the UI is Russian and in English otherwise.
        /// </summary>
        private void MoreDetailsButton_Click(object sender, RoutedEventArgs e)
        {
            var culture = StiLocalization.IsRussian ? "ru" : "en";
            StiProcess.Start($"https://www.vendor.example/{culture}/products/cloud");
        }

        /// <summary>
        /// Opens the purchase page for the identifier stored in the tile's Tag, passing the user's
        /// session key as the only query parameter.
        /// </summary>
        private void ButtonTrial_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var prod = (StiProductIdent)button.Tag;

            var culture = StiLocalization.IsRussian ? "ru" : "en";
            var sessionKey = $"?sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}";
            var url = $"https://www.vendor.example/{culture}/online-store/purchase/{GetUrlProductName(prod)}{sessionKey}";
            StiProcess.Start(url);
        }

        /// <summary>
        /// Opens the store for a licensed product. While the grace period after expiration is still
        /// running, it opens a renewal, and after that a plain purchase.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var lic = button.Tag as StiLicenseProduct;

            var type = string.Empty;

            // Decides whether the URL carries a renewal type parameter, which then sets how the
            // session key is joined.
            var isUpgradeOrRenewal = lic is not null && !StiProductHelper.IsGracePeriodOver(lic.ExpirationDate);
            if (isUpgradeOrRenewal)
            {
                type = "?type=renewal";
            }

            var culture = StiLocalization.CultureName;
            // Any culture other than "ru" is sent as "en", unlike the other handlers, which use
            // the Russian flag.
            if (culture != "ru")
                culture = "en";

            // The session key follows a type parameter with "&" and otherwise starts the query
            // with "?". For example, a product with a "dashboards-web" slug inside the grace
            // period yields ".../dashboards-web?type=renewal&sessionKey=...".
            var sessionKey = isUpgradeOrRenewal ?
                $"&sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}" :
                $"?sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}";

            var url = $"https://www.vendor.example/{culture}/online-store/purchase/{GetUrlProductName(lic.Ident)}{type}{sessionKey}";
            StiProcess.Start(url);
        }

        /// <summary>
        /// The async void handler lets the click wait on RefreshAsync; RefreshAsync handles only
        /// server exceptions itself.
        /// </summary>
        private async void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            await RefreshAsync();
        }

        /// <summary>
        /// Hides every direct child of the tile's panel that is a Button, which on Cloud trial
        /// tiles includes the details button as well as the purchase button.
        /// </summary>
        private void ButtonItem_MouseLeave(object sender, MouseEventArgs e)
        {
            var panel = (sender as ProductButton).Content as Panel;
            foreach (var child in panel.Children)
            {
                if (child is Button button)
                {
                    button.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Shows the same child buttons that MouseLeave hides, so the action buttons appear only
        /// while the pointer is over the tile.
        /// </summary>
        private void ButtonItem_MouseEnter(object sender, MouseEventArgs e)
        {
            var panel = (sender as ProductButton).Content as Panel;
            foreach (var child in panel.Children)
            {
                if (child is Button button)
                {
                    button.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// The first build happens on Loaded rather than in the constructor.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Build();
        }
        #endregion
    }
}
