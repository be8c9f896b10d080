/*
 * Settings editor for a time format. It offers a list of format strings taken from localization
 * entries under "Formats" whose keys contain "time". Picking an entry writes that string into the
 * StiTimeFormatService's StringFormat and raises UpdateSample, so the host can redraw its sample.
 * The Formats list and the list box items are filled in step, so an item's index is also its index
 * in Formats.
 */
#pragma warning disable 1591

namespace Stimulsoft.Report.WpfDesign
{
	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Dashboard;
	using Stimulsoft.Report.Export;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Units;
	using Stimulsoft.Report.Chart;
	using Stimulsoft.Report.CrossTab;
	using Stimulsoft.Report.Styles;
	using Stimulsoft.Report.Painters;
	using Stimulsoft.Report.Data;
	using Stimulsoft.Report.Maps;
	using Stimulsoft.Report.Gauge;
	using Stimulsoft.Report.Dialogs;
	using Stimulsoft.Report.Components.ShapeTypes;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Design.Tools;

    using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Documents;
	using System.Windows.Forms.Integration;
	using System.Windows.Markup;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
    using System.Drawing;
	using System.Security.Cryptography.X509Certificates;
	using System.Drawing.Design;
	
	using Stimulsoft.Editor;
	using Stimulsoft.Report.Design.Tools;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Wpf;
	using Stimulsoft.Report.WpfDesign;
	using Stimulsoft.Report.Helpers;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Editor.Wpf;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Styles;
	using Stimulsoft.Base;
	using Stimulsoft.Base.Design;
	using Stimulsoft.Base.Drawing;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Newtonsoft.Json.Linq;
	using Newtonsoft.Json.Utilities;
	using Stimulsoft.Controls.Wpf.ControlsV3;

	[DesignTimeVisible(false)]
    public partial class StiTimeEditor : UserControl, IStiFormatEditor
    {
        #region IStiFormatEditor
        public event EventHandler UpdateSample;

        /// <summary>
        /// Saves first, so subscribers see the new StringFormat when the event fires.
        /// </summary>
        public void InvokeUpdateSample()
        {
            SaveSettings();
            if (UpdateSample != null)
                UpdateSample(this, EventArgs.Empty);
        }

        public void SaveSettings()
        {
            // Does nothing while the constructor fills and preselects the list, or when nothing is
            // selected.
            if (!locked && lbFormats.SelectedIndex >= 0)
            {
                service.StringFormat = Formats[lbFormats.SelectedIndex];
            }
        }
        #endregion

        #region Fields
        private StiTimeFormatService service;
        internal StiReport report;
        /// <summary>
        /// True only during construction, so the selection set there does not write back to the
        /// service.
        /// </summary>
        private bool locked;
        #endregion

        /// <summary>
        /// Raw format strings, aligned by index with the list box items.
        /// </summary>
        private List<string> Formats = new List<string>();

        /// <summary>
        /// Fills Formats and items together. Returns the index of the service's current
        /// StringFormat, or -1 if that string is not listed, which leaves the list unselected.
        /// </summary>
        protected int Build(StiFormatService service, string category, ItemCollection items)
        {
            int index = 0;
            string[] keys = StiLocalization.GetKeys("Formats");
            foreach (string key in keys)
            {
                // Keys are matched by substring, so any key containing the category text is
                // included.
                if (key.IndexOf(category, StringComparison.InvariantCulture) > -1)
                {
                    string format = StiLocalization.Get("Formats", key);
                    // Null values are skipped in both lists, which keeps them aligned.
                    if (format != null)
                    {
                        // A value starting with '*' is stored without the star and shown as a star
                        // followed by the sample formatted with it. For "*F", Formats gets "F" and
                        // the item reads "*" plus Sample formatted with F. Other values are stored
                        // and shown as written.
                        if (format.Length > 0 && format[0] == '*')
                        {
                            Formats.Add(format.Substring(1));
                            items.Add("*" + service.Format(format.Substring(1), service.Sample));
                        }
                        else
                        {
                            Formats.Add(format);
                            items.Add(format);
                        }
                    }
                }
            }

            // The first exact match wins. index counts Formats entries, which correspond to item
            // positions.
            foreach (string format in Formats)
            {
                if (format == service.StringFormat)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        private void lbFormatsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InvokeUpdateSample();
        }

        public StiTimeEditor(StiTimeFormatService service)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.service = service;
            // Setting SelectedIndex can raise SelectionChanged; while locked is set, SaveSettings
            // does nothing.
            locked = true;
            this.service = service;
            lbFormats.SelectedIndex = Build(service, "time", lbFormats.Items);
            locked = false;
        }
    }
}
