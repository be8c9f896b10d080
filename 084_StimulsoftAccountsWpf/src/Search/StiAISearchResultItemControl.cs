/*
 * Displays one AI search hit: its title, an optional product tag, content flattened to one line
 * and shortened, an origin label colored by source, and a path. The hit is kept so the product
 * button can open its Url in an external process.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Server.Objects.AI;

namespace Stimulsoft.Accounts.Wpf.Search
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiAISearchResultItemControl : System.Windows.Controls.UserControl
    {
        #region Fields
        private StiAISearchKnowledge searchKnowledge;
        #endregion

        #region Methods
        /// <summary>
        /// Leaves searchKnowledge null, so the product button handler does nothing for this
        /// instance.
        /// </summary>
        public StiAISearchResultItemControl()
        {

        }

        internal StiAISearchResultItemControl(StiAISearchKnowledge searchKnowledge)
        {
            InitializeComponent();
            this.searchKnowledge = searchKnowledge;
            Build(searchKnowledge);
        }

        /// <summary>
        /// Renames the passed object's Origin in place to its display form, for example "youtube"
        /// becomes "YouTube". Unknown origins are shown unchanged with the default color, and
        /// "github" is renamed without a color.
        /// </summary>
        private void Build(Server.Objects.AI.StiAISearchKnowledge result)
        {
            this.textBlockTitle.Text = result.Title;
            if (!string.IsNullOrEmpty(result.Product))
                this.textBlockProduct.Text = " [" + result.Product + "]";
            
            this.textBlockContent.Text = ProcessContentText(result.Content);
            if (result.Origin == "youtube")
            {
                result.Origin = "YouTube";
                this.textBlockOrigin.Foreground = StiColorHelper.ParseHexColor("#c8452b");
            }
            else if (result.Origin == "docs")
            {
                result.Origin = "Docs";
                this.textBlockOrigin.Foreground = StiColorHelper.ParseHexColor("#1f5abf");
            }
            else if (result.Origin == "samples")
            {
                result.Origin = "Samples";
                this.textBlockOrigin.Foreground = StiColorHelper.ParseHexColor("#18937f");
            }
            else if (result.Origin == "blog")
            {
                result.Origin = "Blog";
                this.textBlockOrigin.Foreground = StiColorHelper.ParseHexColor("#af0faa");
            }
            else if (result.Origin == "github")
            {
                result.Origin = "GitHub";
            }
            if (!string.IsNullOrEmpty(result.Origin))
                this.textBlockOrigin.Text = "[" + result.Origin + "] 🔗";

            // Appends to any text already set in markup. If the path text ends up empty, the block
            // is collapsed.
            if (!string.IsNullOrEmpty(result.Path))
                this.textBlockPath.Text += "[" + result.Path + "]";

            if (string.IsNullOrEmpty(this.textBlockPath.Text))
            {
                this.textBlockPath.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes line breaks and keeps at most 170 characters. For example, 200 characters with
        /// newlines become their first 170 characters plus "...", which is 173 characters.
        /// </summary>
        public static string ProcessContentText(string input)
        {
            var result = input.Replace("\r", "").Replace("\n", "");
            if (result.Length > 170)
            {
                result = result.Substring(0, 170) + "...";
            }
            return result;
        }
        private void ButtonProduct_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when there is no stored hit or when its Url is empty.
            if (searchKnowledge != null && !string.IsNullOrEmpty(searchKnowledge.Url))
            {
                StiProcess.Start(searchKnowledge.Url);
            }
        }
        #endregion
    }
}
