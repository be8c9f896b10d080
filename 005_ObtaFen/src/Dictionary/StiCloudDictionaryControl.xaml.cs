/*
 * Builds and maintains a tree of a report dictionary in a WPF panel, with data sources grouped by
 * connection or category, business objects, variables, system variables, functions, text formats,
 * HTML tag snippets and resources. Build clears the tree and adds each top-level node, and most of
 * those nodes hold a single StiEmptyTreeViewItem placeholder so the expander shows. When a node is
 * expanded, tvDataExpanded dispatches on its InternalTag string to the matching Expanded method,
 * which swaps the placeholder for real children. Collapsing data source or business object nodes
 * puts the placeholder back, so those lists are rebuilt from the current dictionary on each
 * expansion. Selecting a function or system variable fills an information box with its signature
 * and descriptions. Designer must hold a report before Build runs, since most builders read
 * Designer.Report.Dictionary.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Images;
using ObtaFen;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report;
using static Stimulsoft.Controls.Wpf.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisibleAttribute(false)]
    public partial class StiCloudDictionaryControl : UserControl, IStiWpfDictionaryControl
    {
        /// <summary>
        /// Builds a tree header from the HTML tag icon and one text block of five runs, where the
        /// second and fourth runs are bold. For example, the arguments "&lt;", "b", "&gt; &lt;/",
        /// "b", "&gt;" render as &lt;b&gt; &lt;/b&gt; with both letters b in bold. Hit testing is
        /// switched off on the panel, so mouse hit tests ignore the panel and its children.
        /// </summary>
        private static StackPanel CreateHtmlNodeContent(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter)
        {
            StackPanel panel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            var image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.HtmlTag());
            image.Margin = new Thickness(0, 1, 0, 1);

            TextBlock text = new TextBlock
            {
                Margin = new Thickness(2, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            text.Inlines.Add(new Run(textBefore));
            text.Inlines.Add(new Bold(new Run(key1Bold)));
            text.Inlines.Add(new Run(textCenter));
            text.Inlines.Add(new Bold(new Run(key2Bold)));
            text.Inlines.Add(new Run(textAfter));

            panel.Children.Add(image);
            panel.Children.Add(text);

            return panel;
        }
        /// <summary>
        /// Builds the header for single entries such as &lt;br&gt; or &amp;amp;. The whole text is
        /// one bold run, with no split into plain and bold parts.
        /// </summary>
        public static StackPanel CreateHtmlNodeBoldContent(string text)
        {
            StackPanel panel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            var image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.HtmlTag());
            image.Margin = new Thickness(0, 1, 0, 1);

            TextBlock textBlock = new TextBlock
            {
                Margin = new Thickness(2, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            textBlock.Inlines.Add(new Bold(new Run(text)));

            // The text block is added before the icon, so in this horizontal panel the icon is
            // drawn to the right of the text, the reverse of CreateHtmlNodeContent.
            panel.Children.Add(textBlock);
            panel.Children.Add(image);

            return panel;
        }
        /// <summary>
        /// Adds the text formats node to the tree. The node is created once and kept in
        /// formatsNode, so later Builds re-add the same instance along with any children it already
        /// loaded. Its visibility comes from ShowHtmlFormatsNode at creation; later changes arrive
        /// through that property's setter.
        /// </summary>
        public void BuildFormats()
        {
            if (formatsNode == null)
            {
                formatsNode = new StiTreeViewItem
                {
                    Visibility = ShowHtmlFormatsNode.ToVisibility(),
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Format"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.Format())),
                    InternalTag = "Format"
                };
                // The placeholder gives the node an expander. ExpandedFormats replaces it with the
                // real children on the first expansion.
                formatsNode.Items.Add(new StiEmptyTreeViewItem());
            }
            // Every Build re-adds this node collapsed, even when it was loaded before.
            formatsNode.IsExpanded = false;
            tvData.Items.Add(formatsNode);
        }
        /// <summary>
        /// Fills the formats node the first time it is expanded, which it detects by the single
        /// placeholder child. Clearing InternalTag afterwards means later expansions no longer
        /// route here from tvDataExpanded. Because the node is reused across Builds, the list is
        /// built once for the life of the node.
        /// </summary>
        private void ExpandedFormats(StiTreeViewItem formatsNode)
        {
            if (formatsNode.Items.Count == 1 && formatsNode.Items[0] is StiEmptyTreeViewItem)
            {
                // The BeginInit and EndInit pair brackets the whole batch of cleared and added
                // items.
                tvData.BeginInit();

                formatsNode.InternalTag = null;
                formatsNode.Items.Clear();

                // Only enabled services appear, in the order the options collection lists them.
                foreach (StiFormatService service in StiOptions.Services.Formats.Where(s => s.ServiceEnabled))
                {
                    Image imageFormat;
                    // Known format service types get their own icon, and any other service falls
                    // back to the generic format icon. The checks run in this order, so a type
                    // deriving from more than one listed type takes the first listed icon it
                    // matches.
                    if (service is StiGeneralFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatGeneral());
                    else if (service is StiPercentageFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatPercentage());
                    else if (service is StiCurrencyFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatCurrency());
                    else if (service is StiBooleanFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatBoolean());
                    else if (service is StiDateFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatDate());
                    else if (service is StiNumberFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatNumber());
                    else if (service is StiTimeFormatService)
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.FormatTime());
                    else
                        imageFormat = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.TextFormat16.Format());

                    // Tag carries the service object itself, not its name.
                    StiTreeViewItem formatNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(service.ServiceName, imageFormat),
                        Tag = service
                    };
                    formatsNode.Items.Add(formatNode);
                }
                tvData.EndInit();
            }
        }
        /// <summary>
        /// Creates a fresh business objects node on each call, with a placeholder child. Build
        /// calls this only when the dictionary has at least one business object. The children are
        /// loaded from Designer's report when the node expands.
        /// </summary>
        public void BuildBusinessObjects(StiDictionary dictionary)
        {
            boNode = new StiTreeViewItem
            {
                InternalTag = "BusinessObjects",
                Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject()))
            };
            boNode.Items.Add(new StiEmptyTreeViewItem());
            tvData.Items.Add(boNode);
        }
        /// <summary>
        /// Fills and expands the business objects node when it exists and is collapsed. When the
        /// node is already expanded, nothing changes.
        /// </summary>
        internal void SelectedBusinessObjectsByTag(object tag)
        {
            if (boNode != null && !boNode.IsExpanded)
                ExpandedBusinessObjects(boNode);
        }
        /// <summary>
        /// Rebuilds the children on every call, with no placeholder check. The collapse handler
        /// swaps this node's children for a placeholder each time it collapses, so each expansion
        /// reloads. Parameters are switched on in the builder first, and the builder adds nodes
        /// straight into boNode.Items.
        /// </summary>
        private void ExpandedBusinessObjects(StiTreeViewItem boNode)
        {
            tvData.BeginInit();

            boNode.Items.Clear();

            StiDictionary dictionary = Designer.Report.Dictionary;
            dataBuilderEx.ShowParameters = true;
            dataBuilderEx.BuildBusinessObjects(dictionary.BusinessObjects, boNode.Items, dictionary, true, true);

            tvData.EndInit();
            // Setting IsExpanded here also serves SelectedBusinessObjectsByTag, which calls this
            // method directly rather than through the expand event.
            boNode.IsExpanded = true;
        }
        /// <summary>
        /// Uses the same create-once scheme as BuildFormats. The node and the children it loaded
        /// survive later Builds, and each Build re-adds it collapsed.
        /// </summary>
        public void BuildSystemVariables(StiDictionary dictionary)
        {
            if (systemVariablesNode == null)
            {
                systemVariablesNode = new StiTreeViewItem
                {
                    InternalTag = "SystemVariables",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "SystemVariables"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariable()))
                };
                systemVariablesNode.Items.Add(new StiEmptyTreeViewItem());
            }
            systemVariablesNode.IsExpanded = false;
            tvData.Items.Add(systemVariablesNode);
        }
        /// <summary>
        /// Fills the system variables node once, on its first expansion. Each name the helper
        /// returns is paired with the icon at the same position in the images array. The two lists
        /// are matched purely by index, so the helper's list must not be longer than images, and
        /// its order decides which icon each name shows.
        /// </summary>
        public void ExpandedSystemVariables(StiTreeViewItem systemVariablesNode)
        {
            if (systemVariablesNode.Items.Count == 1 && systemVariablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                tvData.BeginInit();

                systemVariablesNode.InternalTag = null;
                systemVariablesNode.Items.Clear();

                List<string> systemVariables = StiSystemVariablesHelper.GetSystemVariables(null);
                Image[] images =
                {
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableColumn()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableLine()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableLineThrough()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableLineABC()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableLineRoman()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableGroupLine()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariablePageNumber()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariablePageNumberThrough()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariablePageNofM()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariablePageNofMThrough()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableTotalPageCount()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableTotalPageCountThrough()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableIsFirstPage()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableIsFirstPageThrough()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableIsLastPage()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableIsLastPageThrough()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableReportAlias()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableReportAuthor()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableReportChanged()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableReportCreated()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableReportDescription()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableReportName()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableTime()),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.SystemVariables16.SystemVariableToday())
                };

                // Nodes are added in the order the helper returned the names.
                for (int index = 0; index < systemVariables.Count; index++)
                {
                    string name = systemVariables[index];
                    // Tag wraps the name in braces, so a name N is tagged {N}.
                    // tvDataSelectedItemChanged recognizes that form and strips the braces to look
                    // up the variable's description.
                    StiTreeViewItem variableNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(name, images[index]),
                        Tag = "{" + name + "}"
                    };
                    systemVariablesNode.Items.Add(variableNode);
                }
                tvData.EndInit();
            }
        }
        /// <summary>
        /// Creates the variables node when it is not in the tree, which is the case right after
        /// Build clears the tree; otherwise it collapses the existing node. It then resets the
        /// node's children. A new node starts collapsed from view, and it becomes visible with a
        /// placeholder only when the dictionary has at least one variable. Restrictions are applied
        /// later, when the node is expanded.
        /// </summary>
        private void BuildVariables(StiDictionary dictionary)
        {
            if (!tvData.Items.Contains(variablesNode))
            {
                variablesNode = new StiTreeViewItem
                {
                    InternalTag = "Variables",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Variables"),
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Variable())),
                    Visibility = Visibility.Collapsed
                };
                tvData.Items.Add(variablesNode);
            }
            else
            {
                // Collapsing the existing node before its children are reset lets a later
                // IsExpanded = true change the value again and raise a fresh expansion.
                variablesNode.IsExpanded = false;
            }

            // Children are always dropped here; the placeholder comes back only when there are
            // variables to load.
            variablesNode.Items.Clear();
            if (dictionary.Variables.Count > 0)
            {
                variablesNode.Items.Add(new StiEmptyTreeViewItem());
                variablesNode.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Selects the node of the given variable, comparing by reference. It searches top-level
        /// nodes and, for nodes whose variable is a category, one level below, expanding that
        /// category when the match is inside. Requires every visited item's Tag to be a
        /// StiVariable. AddNewVariable reaches this overload because a StiVariable argument prefers
        /// it over the object overload.
        /// </summary>
        private void SelectedVariablesByTag(StiVariable tag)
        {
            foreach (StiTreeViewItem item in variablesNode.Items)
            {
                StiVariable variable = (StiVariable)item.Tag;
                if (variable == tag)
                {
                    item.IsSelected = true;
                    return;
                }
                if (variable.IsCategory)
                {
                    foreach (StiTreeViewItem subItem in item.Items)
                    {
                        variable = (StiVariable)subItem.Tag;
                        if (variable == tag)
                        {
                            item.IsExpanded = true;
                            subItem.IsSelected = true;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows a newly added variable and selects it. If the node is still unloaded (collapsed
        /// with only its placeholder), expanding it loads the whole list, new variable included,
        /// through the expand handler. Otherwise BuildVariables collapses the node and puts back a
        /// placeholder, so expanding it reloads everything from the dictionary before the search
        /// runs.
        /// </summary>
        internal void AddNewVariable(StiVariable variable)
        {
            if (!variablesNode.IsExpanded && variablesNode.Items.Count == 1 && variablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                variablesNode.Visibility = Visibility.Visible;
                variablesNode.IsExpanded = true;
                SelectedVariablesByTag(variable);
            }
            else
            {
                BuildVariables(Designer.Report.Dictionary);
                variablesNode.IsExpanded = true;
                SelectedVariablesByTag(variable);
            }
        }
        /// <summary>
        /// Refreshes a node's header after its variable was edited. A category node only has its
        /// text replaced in place, which requires the header to be a StackPanel whose second child
        /// is a TextBlock. A plain variable gets a new header built from its display string and its
        /// icon.
        /// </summary>
        internal void EditVariable(StiTreeViewItem node, StiVariable variable, StiReport report)
        {
            if (variable.IsCategory)
            {
                ((TextBlock)(node.Header as StackPanel).Children[1]).Text = variable.Category;
            }
            else
            {
                // The flag passed to ToString is true only when the ShowOnlyAliasForVariable
                // option is on and the report's designer uses aliases. A missing report or
                // designer counts as not using aliases.
                var name = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && (report?.Designer?.UseAliases ?? false));
				var imageVarOrCol = StiCloudDataBuilderEx.GetImageFromVariable(variable);

                node.Header = StiCloudDataBuilderEx.GetNodeContent(name, imageVarOrCol);
            }
        }
        /// <summary>
        /// Removes the variable's node and moves the selection to a neighbour. Each top-level node
        /// is checked for the variable itself. Category nodes whose category equals the variable's
        /// are also searched one level down. After a removal the previous sibling is selected, or
        /// the new first item when the removed one was first: removing index 2 of 5 selects index
        /// 1, and removing index 0 selects whatever moved into index 0.
        /// </summary>
        internal void RemoveVariable(StiVariable variable)
        {
            foreach (StiTreeViewItem variableNode in variablesNode.Items)
            {
                StiVariable varb = variableNode.Tag as StiVariable;
                if (variable == varb)
                {
                    int index = variablesNode.Items.IndexOf(variableNode);
                    variablesNode.Items.Remove(variableNode);
                    if (variablesNode.Items.Count > 0)
                    {
                        if (index > 0) index--;
                        (variablesNode.Items[index] as StiTreeViewItem).IsSelected = true;
                    }
                    else
                    {
                        // With no variables left, the whole variables node is collapsed from view
                        // and the first top-level node of the tree takes the selection.
                        variablesNode.Visibility = Visibility.Collapsed;
                        (tvData.Items[0] as StiTreeViewItem).IsSelected = true;
                    }
                    // The loop ends right after the removal because the collection being
                    // enumerated has just changed.
                    break;
                }
                else if (varb.IsCategory && varb.Category == variable.Category)
                {
                    foreach (StiTreeViewItem subVarbNode in variableNode.Items)
                    {
                        varb = subVarbNode.Tag as StiVariable;
                        if (variable == varb)
                        {
                            int index = variableNode.Items.IndexOf(subVarbNode);
                            variableNode.Items.Remove(subVarbNode);
                            if (variableNode.Items.Count > 0)
                            {
                                if (index > 0) index--;
                                (variableNode.Items[index] as StiTreeViewItem).IsSelected = true;
                            }
                            else
                            {
                                // An emptied category node stays in the tree and becomes the
                                // selection itself.
                                variableNode.IsSelected = true;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads the variables on the first expansion after a placeholder was set, grouping them
        /// into category folders. A variable with a non-empty category goes under the folder whose
        /// tagged variable has the same category. The first variable of an unseen category creates
        /// that folder at the end of the top level, tagged with that variable. For example, A (no
        /// category) and B, C (category Dates) give A, then a Dates folder holding B and C.
        /// Variables hidden by restrictions are skipped.
        /// </summary>
        private void ExpandedVariables(StiTreeViewItem variablesNode)
        {
            if (this.variablesNode.Items.Count == 1 && this.variablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                tvData.BeginInit();

                this.variablesNode.Items.Clear();

                StiDictionary dictionary = Designer.Report.Dictionary;

                foreach (StiVariable variable in dictionary.Variables)
                {
                    if (dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    {
                        // The parameter is the expanded node, the same node as the field when
                        // reached from tvDataExpanded. Variables without a category are added
                        // straight under it.
                        StiTreeViewItem categoryNode = variablesNode;
                        if (variable.Category.Length > 0)
                        {
                            foreach (StiTreeViewItem vbNode in this.variablesNode.Items)
                            {
                                StiVariable catVariable = vbNode.Tag as StiVariable;
                                // The non-empty check stops plain top-level variables, whose
                                // category is empty, from being taken as folders.
                                if (catVariable.Category == variable.Category && !string.IsNullOrEmpty(catVariable.Category))
                                {
                                    categoryNode = vbNode; break;
                                }
                            }
                            if (categoryNode == variablesNode)
                            {
                                // The folder gets the locked icon when the variable that creates
                                // it is inherited. Later variables in the same category don't
                                // change the icon.
                                Image catImageName = variable.Inherited ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedFolder()) : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Folder());

                                StiTreeViewItem catNode = new StiTreeViewItem
                                {
                                    Header = StiCloudDataBuilderEx.GetNodeContent(variable.Category, catImageName),
                                    Tag = variable
                                };
                                this.variablesNode.Items.Add(catNode);
                                categoryNode = catNode;
                            }
                        }

                        // A variable with an empty name adds only its folder, when it has a
                        // category, and no node of its own.
                        if (variable.Name.Length > 0)
                        {
                            var imageVarOrCol = StiCloudDataBuilderEx.GetImageFromVariable(variable);

                            var name = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && (dictionary.Report?.Designer?.UseAliases ?? false));

                            StiTreeViewItem variableNode = new StiTreeViewItem();
                            variableNode.Header = StiCloudDataBuilderEx.GetNodeContent(name, imageVarOrCol);
                            variableNode.Tag = variable;

                            categoryNode.Items.Add(variableNode);
                        }
                    }
                }
                tvData.EndInit();
            }
            // The node is left expanded whether or not it was loaded on this call.
            this.variablesNode.IsExpanded = true;
        }
        /// <summary>
        /// Opens the resources node and selects the new resource. Both paths expand the node, which
        /// lets the expand handler load the list while only the placeholder is present. The first
        /// path also makes the node visible.
        /// </summary>
        internal void AddNewResource(StiResource resource)
        {
            if (!resourcesNode.IsExpanded && resourcesNode.Items.Count == 1 && resourcesNode.Items[0] is StiEmptyTreeViewItem)
            {
                resourcesNode.Visibility = Visibility.Visible;
                resourcesNode.IsExpanded = true;
                SelectedResourcesByTag(resource);
            }
            else
            {
                resourcesNode.IsExpanded = true;
                SelectedResourcesByTag(resource);
            }
        }
        /// <summary>
        /// Creates a new resources node on every call. The node is added to the tree when a visible
        /// resource exists or the option to show an empty resources category is on.
        /// </summary>
        public void BuildResources(StiDictionary dictionary)
        {
            resourcesNode = new StiTreeViewItem
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Resources"),
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Resources())),
                InternalTag = "Resources"
            };

            // The flag turns true at the first resource that passes the restrictions, and the loop
            // stops there.
            bool isEmpty = false;
            foreach (StiResource resource in dictionary.Resources)
            {
                if (dictionary.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                {
                    isEmpty = true; break;
                }
            }
            if (isEmpty)
                resourcesNode.Items.Add(new StiEmptyTreeViewItem());

            // Without any visible resource, the node is still kept in resourcesNode. It is added
            // to the tree only when the show-empty option is on, and then it has no placeholder
            // and no expander.
            if (isEmpty || Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowEmptyResourcesCategory) 
                tvData.Items.Add(resourcesNode);
        }
        /// <summary>
        /// Does the same search as the StiVariable overload, but it looks inside any top-level node
        /// that has children, not only category nodes, and it stops after the first top-level
        /// match. Tags are compared by reference.
        /// </summary>
        internal void SelectedVariablesByTag(object tag)
        {
            foreach (StiTreeViewItem item in variablesNode.Items)
            {
                if (item.Tag == tag)
                {
                    item.IsSelected = true;
                    break;
                }
                else if (item.Items.Count > 0)
                {
                    foreach (StiTreeViewItem subItem in item.Items)
                    {
                        StiVariable subVariable = subItem.Tag as StiVariable;
                        if (subVariable == tag)
                        {
                            item.IsExpanded = true;
                            subItem.IsSelected = true;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Resources are listed flat, so only the direct children are searched, matching by
        /// reference.
        /// </summary>
        internal void SelectedResourcesByTag(object tag)
        {
            foreach (StiTreeViewItem item in resourcesNode.Items)
            {
                StiResource resource = item.Tag as StiResource;
                if (resource == tag)
                {
                    item.IsSelected = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Loads the resources once per placeholder, flat under the node. Resources hidden by
        /// restrictions and those with an empty name are skipped. The icon follows the resource
        /// type, with the generic resource icon for any type not listed. Names use the alias-only
        /// form when the ShowOnlyAliasForResource option is on and the designer uses aliases.
        /// </summary>
        private void ExpandedResources(StiTreeViewItem resourcesNode)
        {
            if (this.resourcesNode.Items.Count == 1 && this.resourcesNode.Items[0] is StiEmptyTreeViewItem)
            {
                tvData.BeginInit();

                this.resourcesNode.Items.Clear();

                StiDictionary dictionary = (this.Designer != null && this.Designer.Report != null) ? this.Designer.Report.Dictionary : null;

                foreach (StiResource resource in dictionary.Resources)
                {
                    if (dictionary.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                    {
                        // Resources have no category folders; every node goes straight under the
                        // expanded node.
                        StiTreeViewItem categoryNode = resourcesNode;
                        if (resource.Name.Length > 0)
                        {
							Image imageResource;
                            if (resource.Type == StiResourceType.Image)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceImage());
                            else if (resource.Type == StiResourceType.Csv)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceCsv());
                            else if (resource.Type == StiResourceType.Dbf)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceDbf());
                            else if (resource.Type == StiResourceType.Json)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceJson());
                            else if (resource.Type == StiResourceType.Gis)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceGis());
                            else if (resource.Type == StiResourceType.Report)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceReport());
                            else if (resource.Type == StiResourceType.ReportSnapshot)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceReportSnapshot());
                            else if (resource.Type == StiResourceType.Rtf)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceRtf());
                            else if (resource.Type == StiResourceType.Xml)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceXml());
                            else if (resource.Type == StiResourceType.Xsd)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceXsd());
                            else if (resource.Type == StiResourceType.Excel)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceExcel());
                            else if (resource.Type == StiResourceType.FontEot)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceFontEot());
                            else if (resource.Type == StiResourceType.FontOtf)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceFontOtf());
                            else if (resource.Type == StiResourceType.FontTtc)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceFontTtc());
                            else if (resource.Type == StiResourceType.FontTtf)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceFontTtf());
                            else if (resource.Type == StiResourceType.FontWoff)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceFontWoff());
                            else if (resource.Type == StiResourceType.Txt)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceTxt());
                            else if (resource.Type == StiResourceType.Pdf)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourcePdf());
                            else if (resource.Type == StiResourceType.Word)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceWord());
                            else if (resource.Type == StiResourceType.Map)
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Resource16.ResourceMap());
                            else
                                imageResource = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Resource());

                            var name = resource.ToString(StiOptions.Dictionary.ShowOnlyAliasForResource && (dictionary.Report?.Designer?.UseAliases ?? false));

                            StiTreeViewItem resourceNode = new StiTreeViewItem();
                            resourceNode.Header = StiCloudDataBuilderEx.GetNodeContent(name, imageResource);
                            resourceNode.Tag = resource; 
                            resourceNode.IsSelected = true;

                            categoryNode.Items.Add(resourceNode);
                        }
                    }
                }
                tvData.EndInit();
            }
            resourcesNode.IsExpanded = true;
        }
        /// <summary>
        /// Uses the same create-once scheme as BuildFormats. The functions node keeps its loaded
        /// children across Builds, and each Build re-adds it collapsed.
        /// </summary>
        public void BuildFunctions(StiDictionary dictionary)
        {
            if (functionsNode == null)
            {
                functionsNode = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Functions"), 
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Function())),
                    InternalTag = "Functions"
                };
                functionsNode.Items.Add(new StiEmptyTreeViewItem());
            }
            functionsNode.IsExpanded = false;
            tvData.Items.Add(functionsNode);
        }
        /// <summary>
        /// Loads the function tree once. Each category gets a folder, sorted by name, and inside it
        /// one entry per distinct group function name, also sorted. A group with several overloads
        /// gets its own node holding them all, while a group with a single function is placed
        /// directly in the category folder. For example, groups X (three overloads) and Y (one)
        /// show an X node with three children, then Y itself.
        /// </summary>
        private void ExpandedFunctions(StiTreeViewItem functionsNode)
        {
            if (this.functionsNode.Items.Count == 1 && this.functionsNode.Items[0] is StiEmptyTreeViewItem)
            {
                tvData.BeginInit();

                this.functionsNode.InternalTag = null;
                this.functionsNode.Items.Clear();

                StiDictionary dictionary = Designer.Report.Dictionary;

                // The table maps each category name to its list of functions. Its keys are copied
                // out and sorted because Hashtable enumeration order is unspecified.
                Hashtable hash = StiFunctions.GetFunctionsGrouppedInCategories();
                string[] names = new string[hash.Keys.Count];
                hash.Keys.CopyTo(names, 0);
                Array.Sort(names);

                StiReport report = dictionary.Report;
                foreach (string name in names)
                {
                    StiTreeViewItem groupNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(name, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Folder()))
                    };
                    functionsNode.Items.Add(groupNode);

                    List<StiFunction> funcList = hash[name] as List<StiFunction>;
                    // This Hashtable is used as a set: writing each name as its own key drops
                    // repeats, so a group name appears once however many overloads share it.
                    Hashtable gropFunctionsNames = new Hashtable();
                    foreach (StiFunction function in funcList)
                    {
                        gropFunctionsNames[function.GroupFunctionName] = function.GroupFunctionName;
                    }
                    string[] gropFunctionsNamesList = new string[gropFunctionsNames.Count];
                    gropFunctionsNames.Keys.CopyTo(gropFunctionsNamesList, 0);
                    Array.Sort(gropFunctionsNamesList);

                    foreach (string gropFunctionsName in gropFunctionsNamesList)
                    {
                        // Overloads are looked up by group name for this report instead of being
                        // taken from the category's list. Sorting without a comparer uses the
                        // functions' own comparison, so StiFunction must be comparable.
                        StiFunction[] functions = StiFunctions.GetFunctions(report, gropFunctionsName, false);
                        Array.Sort(functions); //sorting functions

                        StiTreeViewItem gropFunctionsNameNode = groupNode;
                        if (functions.Length > 1)
                        {
                            StiTreeViewItem oneFunctionNameNode = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetNodeContent(gropFunctionsName,
                                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Function()))
                            };
                            gropFunctionsNameNode = oneFunctionNameNode;
                            groupNode.Items.Add(gropFunctionsNameNode);
                        }

                        foreach (StiFunction function in functions)
                        {
                            StiTreeViewItem functionNode = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetFunctionContent(function, dictionary.Report.ScriptLanguage, 
                                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Function())),
                                Tag = function
                            };

                            gropFunctionsNameNode.Items.Add(functionNode);
                        }
                    }
                }
                tvData.EndInit();
            }
        }
        /// <summary>
        /// Appends a function signature to the information text block, with type names in navy and
        /// the function name in bold. For C# and JS the form is the return type, two spaces, the
        /// name, then each argument as type and name; array arguments show only their name. Any
        /// other language gets name(arg As type, ...), followed by As and the return type unless it
        /// is void. With return type T and arguments a: A, b: B, the forms read T  F (A a, B b) and
        /// F(a As A, b As B) As T.
        /// </summary>
        private void AddLongFunctionStringToInformation(StiFunction function, StiReportLanguageType language)
        {
            if (language == StiReportLanguageType.CSharp || language == StiReportLanguageType.JS)
            {
                information.Inlines.Add(new Run(function.ConvertTypeToString(function.ReturnType, language)) { Foreground = Brushes.Navy });
                information.Inlines.Add(new Run("  "));
                information.Inlines.Add(new Bold(new Run(function.FunctionName)));
                information.Inlines.Add(new Run(" ("));

                int index = 0;
                if (function.ArgumentTypes != null)
                {
                    foreach (Type argType in function.ArgumentTypes)
                    {
                        // Names are paired with types by position, so ArgumentNames must have at
                        // least as many entries as ArgumentTypes.
                        string argName = function.ArgumentNames[index];

                        if (!argType.IsArray)
                        {
                            information.Inlines.Add(new Run(function.ConvertTypeToString(argType, language)) { Foreground = Brushes.Navy });
                            information.Inlines.Add(new Run(" "));
                        }
                        information.Inlines.Add(new Run(argName));
                        index++;

                        // A separator follows every argument except the last. index already counts
                        // the current argument, so it equals the length only after the final one.
                        if (index != function.ArgumentTypes.Length)
                        {
                            information.Inlines.Add(new Run(", "));
                        }
                    }
                }
                information.Inlines.Add(new Run(")"));
            }
            else
            {
                information.Inlines.Add(new Bold(new Run(function.FunctionName)));
                information.Inlines.Add(new Run("("));
                {
                    int index = 0;
                    if (function.ArgumentTypes != null)
                    {
                        foreach (Type argType in function.ArgumentTypes)
                        {
                            string argName = function.ArgumentNames[index];

                            information.Inlines.Add(new Run(argName));
                            information.Inlines.Add(new Run(" As "));
                            information.Inlines.Add(new Run(function.ConvertTypeToString(argType, language)) { Foreground = Brushes.Navy });
                            index++;

                            if (index != function.ArgumentTypes.Length)
                            {
                                information.Inlines.Add(new Run(", "));
                            }
                        }
                    }
                    information.Inlines.Add(new Run(")"));
                    // Functions returning void end at the closing parenthesis.
                    if (function.ReturnType != typeof(void))
                    {
                        information.Inlines.Add(new Run(" As "));
                        information.Inlines.Add(new Run(function.ConvertTypeToString(function.ReturnType, language)) { Foreground = Brushes.Navy });
                    }
                }
            }
        }
        /// <summary>
        /// Adds the data sources node only when ContainsDataSources finds something or the option
        /// to show an empty data sources category is on. Otherwise dataSourcesNode stays null,
        /// which the selection helpers check first. When there is content, the node gets a
        /// placeholder and is selected and expanded at once, so the expand handler loads it during
        /// Build.
        /// </summary>
        private void BuildData()
        {
            // The field is reset first, so a node from the previous Build is never reused.
            dataSourcesNode = null;

            bool isEmpty = ContainsDataSources();
            if (isEmpty || StiOptions.Designer.Panels.Dictionary.ShowEmptyDataSourcesCategory)
            {
                dataSourcesNode = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"), 
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource())),
                    InternalTag = "DataSources"
                };
                tvData.Items.Add(dataSourcesNode);

                if (isEmpty)
                {
                    dataSourcesNode.Items.Add(new StiEmptyTreeViewItem());
                    dataSourcesNode.IsSelected = true;
                    dataSourcesNode.IsExpanded = true;
                }
            }
        }
        /// <summary>
        /// Removes the data sources node from the tree when it has no children at all, for instance
        /// when it was added empty only because of the show-empty option.
        /// </summary>
        internal void CheckDataSourcesNode()
        {
            if (dataSourcesNode != null && dataSourcesNode.Items.Count == 0 && tvData.Items.Contains(dataSourcesNode))
                tvData.Items.Remove(dataSourcesNode);
        }
        /// <summary>
        /// Loads the data sources node if it is collapsed. It then selects the first top-level
        /// entry whose Tag is the given object by reference. Those entries are tagged with a
        /// database, or with a DataInfo for data source categories, and deeper entries are not
        /// searched. With needExpanded the match is expanded too, and it is scrolled into view.
        /// </summary>
        internal void SelectedDataByTag(object tag, bool needExpanded = false)
        {
            if (dataSourcesNode == null) return;

            // Loading goes through ExpandedDataSources, which rebuilds every child, so node
            // references taken before this call no longer belong to the tree.
            if (!dataSourcesNode.IsExpanded)
                ExpandedDataSources(dataSourcesNode);

            foreach (var item in dataSourcesNode.Items)
            {
                StiTreeViewItem tvItem = item as StiTreeViewItem;
                if (tvItem.Tag == tag)
                {
                    if (needExpanded) tvItem.IsExpanded = true;
                    tvItem.IsSelected = true;
                    tvItem.BringIntoView();
                    break;
                }
            }
        }
        /// <summary>
        /// Works like SelectedDataByTag, but the match is always expanded. With
        /// selectFirstChildItem the selection goes to the match's first child when it has any,
        /// otherwise to the match itself.
        /// </summary>
        internal void SelectedAndExpandedDataByTag(object tag, bool selectFirstChildItem = false)
        {
            if (dataSourcesNode == null) return;

            if (!dataSourcesNode.IsExpanded)
                ExpandedDataSources(dataSourcesNode);

            foreach (var item in dataSourcesNode.Items)
            {
                StiTreeViewItem tvItem = item as StiTreeViewItem;
                if (tvItem.Tag == tag)
                {
                    tvItem.IsExpanded = true;

                    StiTreeViewItem stiItem = selectFirstChildItem && tvItem.Items.Count > 0 ? (StiTreeViewItem)tvItem.Items[0] : tvItem;
                    stiItem.IsSelected = true;
                    stiItem.BringIntoView();

                    break;
                }
            }
        }
        /// <summary>
        /// Selects a data-store-backed data source under its connection node. The source's
        /// NameInSource is tested against each top-level database node's name as a prefix; for
        /// example, database D and a NameInSource of D.Orders match. Only the first database whose
        /// name is a prefix is searched, one level down, and the loop stops there whether or not
        /// the source was found. Other data source kinds return without selecting anything.
        /// </summary>
        internal void SelectedDataSourceByTag(StiDataSource tag)
        {
            if (dataSourcesNode == null) return;

            if (!dataSourcesNode.IsExpanded)
                ExpandedDataSources(dataSourcesNode);

            StiDataStoreSource source = tag as StiDataStoreSource;
            if (source == null) return;

            string dataName = source.NameInSource;

            foreach (var item in dataSourcesNode.Items)
            {
                StiTreeViewItem tvItem = item as StiTreeViewItem;

                if (tvItem.Tag is PriviVel && dataName.StartsWith(((PriviVel)tvItem.Tag).Name))
                {
                    foreach (var subItem in tvItem.Items)
                    {
                        StiTreeViewItem subTvItem = subItem as StiTreeViewItem;
                        if (subTvItem.Tag == tag)
                        {
                            subTvItem.IsSelected = true;
                            subTvItem.BringIntoView();
                            break;
                        }
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Returns true when the data sources tree would have at least one category. That means a
        /// database allowed by the restrictions, a data store entry that is not report data, or a
        /// data source allowed by the restrictions. These are the same three inputs
        /// ExpandedDataSources turns into categories, and each test returns on its first hit.
        /// </summary>
        private bool ContainsDataSources()
        {
            StiDictionary dictionary = Designer.Report.Dictionary;

            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                    return true;
            }
            foreach (StiData _data in dictionary.DataStore)
            {
                if (!_data.IsReportData)
                    return true;
            }
            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Orders categories by Alias when aliases are on and by Name otherwise, using
        /// string.CompareTo, which compares with the current culture. For data store and data
        /// source categories, Alias and Name are the same string. So the switch only moves database
        /// categories.
        /// </summary>
        public class DataInfoComparer : IComparer<DataInfo>
        {
            private bool useAliases;
            public DataInfoComparer(bool useAliases)
            {
                this.useAliases = useAliases;
            }

            public int Compare(DataInfo x, DataInfo y)
            {
                if (useAliases)
                    return x.Alias.CompareTo(y.Alias);
                else
                    return x.Name.CompareTo(y.Name);
            }
        }
        /// <summary>
        /// Holds one category of the data sources tree while the tree is being built. Key is the
        /// lowercased name used to merge entries, and Name is the display text used in sorting. In
        /// ExpandedDataSources each instance gets either a Database or a DataName, never both. The
        /// flags choose the category icon in GetCategoryImageName.
        /// </summary>
        public class DataInfo
        {
            public string Key;
            public string Name;
            public string Alias;
            public PriviVel Database;
            public string DataName;
            public bool DataInStore;
            public StiData Data;
            public bool IsDataSourcesCategory;
            public bool IsCloud;

            public DataInfo(string key, string name, string alias, PriviVel database, string dataName)
            {
                Key = key;
                Name = name;
                Alias = alias;
                Database = database;
                DataName = dataName;
            }

            public override string ToString()
            {
                return Name;
            }
        }
        /// <summary>
        /// Rebuilds the whole data sources tree on each call. Three passes collect categories into
        /// a list, plus a Hashtable of source lists keyed by lowercased name. The passes cover
        /// visible databases, data store entries that are not report data and whose key is still
        /// unused, and the categories of visible data sources, with each source joining its
        /// category's list. Keys merge case-insensitively, so a database Sales and sources in
        /// category SALES share one node, tagged with the database. Categories are then sorted and
        /// turned into nodes filled through the data builder.
        /// </summary>
        internal void ExpandedDataSources(StiTreeViewItem dataSourcesNode)
        {
            tvData.BeginInit();

            dataSourcesNode.Items.Clear();

            StiDictionary dictionary = Designer.Report.Dictionary;
            (dataBuilderEx as StiCloudDataBuilderEx).ShowParameters = true;

            List<DataInfo> categories = new List<DataInfo>();
            Hashtable categoryItems = new Hashtable();

            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    string name = database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && (dictionary.Report?.Designer?.UseAliases ?? false));
                    var info = new DataInfo(database.Name.ToLowerInvariant(), name, database.Alias, database, null);
                    categoryItems[info.Key] = new List<StiDataSource>();
                    categories.Add(info);
                }
            }
            foreach (StiData _data in dictionary.DataStore)
            {
                if (!_data.IsReportData)
                {
                    // The Hashtable indexer returns null for a missing key, so an entry whose
                    // alias matches an existing category is not added again.
                    if (categoryItems[_data.Alias.ToLowerInvariant()] == null)
                    {
                        var info = new DataInfo(_data.Alias.ToLowerInvariant(), _data.Alias, _data.Alias, null, _data.Alias);
                        info.DataInStore = true;
                        info.Data = _data;
                        categoryItems[info.Key] = new List<StiDataSource>();
                        categories.Add(info);
                    }
                }
            }
            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                {
                    string name = dataSource.GetCategoryName();
                    string key = name.ToLowerInvariant();

                    List<StiDataSource> items = categoryItems[key] as List<StiDataSource>;
                    // The first data source of a new category decides its flags: IsCloud when that
                    // source is cloud, and DataInStore when it is a cross-tab, user or virtual
                    // source. Later sources of the same category only join the list.
                    if (items == null)
                    {
                        items = new List<StiDataSource>();
                        var info = new DataInfo(key, name, name, null, name);
                        info.IsDataSourcesCategory = true;

                        if (dataSource.IsCloud)
                            info.IsCloud = true;

                        if (dataSource is StiCrossTabDataSource || dataSource is StiUserSource || dataSource is StiVirtualSource)
                            info.DataInStore = true;

                        categoryItems[info.Key] = items;
                        categories.Add(info);
                    }
                    items.Add(dataSource);
                }
            }

            if (categories.Count > 0)
            {
                // useAliases is the field kept by the UseAliases setter, and it is true by
                // default.
                categories.Sort(new DataInfoComparer(useAliases));
            }
            foreach (DataInfo info in categories)
            {
                StiTreeViewItem categoryNode = null;
                // Database categories are tagged with the database itself, data source categories
                // with their DataInfo, and data store categories get no tag.
                if (info.Database != null)
                {
                    var name = info.Database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && (dictionary.Report?.Designer?.UseAliases ?? false));

                    categoryNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(name, GetCategoryImageName(info)),
                        Tag = info.Database
                    };
                }
                else if (info.DataName != null)
                {
                    categoryNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(info.DataName, GetCategoryImageName(info)),
                    };
                    if (info.IsDataSourcesCategory)
                    {
                        categoryNode.Tag = info;
                    }
                }

                // Every category was given a list in the passes above, so items is not null here.
                // Database and data store categories can still have an empty list and show no
                // children.
                List<StiDataSource> items = categoryItems[info.Key] as List<StiDataSource>;
                if (items != null)
                {
                    foreach (StiDataSource dataSource in items)
                    {
                        if (dataSource.IsCloud) info.IsCloud = true;
                        dataBuilderEx.BuildDataSource(dataSource, categoryNode.Items, true);
                    }
                }
                dataSourcesNode.Items.Add(categoryNode);
            }

            tvData.EndInit();
            // Expanding here keeps the node open when the selection helpers call this method
            // directly.
            dataSourcesNode.IsExpanded = true;
        }
        /// <summary>
        /// Uses the same create-once scheme as BuildFormats. Visibility comes from
        /// ShowHtmlFormatsNode when the node is created, and the node is re-added collapsed on each
        /// Build.
        /// </summary>
        public void BuildHtmlTags()
        {
            if (htmlNode == null)
            {
                htmlNode = new StiTreeViewItem
                {
                    Visibility = ShowHtmlFormatsNode.ToVisibility(),
                    InternalTag = "HtmlTags",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "HtmlTags"), 
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.HtmlTag()))
                };
                htmlNode.Items.Add(new StiEmptyTreeViewItem());
            }
            htmlNode.IsExpanded = false;
            tvData.Items.Add(htmlNode);
        }
        /// <summary>
        /// Fills the HTML tags node once with fixed entries, added in the order shown here. For
        /// each paired tag, Tag is the snippet with IDENT between the opening and closing tags, for
        /// example &lt;b&gt;IDENT&lt;/b&gt;. The header shows the same tags with the tag names in
        /// bold. Single entries such as &lt;br&gt; and the character entities carry just their
        /// text. InternalTag is cleared, so later expansions no longer route here.
        /// </summary>
        private void ExpandedHtmlTags(StiTreeViewItem htmlNode)
        {
            if (this.htmlNode.Items.Count == 1 && this.htmlNode.Items[0] is StiEmptyTreeViewItem)
            {
                tvData.BeginInit();

                this.htmlNode.InternalTag = null;
                this.htmlNode.Items.Clear();

                StiTreeViewItem bold = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "b", "> </", "b", ">"), Tag = "<b>IDENT</b>" };
                this.htmlNode.Items.Add(bold);

                StiTreeViewItem italic = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "i", "> </", "i", ">"), Tag = "<i>IDENT</i>" };
                this.htmlNode.Items.Add(italic);

                StiTreeViewItem underline = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "u", "> </", "u", ">"), Tag = "<u>IDENT</u>" };
                this.htmlNode.Items.Add(underline);

                StiTreeViewItem strikeout = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "s", "> </", "s", ">"), Tag = "<s>IDENT</s>" };
                this.htmlNode.Items.Add(strikeout);

                StiTreeViewItem sub = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "sub", "> </", "sub", ">"), Tag = "<sub>IDENT</sub>" };
                this.htmlNode.Items.Add(sub);

                StiTreeViewItem sup = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "sup", "> </", "sup", ">"), Tag = "<sup>IDENT</sup>" };
                this.htmlNode.Items.Add(sup);

                StiTreeViewItem font = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "font", " color=\"red\" face=\"Arial\" size=\"8\"> </", "font", ">"), Tag = "<font color=\"red\" face=\"Arial\" size=\"8\">IDENT</font>" };
                this.htmlNode.Items.Add(font);

                StiTreeViewItem font1 = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "font-name", "=\"Arial\"> </", "font-name", ">"), Tag = "<font-name=\"Arial\">IDENT</font-name>" };
                this.htmlNode.Items.Add(font1);

                StiTreeViewItem font2 = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "font-size", "=\"8\"> </", "font-size", ">"), Tag = "<font-size=\"8\">IDENT</font-size>" };
                this.htmlNode.Items.Add(font2);

                StiTreeViewItem font3 = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "font-color", "=\"red\"> </", "font-color", ">"), Tag = "<font-color=\"red\">IDENT</font-color>" };
                this.htmlNode.Items.Add(font3);

                StiTreeViewItem font4 = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "color", "=\"red\"> </", "color", ">"), Tag = "<color=\"red\">IDENT</color>" };
                this.htmlNode.Items.Add(font4);

                StiTreeViewItem background = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "background-color", "=\"red\"> </", "background-color", ">"), Tag = "<background-color=\"red\">IDENT</background-color>" };
                this.htmlNode.Items.Add(background);

                StiTreeViewItem letterSpacing = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "letter-spacing", "=\"0\"> </", "letter-spacing", ">"), Tag = "<letter-spacing=\"0\">IDENT</letter-spacing>" };
                this.htmlNode.Items.Add(letterSpacing);

                StiTreeViewItem wordSpacing = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "word-spacing", "=\"0\"> </", "word-spacing", ">"), Tag = "<word-spacing=\"0\">IDENT</word-spacing>" };
                this.htmlNode.Items.Add(wordSpacing);

                StiTreeViewItem lineHeight = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "line-height", "=\"1\"> </", "line-height", ">"), Tag = "<line-height=\"1\">IDENT</line-height>" };
                this.htmlNode.Items.Add(lineHeight);

                StiTreeViewItem left = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "text-align", "=\"left\"> </", "text-align", ">"), Tag = "<text-align=\"left\">IDENT</text-align>"  };
                this.htmlNode.Items.Add(left);

                StiTreeViewItem center = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "text-align", "=\"center\"> </", "text-align", ">"), Tag = "<text-align=\"center\">IDENT</text-align>" };
                this.htmlNode.Items.Add(center);

                StiTreeViewItem right = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "text-align", "=\"right\"> </", "text-align", ">"), Tag = "<text-align=\"right\">IDENT</text-align>"
            };
                this.htmlNode.Items.Add(right);

                StiTreeViewItem justify = new StiTreeViewItem { Header = CreateHtmlNodeContent("<", "text-align", "=\"justify\"> </", "text-align", ">"), Tag = "<text-align=\"justify\">IDENT</text-align>" };
                this.htmlNode.Items.Add(justify);

                StiTreeViewItem br = new StiTreeViewItem { Header = CreateHtmlNodeBoldContent("<br>"), Tag = "<br>" };
                this.htmlNode.Items.Add(br);

                StiTreeViewItem amp = new StiTreeViewItem { Header = CreateHtmlNodeBoldContent("&amp;"), Tag = "&amp;" };
                this.htmlNode.Items.Add(amp);

                StiTreeViewItem lt = new StiTreeViewItem { Header = CreateHtmlNodeBoldContent("&lt;"), Tag = "&lt;" };
                this.htmlNode.Items.Add(lt);

                StiTreeViewItem gt = new StiTreeViewItem { Header = CreateHtmlNodeBoldContent("&gt;"), Tag = "&gt;" };
                this.htmlNode.Items.Add(gt);

                StiTreeViewItem quot = new StiTreeViewItem { Header = CreateHtmlNodeBoldContent("&quot;"), Tag = "&quot;" };
                this.htmlNode.Items.Add(quot);

                StiTreeViewItem nbsp = new StiTreeViewItem { Header = CreateHtmlNodeBoldContent("&nbsp;"), Tag = "&nbsp;" };
                this.htmlNode.Items.Add(nbsp);

                tvData.EndInit();
            }
        }
        public class HtmlTag
        {
            public string Tag;

            public HtmlTag(string tag)
            {
                Tag = tag;
            }
        }
		
		/// <summary>
		/// Picks the category icon by priority. For databases the order is undefined first, then
		/// inherited (locked icon), else a normal connection. Other categories check cloud first,
		/// then data in store, else the connection-fail icon. A data source category gets that last
		/// icon when its first source is none of cloud, cross-tab, user or virtual.
		/// </summary>
		private Image GetCategoryImageName(DataInfo info)
        {
            if (info.Database != null)
            {
                if (info.Database is StiUndefinedDatabase)
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.UndefinedConnection());
                else if (info.Database.Inherited)
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedConnection());
                else
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Connection());
            }
            else
            {
                if (info.IsCloud)
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataStoreCloud());
                else if (info.DataInStore)
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataStore());
                else
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.ConnectionFail());
            }
        }
        
        /// <summary>
        /// Rebuilds the dictionary tree for a report, and a null report just empties the tree. With
        /// showUsedObjects, the dictionary fills the tables of relations, data sources and columns
        /// in use, and they go to a new data builder; otherwise the tables are cleared.
        /// NodesMemory, when set, gets the tree before it is cleared and again after it is rebuilt.
        /// Top-level nodes are added in this order: data sources, business objects (only if any
        /// exist), variables, system variables, functions, formats, HTML tags, resources.
        /// </summary>
        public void Build(StiReport report, bool showUsedObjects = false)
        {
            if (report == null)
            {
                tvData.Items.Clear();
                return;
            }

            if (showUsedObjects)
            {
                report.Dictionary.RetrievalData(out UsedRelations, out UsedDataSources, out UsedColumns);
            }
            else
            {
                UsedRelations = null;
                UsedDataSources = null;
                UsedColumns = null;
            }

            // The builder is made on each Build with the current tables, keeping the alias
            // setting of the previous builder.
            var oldBuilder = dataBuilderEx;
            dataBuilderEx = new StiCloudDataBuilderEx(Designer, UsedRelations, UsedDataSources, UsedColumns);
            if (oldBuilder != null)
                dataBuilderEx.UseAliases = oldBuilder.UseAliases;

            // This must run before the clear, while the current nodes are still in the tree.
            if (NodesMemory != null)
                NodesMemory.SaveExpNodes(this.tvData);

            // Clearing detaches the nodes kept in fields. The formats, system variables, functions
            // and HTML tags nodes are re-added with any children they already loaded, while the
            // other top-level nodes are created anew.
            tvData.Items.Clear();

            BuildData();
            if (report.Dictionary.BusinessObjects.Count > 0)
            {
                BuildBusinessObjects(report.Dictionary);
            }

            BuildVariables(report.Dictionary);
            BuildSystemVariables(report.Dictionary);
            BuildFunctions(report.Dictionary);
            BuildFormats();
            BuildHtmlTags();
            BuildResources(report.Dictionary);


            if (NodesMemory != null) NodesMemory.LoadExpNodes(this.tvData, true);
        }
        #region DragDrop
        /// <summary>
        /// These are public switches for drag and drop and for extra tree content. HTML tags,
        /// database building, parameter building, SimpleDragDrop and CanDragDrop start off, and the
        /// rest start on.
        /// </summary>
        public bool AddParentheses = true;

        public bool CanDragDropDataSource = true;
        public bool CanDragDropDataColumn = true;
        public bool CanDragDropResource = true;
        public bool CanDragDropBusinessObjectColumn = true;
        public bool CanDragDropTextFormat = true;
        public bool CanDragDropProperty = true;
        public bool CanDragDropVariable = true;
        public bool CanDragDropFunction = true;
        public bool CanDragDropTotals = true;
        public bool CanDragDropHtmlTags = false;
        public bool CanDragDropDataParameter = true;

        public bool CanBuildTotals = true;
        public bool CanBuildDatabase = false;
        public bool CanBuildParameters = false;

        public bool SimpleDragDrop = false;
        public bool CanDragDrop = false;
        internal StiTreeViewItem DraggedNode;
        #endregion

        /// <summary>
        /// The builder is replaced on every Build and stays null until the first Build, so members
        /// that read it, such as UseAliases, need Build to have run.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilderEx;
        /// <summary>
        /// A separate node collection searched by SelectNodeByKey and SelectNodeByTag. The
        /// constructor creates it empty.
        /// </summary>
        internal Nodes tvDataNodes;
        internal StiDesignerControl Designer;

        internal StiWpfNodesMemory NodesMemory;

        /// <summary>
        /// Build fills these tables when used objects are requested and sets them to null
        /// otherwise, then passes them to the data builder.
        /// </summary>
        internal Hashtable UsedDataSources;
        internal Hashtable UsedColumns;
        internal Hashtable UsedRelations;

        /// <summary>
        /// The formats, system variables, functions and HTML tags nodes are made once and reused
        /// across Builds; the other nodes are recreated by Build. dataSourcesNode stays null when
        /// there is nothing to show and the show-empty option is off.
        /// </summary>
        private StiTreeViewItem formatsNode;
        private StiTreeViewItem boNode;
        private StiTreeViewItem systemVariablesNode;
        private StiTreeViewItem variablesNode;
        private StiTreeViewItem resourcesNode;
        private StiTreeViewItem functionsNode;
        internal StiTreeViewItem dataSourcesNode;
        private StiTreeViewItem htmlNode;

        /// <summary>
        /// Starts false. Its value decides the Visibility given to the formats and HTML tags nodes.
        /// </summary>
        private bool showHtmlFormatsNode;
        /// <summary>
        /// Chooses the sort key for data source categories, and stays true until UseAliases is set.
        /// </summary>
        private bool useAliases = true;

        /// <summary>
        /// Wires up the tree after InitializeComponent. In design mode it stops right after that,
        /// so none of the runtime setup runs there.
        /// </summary>
        public StiCloudDictionaryControl()
        {
            this.InitializeComponent();

            #region Check IsInDesignMode
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            #endregion

            tvDataNodes = new Nodes();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvData);
            tvData.BorderBrush = null;

            tvData.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(tvDataSelectedItemChanged);

            tvData.FocusVisualStyle = null;

            // The expand and collapse handlers are added on the tree rather than on each item.
            // These routed events bubble up from items at any depth, so one handler serves every
            // node, and e.OriginalSource gives the item that changed.
            this.tvData.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(tvDataExpanded));
            this.tvData.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(tvDataCollapsed));
        }

        /// <summary>
        /// The getter reads the builder's setting, while the setter writes both the builder and the
        /// local field, so the category sort in ExpandedDataSources follows it too. Both accessors
        /// need dataBuilderEx, which exists only after Build.
        /// </summary>
        internal bool UseAliases { get => dataBuilderEx.UseAliases; set { useAliases = value; dataBuilderEx.UseAliases = value; } }

        /// <summary>
        /// Stores the flag and applies it at once to the formats and HTML tags nodes that already
        /// exist. Nodes created later read the flag when they are built.
        /// </summary>
        internal bool ShowHtmlFormatsNode
        {
            get
            {
                return showHtmlFormatsNode;
            }
            set
            {
                showHtmlFormatsNode = value;
                if (htmlNode != null) htmlNode.Visibility = value.ToVisibility();
                if (formatsNode != null) formatsNode.Visibility = value.ToVisibility();
            }
        }

        /// <summary>
        /// Searches tree items depth-first in pre-order and returns the first item whose Tag or
        /// InternalTag is the given object, compared with == on object, which is reference
        /// equality. Only children currently in the tree are visited, so a node still holding its
        /// placeholder hides its future contents.
        /// </summary>
        private static StiTreeViewItem GetNodeByTag1(ItemCollection items, object tag)
        {
            foreach (StiTreeViewItem item in items)
            {
                if (item.Tag == tag || item.InternalTag == tag) return item;
                StiTreeViewItem nnode = GetNodeByTag1(item.Items, tag);
                if (nnode != null) return nnode;
            }
            return null;
        }

        /// <summary>
        /// Walks the Nodes collection the same way, matching a node whose Tag is an IStiAppCell
        /// with exactly the given key.
        /// </summary>
        private static Node GetNodeByKey(Nodes nodes, string key)
        {
            foreach (Node node in nodes)
            {
                if (node.Tag is IStiAppCell && ((IStiAppCell)node.Tag).GetKey() == key) return node;
                Node nnode = GetNodeByKey(node.Items, key);
                if (nnode != null) return nnode;
            }
            return null;
        }

        /// <summary>
        /// Walks the Nodes collection depth-first and returns the first node whose Tag is the given
        /// object by reference.
        /// </summary>
        private static Node GetNodeByTag(Nodes nodes, object tag)
        {
            foreach (Node node in nodes)
            {
                if (node.Tag == tag) return node;
                Node nnode = GetNodeByTag(node.Items, tag);
                if (nnode != null) return nnode;
            }
            return null;
        }

        /// <summary>
        /// Scrolls the found item into view and selects it; nothing happens when no item matches.
        /// </summary>
        public void SelectNodeInItemsByTag(ItemCollection items, object tag)
        {
            var res = GetNodeByTag1(items, tag);
            if (res != null)
            {
                res.BringIntoView();
                res.IsSelected = true;
            }
        }

        /// <summary>
        /// Finds the node by key in tvDataNodes and lets the node select itself in the tree.
        /// </summary>
        public void SelectNodeByKey(string key)
        {
            Node node = GetNodeByKey(this.tvDataNodes, key);
            if (node != null) node.Select(this.tvData);
        }

        public void SelectNodeByTag(object tag)
        {
            Node node = GetNodeByTag(this.tvDataNodes, tag);
            if (node != null) node.Select(this.tvData);
        }

        /// <summary>
        /// Looks two levels deep under the data sources node, at the category nodes and their
        /// direct children. Requires dataSourcesNode to be set.
        /// </summary>
        private StiTreeViewItem GetDataSourceNodeByTag(object tag)
        {
            foreach (StiTreeViewItem srcItem in dataSourcesNode.Items)
            {
                if (srcItem.Tag == tag) return srcItem;
                foreach (StiTreeViewItem item in srcItem.Items)
                {
                    if (item.Tag == tag) return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Selects a column under its data source node. The data source node is found again from
        /// the parent node's Tag. Expanding it raises the expand handler, which loads data source
        /// children through the data builder, before the direct children are searched by reference.
        /// </summary>
        public void SelectColumnNodeByTag(StiDataColumn tag, StiTreeViewItem parentNode)
        {
            if (parentNode == null) return;

            object srcTag = parentNode.Tag;
            if (srcTag == null) return;

            StiTreeViewItem datasourceNode = GetDataSourceNodeByTag(srcTag);
            if (datasourceNode == null) return;

            datasourceNode.IsExpanded = true;
            foreach (StiTreeViewItem item in datasourceNode.Items)
            {
                if (item.Tag == tag)
                {
                    item.IsSelected = true;
                    item.BringIntoView();
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the information box for functions and system variables and hides it for every
        /// other node. For a function it writes the signature, the description, a parameters list
        /// and the return description. For a string tag in braces it strips the braces and asks the
        /// helper for that system variable's description, so {N} looks up N. Any other tag, or a
        /// variable the helper doesn't know, collapses the box.
        /// </summary>
        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            StiTreeViewItem node = (StiTreeViewItem)e.NewValue;
            if (node == null) return;

            if (node.Tag is StiFunction)
            {
                StiFunction function = (StiFunction)node.Tag;
                string functionDescription = function.Description;
                string[] arguments = function.ArgumentNames;
                string[] argumentDescriptions = function.ArgumentDescriptions;
                string returnDescription = function.ReturnDescription;

                information.Inlines.Clear();
                // The signature style follows the designer report's script language.
                AddLongFunctionStringToInformation(function, Designer.Report.ScriptLanguage);

                information.Inlines.Add(new LineBreak());
                information.Inlines.Add(new LineBreak());
                information.Inlines.Add(new Run(functionDescription));
                information.Inlines.Add(new LineBreak());
                information.Inlines.Add(new LineBreak());

                if (arguments != null && arguments.Length > 0)
                {
                    information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "Parameters"))));
                    information.Inlines.Add(new LineBreak());

                    // index advances only while descriptions last, pairing argument i with
                    // description i. For arguments a, b, c with descriptions da and db, the lines
                    // are a - da, b - db, then c alone.
                    int index = 0;
                    foreach (string argument in arguments)
                    {
                        // ArgumentTypes is read at the same index, so when it is not null it must
                        // cover every described argument.
                        if (argumentDescriptions != null && index < argumentDescriptions.Length)
                        {
                            if (function.ArgumentTypes != null && function.ArgumentTypes[index].IsArray) //don't show parameter name for arrays
                            {
                                information.Inlines.Add(new Run(argumentDescriptions[index]));
                                information.Inlines.Add(new LineBreak());
                            }
                            else
                            {
                                information.Inlines.Add(new Run($"{argument} - {argumentDescriptions[index]}"));
                                information.Inlines.Add(new LineBreak());
                            }
                            index++;
                        }
                        else
                        {
                            information.Inlines.Add(new Run(argument));
                            information.Inlines.Add(new LineBreak());
                        }
                    }
                    information.Inlines.Add(new LineBreak());
                }

                // A null or empty return description leaves out the return section.
                if (!string.IsNullOrEmpty(returnDescription))
                {
                    information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "ReturnValue"))));
                    information.Inlines.Add(new LineBreak());
                    information.Inlines.Add(new Run(returnDescription));
                }

                groupBoxInformation.Visibility = Visibility.Visible;
                return;
            }

            if (node.Tag is string)
            {
                string tag = node.Tag as string;
                // Both checks use the invariant culture. HTML snippet tags and entity strings fail
                // them and fall through to hiding the box.
                if (tag.StartsWith("{", StringComparison.InvariantCulture) && tag.EndsWith("}", StringComparison.InvariantCulture))
                {
                    // Drops the first and last characters, the braces, so {N} becomes N.
                    tag = tag.Substring(1, tag.Length - 2);
                    string sysVarInfo = StiSystemVariablesHelper.GetSystemVariableInfo(tag);
                    if (sysVarInfo != null)
                    {
                        information.Inlines.Clear();
                        information.Inlines.Add(new Bold(new Run(tag)));
                        information.Inlines.Add(new LineBreak());
                        information.Inlines.Add(new LineBreak());
                        information.Inlines.Add(new Run(sysVarInfo));
                        groupBoxInformation.Visibility = Visibility.Visible;
                        return;
                    }
                }
            }

            groupBoxInformation.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Routes each expansion to its loader. Top-level nodes are recognized by their InternalTag
        /// string. Nodes whose InternalTag was cleared after loading, and folders with neither tag,
        /// fall through and do nothing. A node without InternalTag whose Tag is a data source,
        /// business object, relation, column or PropertyInfo is expanded by the data builder.
        /// </summary>
        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the item that actually expanded; the sender is the tree, because
            // the handler is attached there.
            StiTreeViewItem node = e.OriginalSource as StiTreeViewItem;
            object tag = node.InternalTag;
            if (tag != null)
            {
                string name = tag as string;
                if (name != null)
                {
                    if (name == "DataSources")
                    {
                        this.ExpandedDataSources(node);
                        return;
                    }
                    if (name == "BusinessObjects")
                    {
                        this.ExpandedBusinessObjects(node);
                        return;
                    }
                    if (name == "Variables")
                    {
                        this.ExpandedVariables(node);
                        return;
                    }
                    if (name == "Resources")
                    {
                        this.ExpandedResources(node);
                        return;
                    }
                    if (name == "SystemVariables")
                    {
                        this.ExpandedSystemVariables(node);
                        return;
                    }
                    if (name == "Functions")
                    {
                        this.ExpandedFunctions(node);
                        return;
                    }
                    if (name == "Format")
                    {
                        this.ExpandedFormats(node);
                        return;
                    }
                    if (name == "HtmlTags")
                    {
                        this.ExpandedHtmlTags(node);
                        return;
                    }
                }
            }
            else
            {
                tag = node.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                    {
                        dataBuilderEx.ExpandedDataObject(node, true, true);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// When the data sources node, the business objects node, or a data source, business object
        /// or relation node collapses, its children are discarded and a placeholder is put back.
        /// The next expansion therefore reloads from the current dictionary. Other nodes, columns
        /// included, keep their loaded children.
        /// </summary>
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            bool needClear = false;

            StiTreeViewItem node = e.OriginalSource as StiTreeViewItem;
            object tag = node.InternalTag;
            if (tag != null)
            {
                string name = tag as string;
                if (name != null && (name == "DataSources" || name == "BusinessObjects"))
                {
                    needClear = true;
                }
            }
            else
            {
                tag = node.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        needClear = true;
                    }
                }
            }

            if (needClear)
            {
                node.Items.Clear();
                StiEmptyTreeViewItem emptyNode = new StiEmptyTreeViewItem();
                node.Items.Add(emptyNode);
            }
        }
    }
}
