/*
 * Fills the publish window from a report: a warning banner from the first check result, generated
 * code text and a NuGet id from a code builder, and radio-button lists for localization files,
 * data connections and report parameters. GetBuilder supplies the builder for both the checks and
 * the code generation. Each list builder returns early once its panel has children, so repeated
 * calls don't duplicate buttons. Every radio button reports selection through CheckedChanged, and
 * overflow items start collapsed behind a "more" button handled by ButtonShowMore_Click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Publish;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Publish.Builders;
using Stimulsoft.Report.Options;
using Stimulsoft.Report.Helper;
using System.IO;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    public partial class StiPublishWindow : StiWindow, IStiPublishWindow
    {
        #region Methods

        private void CheckWarnings(StiReport report)
        {
            var builder = GetBuilder(report);
            var checks = builder.Check();

            // The banner is visible only when the check returns at least one item. With three
            // results, only the first one's messages appear.
            this.panelWarning.Visibility = To(checks.Count > 0);
            if (checks.Count > 0)
            {
                this.textWarning.Text = checks[0].ShortMessage;
                this.panelWarning.ToolTip = checks[0].LongMessage;
            }
        }

        private void BuildCode(StiReport report)
        {
            var builder = GetBuilder(report);
            var codeBuilder = builder as StiCodeBuilder;
            
            // Clearing first means a builder that isn't a StiCodeBuilder leaves empty code, no
            // tooltip and a null nuGetId, rather than values from an earlier report.
            nuGetId = null;
            this.hyperlinkNuGet.ToolTip = string.Empty;
            this.textBoxCode.Text = string.Empty;

            if (codeBuilder != null)
            {
                this.textBoxCode.Text = codeBuilder.BuildCode();
                this.textBoxCode.SyntaxHighlighting = codeBuilder.SyntaxHighlighting;
                nuGetId = codeBuilder.NuGetId;
                this.hyperlinkNuGet.ToolTip = codeBuilder.NuGetId;
            }
            // The NuGet hyperlink is hidden in both branches, even when an id was just set.
            this.hyperlinkNuGet.Visibility = To(false);

            this.buttonPublish.Content = GetPublishButtonContent();
        }

        private void BuildLocalization()
        {
            // The panel is filled only once; later calls keep the existing buttons and selection.
            if (this.panelLocalization.Children.Count > 0) return;

            var path = StiOptions.Localization.GetDirectory();
            if (!Directory.Exists(path)) return;
            
            var files = Directory.EnumerateFiles(path, "*.xml");
            if (!files.Any()) return;

            // More than ten XML files switches to compact mode: only the listed default codes stay
            // visible, and a show-more button is appended. For example, with twelve files an "it"
            // button is collapsed.
            var isManyFiles = files.Count() > 10;
            var defLocalizations = new[] { "cs", "de", "en", "es", "fr", "pl", "ru", "zh-CHS" };

            // "Auto" is added first and starts checked, so it is the initial selection.
            this.buttonAutoLocalizaton = new PublishRadioButton()
            {
                Content = "Auto",
                Tag = "Auto",
                IsChecked = true
            };
            this.buttonAutoLocalizaton.Checked += CheckedChanged;
            this.panelLocalization.Children.Add(buttonAutoLocalizaton);

            foreach (var file in files)
            {
                // The substring test runs on the full path, so "server" or "ext" anywhere in it
                // skips the file.
                if (!file.Contains("server") && !file.Contains("ext"))
                {
                    var name = Path.GetFileNameWithoutExtension(file);

                    var button = new PublishRadioButton()
                    {
                        Content = name,
                        Tag = name
                    };
                    button.Checked += CheckedChanged;
                    
                    if (isManyFiles && !defLocalizations.Contains(name))
                    {
                        button.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    // The first listed file becomes the default unless an "en" file appears, which
                    // then replaces it whatever its position.
                    if (this.buttonDefaultLocalizaton == null) this.buttonDefaultLocalizaton = button;
                    if (name == "en") this.buttonDefaultLocalizaton = button;

                    this.panelLocalization.Children.Add(button);
                }
            }

            if (isManyFiles)
            {
                var buttonMore = new PublishButtonMore()
                {
                    Name = "buttonLocalizationShowMore",
                };
                buttonMore.Click += ButtonShowMore_Click;
                buttonMore.ToolTip = StiLocalizationExt.Get("Publish", "ShowMore");
                this.panelLocalization.Children.Add(buttonMore);
            }
        }

        private void BuildConnections()
        {
            if (this.panelConnections.Children.Count > 0) return;

            foreach (var connection in this.ReportConnections)
            {
                var button = new PublishRadioButton()
                {
                    Content = connection.Name,
                    Tag = connection
                };
                // The panel is empty only before the first add, so only the first connection
                // starts checked.
                if (this.panelConnections.Children.Count == 0)
                {
                    button.IsChecked = true;
                }
                button.Checked += CheckedChanged;
                this.panelConnections.Children.Add(button);
            }
        }

        private void BuildParameters(StiReport report)
        {
            // This returns when the dictionary has no variables or the panel is already built; the
            // buttons themselves come from ReportParameters.
            if (report.Dictionary.Variables.Count == 0 || this.panelParameters.Children.Count > 0) return;

            foreach (var parameter in this.ReportParameters)
            {
                var button = new PublishRadioButton();
                if (this.panelParameters.Children.Count == 0)
                {
                    button.IsChecked = true;
                }
                // The count is taken before adding, so the sixth parameter and later ones start
                // collapsed.
                if (this.panelParameters.Children.Count >= 5)
                {
                    button.Visibility = System.Windows.Visibility.Collapsed;
                }
                button.Checked += CheckedChanged;
                button.Content = parameter.Name;
                if (!string.IsNullOrEmpty(parameter.Description))
                {
                    button.ToolTip = parameter.Description;
                }
                button.Tag = parameter;
                this.panelParameters.Children.Add(button);
            }

            // The show-more button is added only when more than five parameters exist. With six
            // parameters, one is hidden behind it.
            if (this.panelParameters.Children.Count > 5)
            {
                var buttonShowMore = new PublishButtonMore()
                {
                    Name = "buttonParametersShowMore",
                };
                buttonShowMore.Click += ButtonShowMore_Click;
                this.panelParameters.Children.Add(buttonShowMore);
            }
        }
        #endregion
    }
}
