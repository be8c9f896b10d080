/*
 * Shows a sort list as one readable caption in the property grid, with a "..." button that opens
 * the sort editor. OnValueChanged, the editor button and the constructor all rebuild the caption
 * through UpdateText, which reads the raw sort tokens from the first edited object. Dotted
 * relation paths in those tokens are shown using the relation aliases of the component's data
 * source.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiSortProperty : StiProperty
    {

        #region Properties
        /// <summary>
        /// AffectsMeasure and AffectsRender make the grid lay out and redraw again when the caption
        /// length changes.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiSortProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register("ToolTipText", typeof(string), typeof(StiSortProperty),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string ToolTipText
        {
            get
            {
                return GetValue(ToolTipTextProperty) as string;
            }
            set
            {
                SetValue(ToolTipTextProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public StiButton3 Button { get; set; }

        #endregion

        protected override void OnValueChanged()
        {
            UpdateText();
        }

        /// <summary>
        /// The tokens are direction markers followed by path segments. For example,
        /// ["ASC","Name","DESC","Parent","Name"] with a relation whose alias is "P" gives the
        /// localized SortBy text, then "Name, DESC P.Name". ASC itself is never printed.
        /// </summary>
        private void UpdateText()
        {
            string[] sortDirection = (string[])properties[0].GetValue(values[0]);

            if (sortDirection == null || sortDirection.Length == 0)
            {
                Text = "[" + StiLocalization.Get("FormBand", "NoSort") + "]";
                ToolTipText = null;
                return;
            }

            // Charts keep their data source on StiChartCommon, and other components expose it
            // through IStiDataSource. Any other object leaves this null, and then relation names
            // are shown unchanged.
            StiDataSource dataSource = values[0] is StiChartCommon
                ? ((StiChartCommon)values[0]).DataSource
                : (values[0] as IStiDataSource)?.DataSource;

            // Working on a copy means replacing relation names with aliases does not alter the
            // array held by the component.
            sortDirection = (string[])sortDirection.Clone();

            string caption = StiLocalization.Get("FormBand", "SortBy") + " ";
            int index = 0;
            while (index < sortDirection.Length)
            {
                var parentDataSource = dataSource;
                int startIndex = index;
                if (sortDirection[index] == "DESC")
                    caption += sortDirection[index] + " ";

                index++;
                // Every token before the last one of a column is a relation name, because the loop
                // stops when the token after it is the next direction marker or the end is
                // reached.
                while (index < sortDirection.Length - 1 && sortDirection[index + 1] != "ASC" && sortDirection[index + 1] != "DESC")
                {
                    if (parentDataSource != null)
                    {
                        // Each segment is matched against the parent relations of the current
                        // source. A match swaps in the alias and moves one level up, so "Parent"
                        // then "Grand" resolve along a chain. A miss keeps both the name and the
                        // source.
                        StiDataRelationsCollection relations = parentDataSource.GetParentRelations();
                        foreach (StiDataRelation relation in relations)
                        {
                            if (relation.NameInSource == sortDirection[index])
                            {
                                sortDirection[index] = relation.Alias;
                                parentDataSource = relation.ParentSource;
                                break;
                            }
                        }
                    }
                    caption += sortDirection[index++];
                    if (index - startIndex > 0)
                        caption += ".";
                }

                // The token left here is the column name that ends the path, and it is never
                // looked up as a relation.
                caption += sortDirection[index++];

                // This check runs after index has passed the column, so a separator is added only
                // when at least two more tokens remain for another column.
                if (index < sortDirection.Length - 1)
                    caption += ", ";
            }
            Text = caption;

            if (caption.Length == 0)
            {
                ToolTipText = null;
                return;
            }

            ToolTipText = caption;
        }

        public StiSortProperty(object[] values, System.Collections.Generic.List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Chart wrappers are not StiComponent themselves, so their inner Chart supplies the
            // report used for undo and for the editor.
            var component = values[0] as StiComponent;
            if (component == null)
            {
                var chart = values[0] as StiChartCommon;
                component = chart.Chart;
            }

            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                // The undo point is saved before the modal editor opens, so changes made in the
                // dialog can be undone as one step.
                if (component != null && component.Report != null && component.Report.Designer != null)
                    component.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"), true);

                // Cross-tabs open their own designer window on its Sort tab. Every other component
                // uses the band window's sort tab.
                if (component is StiCrossTab)
                {
                    var designer = component.Report.Designer.DesignerControl as StiWpfDesignerControl;
                    var editor = new StiWpfCrossTabDesignerWindow(designer, component as StiCrossTab, StiWpfCrossTabDesignerWindow.StartTab.Sort);
                    editor.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer);
                    editor.ShowDialog();
                }
                else
                {
                    var editor = new StiBandWindow(component, StiDataSelectionControl.StartTab.Sort);
                    editor.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this.Button);
                    editor.ShowDialog();
                }

                // The caption is rebuilt after the dialog closes, since the editor changes the
                // component's sort and does not go through Value.
                UpdateText();
            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.IsTabStop = false;
            this.Button.Content = "...";

            // Calling UpdateText here sets the caption before the grid first shows it.
            UpdateText();
        }

    }
}
