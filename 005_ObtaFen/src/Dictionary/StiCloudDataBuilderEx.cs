/*
 * Builds WPF tree nodes for a report dictionary, covering data sources, their parent relations,
 * columns, SQL parameters, business objects, and the public properties of column types found by
 * reflection. Builders add one StiEmptyTreeViewItem placeholder when a node has something to show.
 * Expand handlers later swap that placeholder for real children through ExpandedDataObject, and
 * collapse handlers drop the children and restore the placeholder. The instance field level tracks
 * nesting depth; each relation node stores its depth and the data sources already on its path in
 * InternalTag1, so a later expansion resumes from that state and does not follow a relation loop.
 * Static helpers pick icons by value type and inheritance, and build dotted expression paths by
 * walking up from a node through its Parent chain.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;
using Brushes = System.Windows.Media.Brushes;
#endregion

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// An instance holds the display options and the shared depth counter. BuildTreeView attaches
    /// this instance's handlers to the tree, so one instance should serve one tree for as long as
    /// its nodes can still be expanded.
    /// </summary>
    internal sealed class StiCloudDataBuilderEx
    {
        /// <summary>
        /// Per-node snapshot that FillNodeEx stores in a relation node's InternalTag1 and
        /// FillFromNodeEx reads back. It lets a relation node that is expanded long after it was
        /// built restore the depth and the ancestor chain it had at build time.
        /// </summary>
        internal class NodeHelper
        {
            /// <summary>
            /// Copy of the builder's level at the moment the node was built.
            /// </summary>
            public int level;
            /// <summary>
            /// Copy of the data sources already on the relation path above the node. FillNodeEx
            /// leaves it null when that chain was empty, so readers must check for null before
            /// counting.
            /// </summary>
            public List<StiDataSource> datas;
        }

        #region Fields
        /// <summary>
        ///  Gets a value indicating whether the ShowColumns option is enabled. 
        /// </summary>
        public bool ShowColumns = true;

        /// <summary>
        /// Gets a value indicating whether the ShowParameters option is enabled. 
        /// </summary>
        public bool ShowParameters;

        /// <summary>
        /// Gets a value indicating whether the UseAliases option is enabled. 
        /// </summary>
        public bool UseAliases;

        /// <summary>
        /// Set only by the four-argument constructor and null with the parameterless one.
        /// BuildParameters reads it to look up report variables, and it skips that lookup while it
        /// is null.
        /// </summary>
        private StiDesignerControl designerControl;
        private Hashtable usedRelations = null;
        private Hashtable usedDataSources = null;
        private Hashtable usedColumns = null;
        /// <summary>
        /// Current nesting depth. ExpandedDataSource and BuildType raise it on entry and lower it
        /// on exit. BuildType expands only while it stays below 5, or below 2 for IComponent types.
        /// FillFromNodeEx overwrites it from a node's snapshot before a relation or data source is
        /// expanded, so its value depends on which node is expanding.
        /// </summary>
        private int level;
        #endregion

        #region Methods.static
        /// <summary>
        /// Localized "No" text wrapped in square brackets. BuildTreeView uses it as the header of
        /// the first node and compares the requested column text against it, so the "no column"
        /// choice is never searched for as a real path.
        /// </summary>
        public static string NoColumn => "[" + StiLocalization.Get("Report", "No") + "]";
        /// <summary>
        /// Same bracket pattern, wrapped around the localized NotAssigned text.
        /// </summary>
        public static string NotAssigned => "[" + StiLocalization.Get("Report", "NotAssigned") + "]";

        #region GetFunctionContent
        /// <summary>
        /// Builds a function header of the form "Name (T1, T2) : R". Array arguments show their
        /// argument name instead of a type, and a void return drops the " : R" part. The panel
        /// ignores hit tests, so clicks reach the tree item that hosts it. The method changes the
        /// margin of the image it is given, and WPF lets an element have only one visual parent, so
        /// each call needs its own Image instance.
        /// </summary>
        public static StackPanel GetFunctionContent(StiFunction func, StiReportLanguageType language, Image image)
        {
            var panel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal,
            };

            // The one-pixel top and bottom margin goes onto the caller's image object itself, not
            // onto a copy.
            image.Margin = new Thickness(0, 1, 0, 1);

            // The 6-pixel left margin keeps the text apart from the icon, matching the other
            // header builders in this class.
            var tb = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0),
            };

            tb.Inlines.AddRun($"{func.FunctionName} (");

            // The index walks ArgumentNames in step with ArgumentTypes, so ArgumentNames must have
            // at least as many entries as ArgumentTypes. When ArgumentTypes is null, the header
            // reads "Name ()".
            int index = 0;
            if (func.ArgumentTypes != null)
            {
                foreach (var type in func.ArgumentTypes)
                {
                    // The name is read on every pass but is shown only for array arguments.
                    var text = func.ArgumentNames[index];

                    // Example: argument types (int, object[]) with names (count, values) give the
                    // converted type text for the first argument and the literal "values" for the
                    // second, both in navy.
                    if (type.IsArray)
                    {
                        tb.Inlines.AddRun(text, Brushes.Navy);
                    }
                    else
                    {
                        // The type is rendered in the report's script language, so the same
                        // function reads differently in a C# report and in a VB report.
                        tb.Inlines.AddRun(func.ConvertTypeToString(type, language), Brushes.Navy);
                    }

                    index++;
                    // The comma goes only between arguments. With three arguments, index becomes 1
                    // and 2 after the first two and gets a comma each, then becomes 3 after the
                    // last and gets none.
                    if (index != func.ArgumentTypes.Length)
                    {
                        tb.Inlines.AddRun(", ");
                    }
                }
            }

            tb.Inlines.AddRun(")");

            // A function that returns nothing ends at ")" with no return-type suffix.
            if (func.ReturnType != typeof(void))
            {
                tb.Inlines.AddRun(" : ");
                tb.Inlines.AddRun(func.ConvertTypeToString(func.ReturnType, language), Brushes.Navy);
            }

            // The image goes in first, so it sits to the left of the text in the horizontal panel.
            panel.Children.Add(image);
            panel.Children.Add(tb);

            return panel;
        }

        /// <summary>
        /// Builds a user function header as GetFunctionContent does, "Name (T1, T2) : R", with the argument and
        /// return types named in the script language.
        /// </summary>
        public static StackPanel GetUserFunctionContent(StiUserFunction function, StiReportLanguageType language, Image image)
        {
            var panel = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };
            image.Margin = new Thickness(0, 1, 0, 1);

            var tb = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            // User functions take their name from Name, and their argument types come from
            // StiUserFunctionHelper instead of the function object.
            tb.Inlines.AddRun($"{function.Name} (");

            var index = 0;
            // Only argument types are shown, never argument names. With no arguments, the text is
            // "Name () : R".
            foreach (StiUserFunctionArgumentValue argument in function.Arguments)
            {
                tb.Inlines.AddRun(StiUserFunctionHelper.ConvertArgumentTypeToString(argument.Type, language), Brushes.Navy);
                // The pre-increment puts a comma after every argument except the last, just as in
                // GetFunctionContent.
                if (++index != function.Arguments.Count)
                    tb.Inlines.AddRun(", ");
            }

            // Unlike GetFunctionContent, this always writes the return type, with no special case
            // for an empty or void return.
            tb.Inlines.AddRun(") : ");
            tb.Inlines.AddRun(StiUserFunctionHelper.ConvertArgumentTypeToString(function.ReturnType, language), Brushes.Navy);

            panel.Children.Add(image);
            panel.Children.Add(tb);

            return panel;
        }
        #endregion

        #region GetNodeContent
        /// <summary>
        /// Header used by every node builder in this class: the icon, then the text with a 6-pixel
        /// gap. The panel is not hit-testable, so tree selection still works. The method changes
        /// the margin on the supplied image, so every call needs a fresh Image instance, and each
        /// caller here creates one through ToDesignerImage.
        /// </summary>
        public static StackPanel GetNodeContent(string text, Image image)
        {
            var panel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal,
            };

            // The one-pixel top and bottom margin goes onto the caller's image and vertically
            // aligns icons of different nodes.
            image.Margin = new Thickness(0, 1, 0, 1);

            var tb = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0),
                Text = text
            };

            panel.Children.Add(image);
            panel.Children.Add(tb);

            return panel;
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Adds one collapsed node for a data source to the given collection and does nothing for
        /// null. The icon tests run in a fixed order (undefined, inherited, cloud, plain), so an
        /// inherited cloud source shows the locked icon. Children are not built here.
        /// CheckDataSource only adds a placeholder when relations, columns or parameters exist, and
        /// expansion builds the real children later.
        /// </summary>
        [SuppressMessage("ReSharper", "TemplateIsNotCompileTimeConstantProblem")]
        public void BuildDataSource(StiDataSource data, ItemCollection nodes, bool includeCalcColumn)
        {
            if (data != null)
            {
                Image image;
                if (data is StiUndefinedDataSource)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.UndefinedDataSource());
                }
                else if (data.Inherited)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataSource());
                }
                else if (data.IsCloud)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CloudDataSource());
                }
                else
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource());
                }

                // The alias-only form is used only when the global option is on and the report's
                // designer also uses aliases. Comparing with true makes a missing dictionary,
                // report or designer count as false.
                var text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && data.Dictionary?.Report?.Designer?.UseAliases == true);

                var item = new StiTreeViewItem
                {
                    Tag = data,
                    Header = GetNodeContent(text, image)
                };

                // The placeholder must be added before the node joins the tree, so the expand
                // arrow shows from the start.
                CheckDataSource(data, item);
                nodes.Add(item);
            }
        }

        /// <summary>
        /// Expands a data source node. It starts from a new, empty chain and fills it, together
        /// with level, from the node's NodeHelper. A top-level data source node built by
        /// BuildDataSource has no helper, so the chain stays empty and level keeps its current
        /// value.
        /// </summary>
        private void ExpandedDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            // A new collection for each expansion keeps the chain of one branch from leaking into
            // another branch.
            var srcs = new StiDataSourcesCollection(null);
            FillFromNodeEx(parentNode, ref srcs, ref level);

            this.ExpandedDataSource(dataSource, parentNode, srcs, includeCalcColumn);
        }

        /// <summary>
        /// Builds a data source's children in order: parent relations, then columns, then SQL
        /// parameters. The source is pushed onto the chain while its relations are built, so every
        /// relation node's snapshot includes it, and it is popped afterwards. If the source is
        /// already on the chain, as in a loop A→B→A, its relations are skipped and only columns and
        /// parameters appear, which stops endless nesting.
        /// </summary>
        private void ExpandedDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            // The matching decrement sits in finally, so level returns to its entry value even
            // when building a child throws.
            level++;

            try
            {
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    // Each relation that GetParentRelations returns becomes a node that leads to
                    // that relation's ParentSource. That node is built when it is later expanded.
                    this.BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
                    // Removing the source restores the chain to what the caller passed in, so the
                    // caller's collection is left as it was.
                    datas.Remove(dataSource);
                }

                // Columns are built even when the relations were skipped for a loop, so a repeated
                // source still shows its fields.
                this.BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);

                // Parameters are looked at only for SQL sources that have at least one.
                // BuildParameters can still add nothing when ShowParameters is off.
                if (dataSource is StiSqlSource sqlDataSource && sqlDataSource.Parameters.Count > 0)
                {
                    this.BuildParameters(sqlDataSource, sqlDataSource.Parameters, parentNode);
                }
            }
            finally
            {
                level--;
            }
        }

        /// <summary>
        /// Decides whether a data source node gets an expand arrow, without building children. The
        /// checks stop at the first true: relations, then columns, then parameters. Exactly one
        /// placeholder is added. These tests must stay in line with what ExpandedDataSource builds;
        /// a node that fails them shows no arrow and can never be expanded.
        /// </summary>
        private void CheckDataSource(StiDataSource dataSource, StiTreeViewItem parentNode)
        {
            // CheckRelations scans the whole dictionary, so a source with many relations pays for
            // this scan on every node built for it.
            var result = this.CheckRelations(dataSource);

            if (!result)
            {
                result = this.CheckColumns(dataSource);
            }

            if (!result)
            {
                if (dataSource is StiSqlSource sqlDataSource && sqlDataSource.Parameters.Count > 0)
                {
                    // Parameters count only for SQL sources with a non-empty collection, and
                    // CheckParameters also needs ShowParameters to be on.
                    result = this.CheckParameters(sqlDataSource, sqlDataSource.Parameters);
                }
            }

            if (result)
            {
                var item = new StiEmptyTreeViewItem();
                parentNode.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns true at the first dictionary relation whose ChildSource is this exact source
        /// object and whose name the dictionary restrictions allow to show. A source with no
        /// dictionary has no relations shown.
        /// </summary>
        private bool CheckRelations(StiDataSource dataSource)
        {
            var dictionary = dataSource.Dictionary;
            if (dictionary != null)
            {
                foreach (StiDataRelation relation in dictionary.Relations)
                {
                    // The comparison is by reference, so a source that is only equal in name does
                    // not match.
                    if (relation.ChildSource == dataSource && dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.DataRelation))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first column that is not a system column and is allowed by the
        /// restrictions. Calculated columns count here whatever includeCalcColumn is set to.
        /// </summary>
        private bool CheckColumns(StiDataSource dataSource)
        {
            var dictionary = dataSource.Dictionary;

            if (dictionary == null)
            {
                return false;
            }

            var columns = dataSource.Columns;

            foreach (StiDataColumn column in columns)
            {
                // The restriction key has the form "Source.Column", for example "Orders.Price". A
                // column without a DataSource skips the restriction check and counts as visible.
                if (!IsSkipColumn(column) && (column.DataSource == null || dictionary.Restrictions.IsAllowShow($"{column.DataSource.Name}.{column.Name}", StiDataType.DataColumn)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false whenever ShowParameters is off. Otherwise it returns true at the first
        /// parameter that has a DataSource, provided the SQL source has a dictionary.
        /// </summary>
        private bool CheckParameters(StiSqlSource dataSource, StiDataParametersCollection parameters)
        {
            if (!this.ShowParameters)
            {
                return false;
            }

            foreach (StiDataParameter parameter in parameters)
            {
                if (dataSource.Dictionary != null && parameter.DataSource != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one node per visible relation under the given parent, in sorted order. Each node
        /// gets a NodeHelper snapshot of the current chain and level, so its later expansion
        /// resumes from the right place. It also gets a placeholder when the relation's
        /// ParentSource has anything to show.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            // No relations means nothing to filter or sort, so the parent gains no relation nodes.
            if (relations.Count <= 0)
            {
                return;
            }

            // A relation that is not attached to a dictionary skips the restriction check and is
            // always listed.
            var list = relations
                .Cast<StiDataRelation>()
                .Where(relation => relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.DataRelation))
                .ToList();

            // With UseAliases on, relations are ordered by Alias, otherwise by Name, using
            // string.CompareTo, which is culture-sensitive.
            list.Sort((x1, x2) => this.UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name));

            foreach (var relation in list)
            {
                Image image;
                // The icon tests run in order: cloud, then inherited, then active or plain. An
                // inherited cloud relation therefore shows the cloud icon.
                if (relation.IsCloud)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.RelationCloud());
                }
                else if (relation.Inherited)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedRelation());
                }
                else
                {
                    image = relation.Active ?
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.RelationActive()) :
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Relation());
                }

                var newNode = new StiTreeViewItem();
                // The snapshot is taken from datas as it stands now. During ExpandedDataSource
                // that includes the source being expanded, so expanding this relation later sees
                // that source as an ancestor.
                FillNodeEx(newNode, datas, level);
                newNode.Tag = relation;

                // The alias-only rule matches the one for data sources, with its own global
                // option.
                var text = relation.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataRelation && relation.Dictionary?.Report?.Designer?.UseAliases == true);

                newNode.Header = GetNodeContent(text, image);

                // The placeholder depends on the relation's ParentSource, because expanding this
                // node shows that source's contents.
                this.CheckDataSource(relation.ParentSource, newNode);
                parentNode.Items.Add(newNode);
            }
        }

        /// <summary>
        /// Expands a relation node into its ParentSource's relations, columns and parameters. The
        /// node's Tag must be a StiDataRelation. The node ends with no children when ParentSource
        /// is null.
        /// </summary>
        private void ExpandedRelations(StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            var relation = parentNode.Tag as StiDataRelation;
            var dataSource = relation.ParentSource;

            if (dataSource == null)
            {
                return;
            }

            var srcs = new StiDataSourcesCollection(null);
            // Restores the chain and depth saved by FillNodeEx when BuildRelations created this
            // node, so loop detection continues from the right place.
            FillFromNodeEx(parentNode, ref srcs, ref level);

            this.ExpandedDataSource(relation.ParentSource, parentNode, srcs, includeCalcColumn);
        }

        /// <summary>
        /// Adds one business object node, or nothing when the object is null or hidden by the
        /// restrictions. The dictionary must be non-null whenever the object is. Children are left
        /// to expansion, and CheckBusinessObject adds the placeholder.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject data, ItemCollection nodes, StiDictionary dictionary, bool includeCalcColumn, bool includeColumns)
        {
            if (data == null || !dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.BusinessObject))
            {
                return;
            }

            // The alias-only rule here has its own global option for business objects.
            var text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && data.Dictionary?.Report?.Designer?.UseAliases == true);

            var item = new StiTreeViewItem
            {
                Header = GetNodeContent(text, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                Tag = data
            };

            this.CheckBusinessObject(data, item, includeCalcColumn, includeColumns);
            nodes.Add(item);
        }

        /// <summary>
        /// Same as BuildBusinessObject for each object in the collection, kept in collection order.
        /// Hidden objects are skipped completely, including any nested objects.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection businessObjects, ItemCollection nodes, StiDictionary dictionary, bool includeCalcColumn, bool includeColumns)
        {
            foreach (StiBusinessObject bo in businessObjects)
            {
                // The restriction is checked on the dictionary passed in, not on each object's own
                // Dictionary.
                if (dictionary.Restrictions.IsAllowShow(bo.Name, StiDataType.BusinessObject))
                {
                    var text = bo.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && bo.Dictionary?.Report?.Designer?.UseAliases == true);

                    var item = new StiTreeViewItem
                    {
                        Header = GetNodeContent(text, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                        Tag = bo
                    };

                    this.CheckBusinessObject(bo, item, includeCalcColumn, includeColumns);
                    nodes.Add(item);
                }
            }
        }

        /// <summary>
        /// Fills a business object node with its visible nested business objects, in collection
        /// order, and then its columns when includeColumns is true. Restrictions are read from the
        /// expanding object's Dictionary, so that dictionary must be set.
        /// </summary>
        internal void ExpandedBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
        {
            var dictionary = businessObject.Dictionary;
            var businessObjects = businessObject.BusinessObjects;

            foreach (StiBusinessObject bo in businessObjects)
            {
                if (dictionary.Restrictions.IsAllowShow(bo.Name, StiDataType.BusinessObject))
                {
                    var text = bo.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && bo.Dictionary?.Report?.Designer?.UseAliases == true);

                    var item = new StiTreeViewItem
                    {
                        Header = GetNodeContent(text, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                        Tag = bo
                    };

                    // Each nested object gets its own placeholder test, so only objects with
                    // visible content show an expand arrow.
                    this.CheckBusinessObject(bo, item, includeCalcColumn, includeColumns);
                    parentNode.Items.Add(item);
                }
            }

            // With includeColumns false, only nested objects appear.
            if (includeColumns)
            {
                this.BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
            }
        }

        /// <summary>
        /// Central expansion step. It acts only while the node's single child is the placeholder,
        /// so repeated expand events on a node that is already filled do nothing. The placeholder
        /// is removed and the real children are chosen by the node's Tag. A Tag that matches none
        /// of the branches leaves the node with no children.
        /// </summary>
        public void ExpandedDataObject(StiTreeViewItem node, bool includeCalcColumn, bool includeColumns)
        {
            if (node.Items.Count == 1 && node.Items[0] is StiEmptyTreeViewItem)
            {
                // BeginInit and EndInit batch the child changes, so the tree does not lay out
                // again after each added item.
                node.BeginInit();

                var tag = node.Tag;
                node.Items.Clear();

                // A data band node expands as its data source, or as its business object when the
                // band has no data source.
                if (tag is StiDataBand dataBand)
                {
                    tag = dataBand.DataSource;
                    tag ??= dataBand.BusinessObject;
                }

                // Data sources go through the overload that restores depth and chain from the
                // node.
                if (tag is StiDataSource dataSource)
                {
                    this.ExpandedDataSource(tag as StiDataSource, node, includeCalcColumn);
                }
                else if (tag is StiDataRelation)
                {
                    this.ExpandedRelations(node, includeCalcColumn);
                }
                else if (tag is StiBusinessObject bus)
                {
                    this.ExpandedBusinessObject(tag as StiBusinessObject, node, includeCalcColumn, includeColumns);
                }
                else if (tag is StiDataColumn column)
                {
                    // A column node expands into the reflected properties of the column's value
                    // type.
                    this.ExpandedDataColumn(tag as StiDataColumn, node);
                }
                else if (tag is PropertyInfo info)
                {
                    // A property node expands into the properties of that property's type, using
                    // the same reflection walk as columns.
                    this.ExpandedType(info.PropertyType, node);
                }

                node.EndInit();
            }
        }

        /// <summary>
        /// Reads a node's NodeHelper. It appends the stored chain to datas, without clearing it
        /// first, and overwrites level. A node without a helper leaves both arguments unchanged.
        /// </summary>
        internal static void FillFromNodeEx(StiTreeViewItem node, ref StiDataSourcesCollection datas, ref int level)
        {
            var ex = node.InternalTag1 as NodeHelper;

            if (ex != null)
            {
                if (ex.datas != null && ex.datas.Count > 0)
                {
                    foreach (var data in ex.datas)
                    {
                        datas.Add(data);
                    }
                }

                level = ex.level;
            }
        }

        /// <summary>
        /// Saves the current chain and depth on the node, replacing anything already in
        /// InternalTag1. The chain is copied into a new list because the caller's collection
        /// changes later (ExpandedDataSource removes the source it pushed), and the stored snapshot
        /// must keep the path as it was when the node was built.
        /// </summary>
        internal static void FillNodeEx(StiTreeViewItem node, StiDataSourcesCollection datas, int level)
        {
            var ex = new NodeHelper()
            {
                level = level
            };

            if (datas.Count > 0)
            {
                // The list is created only for a non-empty chain, which is why readers treat a
                // null list as empty.
                ex.datas = new List<StiDataSource>(datas.Count);

                foreach (StiDataSource data in datas)
                {
                    ex.datas.Add(data);
                }
            }

            node.InternalTag1 = ex;
        }

        /// <summary>
        /// Column nodes have no children of their own, only the properties of their type.
        /// </summary>
        private void ExpandedDataColumn(StiDataColumn column, StiTreeViewItem node)
        {
            this.BuildType(column.Type, node);
        }

        /// <summary>
        /// Builds column nodes for a data source. Columns are filtered (system columns,
        /// restrictions, and calculated columns unless includeCalcColumn is true) and then sorted
        /// by alias or name. A null source or a source without a dictionary adds nothing.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            if (dataSource == null || dataSource.Dictionary == null)
            {
                return;
            }

            var list = new List<StiDataColumn>();

            foreach (StiDataColumn column in columns)
            {
                // The last clause keeps a calculated column only when includeCalcColumn is true.
                // Non-calculated columns always pass it.
                if (!IsSkipColumn(column) && (column.DataSource == null || dataSource.Dictionary.Restrictions.IsAllowShow($"{column.DataSource.Name}.{column.Name}", StiDataType.DataColumn)) && (!(column is StiCalcDataColumn) || includeCalcColumn))
                {
                    list.Add(column);
                }
            }

            // The ordering uses the same alias or name rule as relations, so both lists under a
            // node follow UseAliases.
            list.Sort((x1, x2) => this.UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name));

            foreach (var column in list)
            {
                var text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && column.DataSource?.Dictionary?.Report?.Designer?.UseAliases == true);

                // The icon reflects the value type, whether the column is calculated, and whether
                // its owner is inherited.
                var image = GetImagePathFromColumn(column);

                var treeViewItem = new StiTreeViewItem
                {
                    Tag = column,
                    Header = GetNodeContent(text, image)
                };

                // A column whose type has browsable public properties gets a placeholder and is
                // filled on expansion. The else branch calls BuildType, which adds no children for
                // a type that fails this test, so such columns end up as leaves.
                if (this.CheckColumns(column.Type))
                {
                    treeViewItem.Items.Add(new StiEmptyTreeViewItem());
                }
                else
                {
                    this.BuildType(column.Type, treeViewItem);
                }

                parentNode.Items.Add(treeViewItem);
            }
        }

        /// <summary>
        /// Business object version of BuildColumns. The filtering and sorting are the same, but the
        /// restriction key uses the column's BusinessObject name, for example "Customer.Name", and
        /// the check is skipped when the column has no BusinessObject.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            if (businessObject == null || businessObject.Dictionary == null)
            {
                return;
            }

            var list = new List<StiDataColumn>();

            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column) &&
                    (column.BusinessObject == null ||
                     businessObject.Dictionary.Restrictions.IsAllowShow($"{column.BusinessObject.Name}.{column.Name}", StiDataType.DataColumn)) &&
                    (!(column is StiCalcDataColumn) || includeCalcColumn))
                {
                    list.Add(column);
                }
            }

            list.Sort((x1, x2) => this.UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name));

            foreach (var column in list)
            {
                var text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && column.DataSource?.Dictionary?.Report?.Designer?.UseAliases == true);

                var image = GetImagePathFromColumn(column);

                var treeViewItem = new StiTreeViewItem
                {
                    Header = GetNodeContent(text, image),
                    Tag = column
                };

                // This uses the same rule as the data source version: expandable types get a
                // placeholder, and all others become leaves.
                if (this.CheckColumns(column.Type))
                {
                    treeViewItem.Items.Add(new StiEmptyTreeViewItem());
                }
                else
                {
                    this.BuildType(column.Type, treeViewItem);
                }

                parentNode.Items.Add(treeViewItem);
            }
        }

        /// <summary>
        /// Adds a localized "Parameters" group node under the parent, holding one node per
        /// parameter that has a DataSource. Nothing is added when ShowParameters is off. The group
        /// node has no Tag, so the expand and collapse handlers ignore it. When the source is null
        /// or has no dictionary, the group node is still added, but empty.
        /// </summary>
        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, StiTreeViewItem parentNode)
        {
            if (!this.ShowParameters)
            {
                return;
            }

            var paramsNode = new StiTreeViewItem
            {
                Header = GetNodeContent(StiLocalization.Get("PropertyMain", "Parameters"), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Parameter())),
            };

            if (dataSource != null && dataSource.Dictionary != null)
            {

                foreach (StiDataParameter parameter in parameters)
                {
                    if (parameter.DataSource != null)
                    {
                        Image image;
                        // Parameters take the locked icon from the SQL source's inheritance, not
                        // from the parameter.
                        if (dataSource.Inherited)
                        {
                            image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedParameter());
                        }
                        else
                        {
                            image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Parameter());
                        }

                        var newNode = new StiTreeViewItem
                        {
                            Tag = parameter,
                            Header = GetNodeContent(parameter.ToString(), image),
                        }; paramsNode.Items.Add(newNode);

                        // Without a designer control there is no report to search for variables,
                        // so parameters keep their plain icon.
                        if (this.designerControl != null)
                        {
                            var expressionParameter = parameter.Expression;
                            if (!string.IsNullOrEmpty(expressionParameter))
                            {
                                // One enclosing brace is stripped from each end. "{Var1}" becomes
                                // "Var1", while "{{Var1}}" becomes "{Var1}" and will not match a
                                // variable named "Var1".
                                if (expressionParameter.StartsWith("{"))
                                {
                                    expressionParameter = expressionParameter.Remove(0, 1);
                                }
                                if (expressionParameter.EndsWith("}"))
                                {
                                    expressionParameter = expressionParameter.Remove(expressionParameter.Length - 1, 1);
                                }
                                // When the stripped expression names a report variable, the
                                // attachment icon marks the parameter as bound to that variable.
                                if (this.designerControl.Report.Dictionary.Variables.Contains(expressionParameter))
                                {
                                    newNode.SetImageInfo(StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Attachment()));
                                }
                            }
                        }
                    }
                }
            }

            // The group node joins the parent after its children are added, so it is complete when
            // it first appears.
            parentNode.Items.Add(paramsNode);
        }

        /// <summary>
        /// Property nodes expand by reflecting over the property's type.
        /// </summary>
        private void ExpandedType(Type propertyType, StiTreeViewItem node)
        {
            this.BuildType(propertyType, node);
        }

        /// <summary>
        /// Adds one node per browsable public property of the type. Strings, System.Drawing.Image,
        /// undefined types, value types and IEnumerable types are skipped. level is raised before
        /// the depth test, so entering at level 4 makes it 5 and nothing is added, while entering
        /// at 0 gives 1 and expands. Types that implement IComponent stop below depth 2.
        /// </summary>
        private void BuildType(Type propertyType, StiTreeViewItem parentNode)
        {
            int maxLevel = 5;

            // IComponent types often expose many properties that point to other components, so
            // they get the shallower limit.
            if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent)))
            {
                maxLevel = 2;
            }

            level++;

            if (level < maxLevel && !(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    // Collections are not expanded into their own properties, such as Count.
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        var properties = propertyType.GetProperties();

                        foreach (var property in properties)
                        {
                            // Only the first BrowsableAttribute is read. A property without one is
                            // shown, and [Browsable(false)] hides it.
                            var atts = property.GetCustomAttributes(typeof(BrowsableAttribute), true);

                            if (atts.Length == 0 || ((BrowsableAttribute)atts[0]).Browsable)
                            {
                                var treeViewItem = new StiTreeViewItem
                                {
                                    Header = GetNodeContent(property.Name, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumn())),
                                    Tag = property
                                };

                                // A property whose type has browsable properties of its own gets a
                                // placeholder and waits for expansion. Otherwise BuildType runs at
                                // the next depth and adds nothing for that type.
                                if (this.CheckType(property.PropertyType))
                                {
                                    treeViewItem.Items.Add(new StiEmptyTreeViewItem());
                                }
                                else
                                {
                                    this.BuildType(property.PropertyType, treeViewItem);
                                }

                                parentNode.Items.Add(treeViewItem);
                            }
                        }
                    }
                }
            }

            // This restores level for the caller. It runs on every normal return, whether or not
            // the type was expanded.
            level--;
        }

        /// <summary>
        /// Adds one placeholder when the business object has a visible nested object or, when
        /// includeColumns is true, a visible column. Nested objects are checked first, and columns
        /// are not checked once that test succeeds.
        /// </summary>
        internal void CheckBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
        {
            var result = this.CheckBusinessObjects(businessObject.BusinessObjects);

            if (!result && includeColumns)
            {
                result = this.CheckColumns(businessObject, includeCalcColumn);
            }

            if (result)
            {
                var item = new StiEmptyTreeViewItem();
                parentNode.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns true at the first nested object that has no dictionary or is allowed by the
        /// restrictions under StiDataType.All. An empty collection gives false.
        /// </summary>
        private bool CheckBusinessObjects(StiBusinessObjectsCollection objects)
        {
            foreach (StiBusinessObject obj in objects)
            {
                if (obj.Dictionary == null || obj.Dictionary.Restrictions.IsAllowShow(obj.Name, StiDataType.All))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first column that is not a system column, passes the restriction,
        /// and is either not calculated or allowed by includeCalcColumn. Returns false for a null
        /// object or an object without a dictionary.
        /// </summary>
        private bool CheckColumns(StiBusinessObject businessObject, bool includeCalcColumn)
        {
            if (businessObject == null || businessObject.Dictionary == null)
            {
                return false;
            }

            var columns = businessObject.Columns;

            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column) &&
                    (column.DataSource == null ||
                     businessObject.Dictionary.Restrictions.IsAllowShow($"{column.BusinessObject.Name}.{column.Name}", StiDataType.DataColumn)) &&
                    (!(column is StiCalcDataColumn) || includeCalcColumn))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when the type would give children in BuildType, ignoring depth: a class or
        /// interface other than string or System.Drawing.Image that is not IEnumerable and has at
        /// least one browsable public property. For example, a class whose only property is marked
        /// [Browsable(false)] gives false.
        /// </summary>
        private bool CheckColumns(Type propertyType)
        {
            if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        var properties = propertyType.GetProperties();
                        foreach (var property in properties)
                        {
                            var atts = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
                            // This uses the same browsable rule as BuildType, so the placeholder
                            // decision and the real expansion agree on which properties count.
                            if (atts.Length == 0 || ((BrowsableAttribute)atts[0]).Browsable)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as CheckColumns(Type), used for property nodes inside BuildType. Both must
        /// stay in line with BuildType's filter, or nodes will show arrows that expand to nothing.
        /// </summary>
        private bool CheckType(Type propertyType)
        {
            if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        var properties = propertyType.GetProperties();

                        foreach (PropertyInfo property in properties)
                        {
                            var atts = property.GetCustomAttributes(typeof(BrowsableAttribute), true);

                            if (atts.Length == 0 || ((BrowsableAttribute)atts[0]).Browsable)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        #region Image path getters
        /// <summary>
        /// Picks a variable icon by testing the type in a fixed order, with a locked variant when
        /// the variable is inherited. Nullable forms share the icon of their value type; for
        /// example, int? on a variable that is not inherited gives the plain integer icon. Any
        /// array gets the binary icon. Any other type, including a null type, falls through to the
        /// string icon.
        /// </summary>
        public static Image GetImageFromVariable(StiVariable variable)
        {
            var propertyType = variable.Type;

            if (propertyType == typeof(bool) || propertyType == typeof(bool?))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableBool());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableBool());
                }
            }

            if (propertyType == typeof(char) || propertyType == typeof(char?))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableChar());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableChar());
                }
            }

            // DateTimeOffset, TimeSpan and their listed nullable forms share the date-time icon
            // with DateTime.
            if (propertyType == typeof(DateTime) || propertyType == typeof(DateTimeOffset) || propertyType == typeof(TimeSpan) || propertyType == typeof(DateTime?) || propertyType == typeof(TimeSpan?))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableDateTime());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableDateTime());
                }
            }

            if (propertyType == typeof(decimal) || propertyType == typeof(decimal?))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableDecimal());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableDecimal());
                }
            }

            // All eight integer widths, signed and unsigned, and their nullable forms share one
            // integer icon.
            if (propertyType == typeof(int) || propertyType == typeof(uint) || propertyType == typeof(long) || propertyType == typeof(ulong) || propertyType == typeof(byte) || propertyType == typeof(sbyte) || propertyType == typeof(short) || propertyType == typeof(ushort) ||
                propertyType == typeof(int?) || propertyType == typeof(uint?) || propertyType == typeof(long?) || propertyType == typeof(ulong?) || propertyType == typeof(byte?) || propertyType == typeof(sbyte?) || propertyType == typeof(short?) || propertyType == typeof(ushort?))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableInt());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableInt());
                }
            }

            if (propertyType == typeof(float) || propertyType == typeof(double) || propertyType == typeof(float?) || propertyType == typeof(double?))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableFloat());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableFloat());
                }
            }

            // Both the abstract System.Drawing.Image and Bitmap are matched by exact type, so
            // other Image subclasses fall through to later tests.
            if (propertyType == typeof(System.Drawing.Image) || propertyType == typeof(Bitmap))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableImage());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableImage());
                }
            }

            if (propertyType == typeof(CharRange))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeChar());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeChar());
                }
            }

            if (propertyType == typeof(DateTimeRange) || propertyType == typeof(TimeSpanRange))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDateTime());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDateTime());
                }
            }

            if (propertyType == typeof(DecimalRange))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDecimal());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDecimal());
                }
            }

            if (propertyType == typeof(IntRange) || propertyType == typeof(LongRange) || propertyType == typeof(ByteRange) || propertyType == typeof(ShortRange))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeInt());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeInt());
                }
            }

            if (propertyType == typeof(FloatRange) || propertyType == typeof(DoubleRange))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeFloat());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeFloat());
                }
            }

            if (propertyType == typeof(StringRange) || propertyType == typeof(GuidRange))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeString());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeString());
                }
            }

            if (propertyType == typeof(BoolList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListBool());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListBool());
                }
            }

            if (propertyType == typeof(StringList) || propertyType == typeof(GuidList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListString());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListString());
                }
            }

            if (propertyType == typeof(CharList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListChar());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListChar());
                }
            }

            if (propertyType == typeof(DateTimeList) || propertyType == typeof(TimeSpanList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDateTime());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDateTime());
                }
            }

            if (propertyType == typeof(DecimalList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDecimal());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDecimal());
                }
            }

            if (propertyType == typeof(IntList) || propertyType == typeof(LongList) || propertyType == typeof(ByteList) || propertyType == typeof(ShortList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListInt());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListInt());
                }
            }

            if (propertyType == typeof(FloatList) || propertyType == typeof(DoubleList))
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListFloat());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListFloat());
                }
            }

            // This array test comes after all the named types, so a range or list type that was
            // already matched never reaches it.
            if (propertyType != null && propertyType.IsArray)
            {
                if (!variable.Inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableBinary());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableBinary());
                }
            }

            if (!variable.Inherited)
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableString());
            }
            
            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableString());
        }

        /// <summary>
        /// Resolves a dotted column path against a dictionary. The first segment is compared with
        /// each source's corrected name, and the text after "Source." is passed on. Example:
        /// "Orders.Customer.Name" picks the source whose corrected name is "Orders" and resolves
        /// "Customer.Name" inside it. A path that is only a source name, with nothing after it,
        /// returns null.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            var parts = path.Split(new[] { '.' });
            var dsName = parts[0];

            foreach (StiDataSource ds in dictionary.DataSources)
            {
                // The length check requires something after the source name. The cut is made at
                // the source's raw name length plus one for the dot.
                if (StiNameValidator.CorrectName(ds.Name) == dsName && path.Length > ds.Name.Length)
                {
                    var col = path.Substring(ds.Name.Length + 1);
                    return GetColumnFromPath(col, ds);
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves a path inside one source. The candidate name grows one segment at a time so
        /// that column and relation names containing dots can match. A column matches only when the
        /// candidate uses every segment. A relation matches only while segments remain, and the
        /// rest of the path is then resolved in its ParentSource. Null is returned when no
        /// full-length candidate matches.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDataSource dataSource)
        {
            var parts = path.Split(new[] { '.' });
            var index = 0;

            var colName = parts[index];

            while (true)
            {
                // Example for ["Customer","Name"]: at index 0 no column can match, because
                // segments remain. At index 1 a column whose corrected name is "Customer.Name"
                // matches.
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (StiNameValidator.CorrectName(column.Name) == colName && index == parts.Length - 1)
                    {
                        return column;
                    }
                }

                var rels = dataSource.GetParentRelations();

                foreach (StiDataRelation rel in rels)
                {
                    // Example: the candidate "Customer" matching a relation turns "Customer.Name"
                    // into "Name", which is then looked up in the relation's parent source.
                    if (StiNameValidator.CorrectName(rel.Name) == colName && index < parts.Length - 1)
                    {
                        var childCol = path.Substring(rel.Name.Length + 1);
                        return GetColumnFromPath(childCol, rel.ParentSource);
                    }
                }

                // All segments were tried without a match, so the path does not resolve inside
                // this source.
                if (index == parts.Length - 1)
                {
                    return null;
                }

                index++;
                colName += "." + parts[index];
            }
        }

        /// <summary>
        /// Builds a column's expression path from corrected Names. It walks up the node's parents,
        /// prepends each relation name, and stops at the first data source or business object.
        /// Example: column "Name" under relation "Customer" under source "Orders" gives
        /// "Orders.Customer.Name". When no such ancestor exists, the partial path built so far is
        /// returned. The node's Tag must be a StiDataColumn.
        /// </summary>
        public static string GetColumnPathFromNodeWithAlias(StiTreeViewItem node)
        {
            string columnPath = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name);
            StiBusinessObject biz;

            do
            {
                node = node.Parent as StiTreeViewItem;

                if (node == null)
                {
                    return columnPath;
                }

                // Relation names use Name here. GetColumnPathFromNode can use NameInSource
                // instead.
                if (node.Tag is StiDataRelation relation)
                {
                    columnPath = StiNameValidator.CorrectName(relation.Name) + "." + columnPath;
                }

                // A data source ends the path directly, with no further walk.
                if (node.Tag is StiDataSource source)
                {
                    columnPath = StiNameValidator.CorrectName(source.Name) + "." + columnPath;
                    return columnPath;
                }

                biz = node.Tag as StiBusinessObject;
            }
            while (biz == null);

            // Business objects contribute their full, corrected nested name instead of a single
            // segment.
            columnPath = StiNameValidator.CorrectBusinessObjectName(biz.GetCorrectFullName(), false) + "." + columnPath;

            return columnPath;
        }

        /// <summary>
        /// Flags the system columns of business object sources so that the Check and Build methods
        /// hide them. Columns of every other source type are never skipped.
        /// </summary>
        public static bool IsSkipColumn(StiDataColumn column)
        {
            if (column.DataSource is StiBusinessObjectSource)
            {
                var name = column.Name;

                // Skip system columns
                if (name.StartsWith("_ID", StringComparison.InvariantCulture) ||
                    name.StartsWith("_parentID", StringComparison.InvariantCulture) ||
                    name.StartsWith("_Current", StringComparison.InvariantCulture))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Column icon chosen by value type. A true isDataColumn gives the normal icon and false
        /// gives the locked one; GetImagePathFromColumn passes the negated inherited flag of the
        /// owner. Range and list types reuse the variable icons. Other arrays get the binary icon,
        /// and anything else gets the string icon.
        /// </summary>
        private static Image GetDataColumnImageIdFromType(Type type, bool isDataColumn)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnBool());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBool());
            }

            if (type == typeof(char) || type == typeof(char?))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnChar());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnChar());
            }

            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnDateTime());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDateTime());
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnDecimal());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDecimal());
            }

            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) || type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnInt());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnInt());
            }

            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnFloat());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnFloat());
            }

            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnImage());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnImage());
            }

            // The range and list branches return variable icons because no column-specific icons
            // are used for those types.
            if (type == typeof(CharRange))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeChar());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeChar());
            }

            if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDateTime());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDateTime());
            }

            if (type == typeof(DecimalRange))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDecimal());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDecimal());
            }

            if (type == typeof(IntRange) || type == typeof(LongRange) ||type == typeof(ByteRange) ||type == typeof(ShortRange))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeInt());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeInt());
            }

            if (type == typeof(FloatRange) || type == typeof(DoubleRange))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeFloat());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeFloat());
            }

            if (type == typeof(StringRange) || type == typeof(GuidRange))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeString());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeString());
            }

            if (type == typeof(BoolList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListBool());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListBool());
            }

            if (type == typeof(StringList) || type == typeof(GuidList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListString());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListString());
            }

            if (type == typeof(CharList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListChar());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListChar());
            }

            if (type == typeof(DateTimeList) || type == typeof(TimeSpanList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDateTime());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDateTime());
            }

            if (type == typeof(DecimalList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDecimal());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDecimal());
            }

            if (type == typeof(IntList) || type == typeof(LongList) || type == typeof(ByteList) || type == typeof(ShortList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListInt());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListInt());
            }

            if (type == typeof(FloatList) || type == typeof(DoubleList))
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListFloat());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListFloat());
            }

            // Arrays that are not already matched as a list or range type, such as byte[], show as
            // binary.
            if (type != null && type.IsArray)
            {
                if (!isDataColumn)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnBinary());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBinary());
            }

            if (!isDataColumn)
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnString());
            }
            
            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnString());
        }

        /// <summary>
        /// Plain column icons with no locked or calculated variants and no range or list types.
        /// Those types fall through to the string icon unless they are arrays.
        /// </summary>
        public static Image GetDataColumnImageFromType(Type type)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBool());
            }

            if (type == typeof(char) || type == typeof(char?))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnChar());
            }

            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDateTime());
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDecimal());
            }

            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) || type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnInt());
            }

            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnFloat());
            }

            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap))
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnImage());
            }

            if (type != null && type.IsArray)
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBinary());
            }

            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnString());
        }

        /// <summary>
        /// Column icons for cloud data, switching between the plain and calculated variants. It has
        /// no locked variants and no range or list cases.
        /// </summary>
        public static Image GetCloudDataColumnImage(Type type, bool isCalc)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBool());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBool());
                }
            }

            if (type == typeof(char) || type == typeof(char?))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnChar());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnChar());
                }
            }

            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDateTime());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDateTime());
                }
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDecimal());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDecimal());
                }
            }

            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) || type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnInt());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnInt());
                }
            }

            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnFloat());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnFloat());
                }
            }

            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap))
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnImage());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnImage());
                }
            }

            if (type != null && type.IsArray)
            {
                if (!isCalc)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBinary());
                }
                else
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBinary());
                }
            }

            if (!isCalc)
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnString());
            }
            
            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnString());
        }

        /// <summary>
        /// Icons for calculated columns. An inherited owner gives the locked calculated icon. The
        /// type groups are the same as in GetDataColumnImageFromType.
        /// </summary>
        public static Image GetLockedCalcImageFromType(Type type, bool inherited)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBool());
                }

                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnBool());
            }

            if (type == typeof(char) || type == typeof(char?))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnChar());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnChar());
            }

            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDateTime());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnDateTime());
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDecimal());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnDecimal());
            }

            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) || type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnInt());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnInt());
            }

            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnFloat());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnFloat());
            }

            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap))
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnImage());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnImage());
            }

            if (type != null && type.IsArray)
            {
                if (!inherited)
                {
                    return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBinary());
                }
                
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnBinary());
            }

            if (!inherited)
            {
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnString());
            }
            
            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnString());
        }

        /// <summary>
        /// Chooses a column's icon. Calculated columns come first and take their inheritance from
        /// the DataSource, or from the BusinessObject when there is no DataSource. Other columns go
        /// by their owner's inheritance. A null column, or a column with neither owner, gets the
        /// generic column icon.
        /// </summary>
        public static Image GetImagePathFromColumn(StiDataColumn column)
        {
            if (column != null)
            {
                if (column is StiCalcDataColumn)
                {
                    // For a calculated column this requires at least one owner to be set, because
                    // BusinessObject is dereferenced when DataSource is null.
                    var inherited = column.DataSource != null ? column.DataSource.Inherited : column.BusinessObject.Inherited;
                    return GetLockedCalcImageFromType(column.Type, inherited);
                }

                if (column.DataSource != null)
                {
                    return GetDataColumnImageIdFromType(column.Type, !column.DataSource.Inherited);
                }
                
                if (column.BusinessObject != null)
                {
                    return GetDataColumnImageIdFromType(column.Type, !column.BusinessObject.Inherited);
                }
            }
            
            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumn());
        }

        /// <summary>
        /// Builds an expression path from a column, data source or business object node by walking
        /// up the tree, prepending relation names, until a data source or business object ancestor
        /// is reached. With useRelationName set, relations add NameInSource instead of Name.
        /// Example: column "Name" under relation "Customer" under "Orders" gives
        /// "Orders.Customer.Name". Reaching the top of the tree returns the partial path.
        /// </summary>
        public static string GetColumnPathFromNode(StiTreeViewItem node, bool useRelationName = false)
        {
            string path = string.Empty;

            // When several of these tests match, the later one wins. Other tags leave the path
            // empty before correction.
            if (node.Tag is StiDataColumn)
            {
                path = ((StiDataColumn)node.Tag).Name;
            }

            if (node.Tag is StiDataSource)
            {
                path = ((StiDataSource)node.Tag).Name;
            }

            if (node.Tag is StiBusinessObject)
            {
                path = ((StiBusinessObject)node.Tag).Name;
            }

            path = StiNameValidator.CorrectName(path);

            // The null check runs before moving up, so a walk that leaves the top node ends at the
            // next pass with the path built so far.
            do
            {
                if (node == null)
                {
                    return path;
                }

                node = node.Parent as StiTreeViewItem;

                if (node != null && node.Tag is StiDataRelation)
                {
                    if (useRelationName)
                    {
                        path = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource) + "." + path;
                    }
                    else
                    {
                        path = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + "." + path;
                    }
                }

                if (node != null && node.Tag is StiDataSource)
                {
                    path = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + "." + path;
                    return path;
                }
            }
            while (node == null || !(node.Tag is StiBusinessObject));

            path = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + path;

            return path;
        }

        /// <summary>
        /// Builds the runtime expression for a SQL parameter, with the language deciding the
        /// syntax. C# and JS use an indexer, for example Sql1.Parameters["Id"].ParameterValue, and
        /// every other language uses parentheses. The node's Tag must be a parameter whose source
        /// belongs to a dictionary with a report.
        /// </summary>
        public static string GetParameterPathFromNode(StiTreeViewItem node)
        {
            var parameter = node.Tag as StiDataParameter;
            var dataSource = parameter.DataSource;

            var report = dataSource.Dictionary.Report;
            var language = report.ScriptLanguage;

            return language == StiReportLanguageType.CSharp || language == StiReportLanguageType.JS
                ? $"{StiNameValidator.CorrectName(dataSource.Name)}.Parameters[\"{parameter.Name}\"].ParameterValue"
                : $"{StiNameValidator.CorrectName(dataSource.Name)}.Parameters(\"{parameter.Name}\").ParameterValue";
        }

        /// <summary>
        /// Path for a property node. The walk prepends property, column and relation names and
        /// stops at the data source or business object, or at the top of the tree. Example:
        /// property "City" of column "Address" under "Orders" gives "Orders.Address.City".
        /// </summary>
        public static string GetPropertyInfoPathFromNode(StiTreeViewItem node)
        {
            string path = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name);

            while (true)
            {
                // Each parent may add a segment. Columns, properties and relations continue the
                // walk, and a data source or business object ends it.
                node = node.Parent as StiTreeViewItem;
                if (node == null) break;

                // The business object is tested first and ends the walk, so any other tag on that
                // node is not read.
                if (node.Tag is StiBusinessObject)
                {
                    path = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + path;
                    break;
                }

                if (node.Tag is StiDataColumn)
                {
                    path = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name) + "." + path;
                }

                if (node.Tag is PropertyInfo)
                {
                    path = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name) + "." + path;
                }

                if (node.Tag is StiDataSource)
                {
                    path = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + "." + path;
                    break;
                }

                if (node.Tag is StiDataRelation)
                {
                    path = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + "." + path;
                }
            }

            return path;
        }

        /// <summary>
        /// Builds a path rooted at the nearest data band ancestor. Relation names (NameInSource
        /// when useRelationName is true) are prepended on the way up. Example: column "Name" under
        /// relation "Customer" under band "DataBand1" gives "DataBand1.Customer.Name". The walk
        /// dereferences each parent, so the node must have a data band ancestor.
        /// </summary>
        public static string GetDataBandColumnPathFromNode(StiTreeViewItem node, bool useRelationName)
        {
            string path = string.Empty;

            if (node.Tag is StiDataColumn)
            {
                path = ((StiDataColumn)node.Tag).Name;
            }

            if (node.Tag is StiDataBand)
            {
                path = ((StiDataBand)node.Tag).Name;
            }

            path = StiNameValidator.CorrectName(path);
            StiDataBand dataBand;

            do
            {
                node = node.Parent as StiTreeViewItem;

                // Only relations add segments. Data source or property nodes between the column
                // and the band are passed over.
                if (node.Tag is StiDataRelation relation)
                {
                    if (useRelationName)
                    {
                        path = StiNameValidator.CorrectName(relation.NameInSource) + "." + path;
                    }
                    else
                    {
                        path = StiNameValidator.CorrectName(relation.Name) + "." + path;
                    }
                }

                dataBand = node.Tag as StiDataBand;
            }
            while (dataBand == null);

            path = StiNameValidator.CorrectName(dataBand.Name) + "." + path;
            return path;
        }
        #endregion
        #endregion

        #region Methods.TreeView
        /// <summary>
        /// Fills a node the caller already created instead of adding a new one, for use by
        /// BuildTreeView. There is no cloud icon branch here. A null source sets the caller's
        /// reference to null, so the caller can tell that nothing was built.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref StiTreeViewItem dataNode, bool includeCalcColumn)
        {
            if (dataSource != null)
            {
                Image image;

                if (dataSource is StiUndefinedDataSource)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.UndefinedDataSource());
                }
                else if (dataSource.Inherited)
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataSource());
                }
                else
                {
                    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource());
                }

                var text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && dataSource.Dictionary?.Report?.Designer?.UseAliases == true);
                dataNode.Tag = dataSource;
                dataNode.Header = GetNodeContent(text, image);

                // The placeholder decides whether BuildTreeView keeps the node, because a node
                // with no items is dropped.
                this.CheckDataSource(dataSource, dataNode);
            }
            else
            {
                dataNode = null;
            }
        }
        /// <summary>
        /// Fills a column-picker tree. The first node is the "no column" entry, followed by data
        /// sources that have something to show and then business objects. It attaches the expand
        /// and collapse handlers, then tries to select columnText. Returns true only when that text
        /// was found and selected. BeginInit and EndInit wrap the whole build.
        /// </summary>
        public bool BuildTreeView(StiReport report, TreeView treeView, string columnText)
        {
            treeView.BeginInit();

            var noColumnNode = new StiTreeViewItem()
            {
                Header = GetNodeContent(NoColumn, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close()))
            };

            // This node is added first, so it is always Items[0], which the fallback selection
            // below relies on.
            treeView.Items.Add(noColumnNode);

            foreach (StiDataSource dataSource in report.DataSources)
            {
                var dataNode = new StiTreeViewItem();
                this.BuildDataSource(dataSource, ref dataNode, false);

                // Data sources without visible relations, columns or parameters get no placeholder
                // and are left out of the picker.
                if (dataNode != null && dataNode.Items.Count > 0)
                {
                    treeView.Items.Add(dataNode);
                }
            }

            // Business objects are listed with their columns but without calculated columns in the
            // placeholder test. Expansion through the handlers later includes both.
            this.BuildBusinessObjects(report.Dictionary.BusinessObjects, treeView.Items, report.Dictionary, false, true);

            // Expanded and Collapsed are routed events that bubble, so handlers on the TreeView
            // receive them from every item, with OriginalSource naming the item.
            treeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded));
            treeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed));

            bool boolResult = false;

            // Text equal to the "no column" label is not searched, so that node is selected by the
            // fallback.
            if (columnText != null && columnText != NoColumn)
            {
                boolResult = StiTreeViewHelper.SelectNode(columnText, treeView.Items, report);
            }

            // Without a match, the first item, which is the "no column" node, is selected and
            // scrolled into view.
            if (!boolResult)
            {
                var firstDataSource = (StiTreeViewItem)treeView.Items[0];

                firstDataSource.IsSelected = true;
                firstDataSource.BringIntoView();
            }

            // A second fallback, in case the first selection did not take effect while the tree
            // was still initializing.
            if (treeView.SelectedItem == null)
            {
                noColumnNode.IsSelected = true;
                noColumnNode.BringIntoView();
            }

            treeView.EndInit();

            return boolResult;
        }

        /// <summary>
        /// Expand handler for BuildTreeView trees. Nodes of the listed tag kinds are filled through
        /// ExpandedDataObject with calculated columns and columns included. Other nodes, such as
        /// the parameters group, are ignored.
        /// </summary>
        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as StiTreeViewItem;
            var tag = node.Tag;

            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    this.ExpandedDataObject(node, true, true);
                }
            }
        }

        /// <summary>
        /// Collapse handler. Group nodes marked by the InternalTag strings "DataSources" or
        /// "BusinessObjects", and nodes whose Tag is a data source, business object or relation,
        /// lose their children and get a placeholder back. The next expansion then rebuilds them
        /// from the current dictionary. Column and property nodes keep the children they built.
        /// </summary>
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            var clean = false;

            var node = e.OriginalSource as StiTreeViewItem;
            var tag = node.InternalTag;

            if (tag != null)
            {
                // InternalTag is checked first. When it is set, Tag is not looked at, even if
                // InternalTag is some other value.
                if (tag is string str && (str == "DataSources" || str == "BusinessObjects"))
                {
                    clean = true;
                }
            }
            else
            {
                tag = node.Tag;

                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        clean = true;
                    }
                }
            }

            if (clean)
            {
                // The placeholder is added even when nothing would be rebuilt, so such a node
                // keeps an arrow that expands to an empty node.
                node.Items.Clear();
                var item = new StiEmptyTreeViewItem();

                node.Items.Add(item);
            }
        }

        /// <summary>
        /// Public expand handler for other trees. It also accepts data band tags, which
        /// ExpandedDataObject expands as the band's data source or business object.
        /// </summary>
        public void treeViewSimpleExpanded(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as StiTreeViewItem;
            var tag = node.Tag;

            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo || tag is StiDataBand)
                {
                    this.ExpandedDataObject(node, true, true);
                }
            }
        }

        /// <summary>
        /// Public counterpart of tvDataCollapsed with the same rules for which nodes are cleared.
        /// </summary>
        public void treeViewSimpleCollapsed(object sender, RoutedEventArgs e)
        {
            var clean = false;
            var node = e.OriginalSource as StiTreeViewItem;
            var tag = node.InternalTag;

            if (tag != null)
            {
                if (tag is string str && (str == "DataSources" || str == "BusinessObjects"))
                {
                    clean = true;
                }
            }
            else
            {
                tag = node.Tag;

                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        clean = true;
                    }
                }
            }

            if (clean)
            {
                node.Items.Clear();
                var item = new StiEmptyTreeViewItem();
                node.Items.Add(item);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// With this constructor, designerControl is null, so parameter nodes never receive the
        /// variable attachment icon.
        /// </summary>
        public StiCloudDataBuilderEx()
        {
        }

        /// <summary>
        /// Keeps the references it is given, without copying them, so the designer control and
        /// tables stay shared with the caller.
        /// </summary>
        public StiCloudDataBuilderEx(StiDesignerControl designerControl, Hashtable usedRelations, Hashtable usedDataSources, Hashtable usedColumns)
        {
            this.designerControl = designerControl;
            this.usedRelations = usedRelations;
            this.usedDataSources = usedDataSources;
            this.usedColumns = usedColumns;
        }
        #endregion
    }
}
