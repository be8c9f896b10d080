using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Text.RegularExpressions;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Gives the font family of the icon font and the text which shows an icon in it.
    /// </summary>
    public static class StiFontIconsHelper
    {
        #region Fields
        /// <summary>
        /// Each icon has its own character in the private use area of Unicode, in the order of
        /// StiFontIcons, so the text of an icon turns back into the icon.
        /// </summary>
        private const int FirstSymbol = 0xE000;

        /// <summary>
        /// The groups of the icon font's own symbols (Appleinc to Fonticons), each with the first words of the names of its
        /// icons; a name goes to the first group that holds its first words, a symbol no group names is a web application icon.
        /// </summary>
        private static readonly (StiFontIconGroup Group, string[] Names)[] GroupNames =
        {
            (StiFontIconGroup.PaymentIcons, new[] { "CreditCard", "Paypal", "GoogleWallet", "CcVisa", "CcMastercard", "CcDiscover",
                "CcAmex", "CcPaypal", "CcStripe", "CcJcb", "CcDinersClub" }),
            (StiFontIconGroup.AccessibilityIcons, new[] { "Wheelchair", "Tty", "Cc", "Blind", "Braille", "Deaf", "LowVision",
                "SignLanguage", "UniversalAccess", "AssistiveListening", "AudioDescription", "AmericanSignLanguage" }),
            (StiFontIconGroup.HandIcons, new[] { "Hand", "Thumbs" }),
            (StiFontIconGroup.TransportationIcons, new[] { "Ambulance", "Bicycle", "Bus", "Car", "Taxi", "FighterJet", "Motorcycle",
                "Plane", "Rocket", "Ship", "SpaceShuttle", "Subway", "Train", "Truck" }),
            (StiFontIconGroup.GenderIcons, new[] { "Venus", "Mars", "Mercury", "Transgender", "Neuter", "Genderless", "Male", "Female" }),
            (StiFontIconGroup.FileTypeIcons, new[] { "File" }),
            (StiFontIconGroup.SpinnerIcons, new[] { "Spinner", "CircleONotch", "Refresh", "Cog" }),
            (StiFontIconGroup.FormControlIcons, new[] { "CheckSquare", "Square", "SquareO", "CircleO", "CircleThin", "DotCircle",
                "PlusSquare", "MinusSquare", "InusSquare", "Toggle" }),
            (StiFontIconGroup.CurrencyIcons, new[] { "Eur", "Gbp", "Usd", "Inr", "Jpy", "Rub", "Krw", "Btc", "Try", "Ils", "Money", "Viacoin" }),
            (StiFontIconGroup.TextEditorIcons, new[] { "Font", "Bold", "Italic", "Text", "Align", "List", "Outdent", "Indent",
                "Strikethrough", "Underline", "Table", "Columns", "Clipboard", "Undo", "Repeat", "Link", "ChainBroken", "Paperclip",
                "Eraser", "Scissors", "Superscript", "Subscript", "Header", "Paragraph", "FloppyO", "FilesO", "Th", "Clone" }),
            (StiFontIconGroup.DirectionalIcons, new[] { "Arrow", "Arrows", "Chevron", "Angle", "Caret", "LongArrow", "Exchange",
                "LevelUp", "LevelDown" }),
            (StiFontIconGroup.VideoPlayerIcons, new[] { "Play", "Pause", "Stop", "Forward", "Backward", "Eject", "Expand", "Compress",
                "StepBackward", "StepForward", "FastBackward", "FastForward", "Random", "YoutubePlay" }),
            (StiFontIconGroup.BrandIcons, new[] { "Appleinc", "Windows", "Twitter", "Facebook", "Linkedin", "Github", "Pinterest",
                "GooglePlus", "Google", "Youtube", "Xing", "Dropbox", "StackOverflow", "Instagram", "Flickr", "Adn", "Bitbucket", "Tumblr",
                "Apple", "Android", "Linux", "Dribbble", "Skype", "Foursquare", "Trello", "Gratipay", "Vk", "Weibo", "Renren", "Pagelines",
                "StackExchange", "Vimeo", "Slack", "Wordpress", "Openid", "Yahoo", "Reddit", "Stumbleupon", "Delicious", "Digg",
                "PiedPiper", "Drupal", "Joomla", "Behance", "Steam", "Spotify", "Deviantart", "Soundcloud", "Vine", "Codepen", "Jsfiddle",
                "Rebel", "Empire", "Git", "HackerNews", "TencentWeibo", "Qq", "Weixin", "Slideshare", "Twitch", "Yelp", "Lastfm",
                "Ioxhost", "Angellist", "Meanpath", "Buysellads", "Connectdevelop", "Dashcube", "Forumbee", "Leanpub", "Sellsy",
                "Shirtsinbulk", "Simplybuilt", "Skyatlas", "Whatsapp", "Medium", "YCombinator", "OptinMonster", "Opencart",
                "Expeditedssl", "Gg", "Tripadvisor", "Odnoklassniki", "GetPocket", "WikipediaW", "Safari", "Chrome", "Firefox", "Opera",
                "InternetExplorer", "Contao", "Px500", "Amazon", "Houzz", "BlackTie", "Fonticons", "Maxcdn", "Html5", "Css3" }),
            (StiFontIconGroup.MedicalIcons, new[] { "Heartbeat", "Heart", "HospitalO", "HSquare", "Medkit", "Stethoscope", "UserMd" })
        };
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new family of the icon font, which the caller disposes. The icon font does not
        /// ship with the program, so the generic sans serif family stands in for it.
        /// </summary>
        public static FontFamily GetFontFamilyIcons()
        {
            return new FontFamily(GenericFontFamilies.SansSerif);
        }

        /// <summary>
        /// Draws the icon in the color on a new transparent image of the size, which the caller disposes.
        /// </summary>
        public static Image ConvertFontIconToImage(StiFontIcons icon, Color color, int width, int height)
        {
            var image = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (var g = Graphics.FromImage(image))
            using (var family = GetFontFamilyIcons())
            using (var font = new Font(family, Math.Max(1, height) * 0.75f, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(color))
                g.DrawString(GetContent(icon), font, brush, 0, 0);
            return image;
        }

        /// <summary>
        /// Returns the font that the icons are drawn with (see GetFontFamilyIcons).
        /// </summary>
        public static StiFont GetFont()
        {
            using (var family = GetFontFamilyIcons())
                return new StiFont(family.Name, 8f, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Returns the text of the icon: its symbol in the icon font.
        /// </summary>
        public static string GetContent(this StiFontIcons icon)
        {
            return ((char)(FirstSymbol + (int)icon)).ToString();
        }

        /// <summary>
        /// The glyph of the icon, null where no icon is set.
        /// </summary>
        public static string GetContent(this StiFontIcons? icon)
        {
            return icon == null ? null : GetContent(icon.Value);
        }

        /// <summary>
        /// Returns the icons of a group in the order of StiFontIcons. The sets and symbols before the icon font's own
        /// (Latin5 to ManWoman) and the dashboards' own after it are the other icons; no icon is of the group None.
        /// </summary>
        public static List<StiFontIcons> GetFontIcons(StiFontIconGroup group)
        {
            return Enum.GetValues(typeof(StiFontIcons)).Cast<StiFontIcons>()
                .Where(icon => icon != StiFontIcons.None && GetGroup(icon) == group).ToList();
        }

        private static StiFontIconGroup GetGroup(StiFontIcons icon)
        {
            if (icon < StiFontIcons.Appleinc || icon > StiFontIcons.Fonticons) return StiFontIconGroup.OtherIcons;

            var name = icon.ToString();
            if (name.Contains("Chart")) return StiFontIconGroup.ChartIcons;

            foreach (var group in GroupNames)
            {
                if (group.Names.Any(n => name.StartsWith(n, StringComparison.Ordinal) && (name.Length == n.Length || !char.IsLower(name[n.Length]))))
                    return group.Group;
            }
            return StiFontIconGroup.WebApplicationIcons;
        }

        /// <summary>
        /// Returns the title of a group: the words of its name.
        /// </summary>
        public static string GetGroupIconsName(StiFontIconGroup group)
        {
            return Regex.Replace(group.ToString(), "\\B([A-Z])", " $1");
        }
        #endregion
    }
}
