/*
 * Handles the dictionary panel's drag of a tree node onto the report, creating a report component
 * from it, and builds the panel's toolbar. StartItemDrag reads the node's Tag to work out a drag
 * expression, a label caption and a set of flags, then picks a component for the current page,
 * which may be a dialog form or a report page. A global event may change or cancel the drag before
 * it starts. It also holds helpers that create file databases from a file extension, public
 * Invoke* wrappers that run the menu click handlers without a sender, lookups for the panel
 * service, and BuildDictionary, which rebuilds the tree after an edit.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Designer;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;
using Loc = Stimulsoft.Base.Localization.StiLocalization;
using DropDownArrow = Stimulsoft.Report.Wpf.DropDownArrow;

namespace Stimulsoft.Report.WpfDesign
{
	public partial class StiWpfDictionaryPanelService : StiWpfPanelService
	{
		/// <summary>
		/// Each Tag type check below overwrites dragDropText and labelText, so when several match,
		/// the last one wins. A null dragDropText at the end means nothing is dragged.
		/// </summary>
		private void StartItemDrag(StiTreeViewItem node)
		{
			if (node == null) return;

            string dragDropText = null;
            // The default caption is the Tag's text with every brace removed. For example, a Tag
            // of "{Today}" gives the label "Today".
            string labelText = node.Tag.ToString().Replace("{", string.Empty).Replace("}", string.Empty);
            string dragDropDataSourceText = null;
            
            // Only a plain string Tag gives a drag expression by default; every other Tag type
            // needs one of the checks below to set it.
            if (node.Tag is string text) 
                dragDropText = text;

            bool dragDropChecked = false; //if true - it is a checkbox
            bool dragDropBool = false; //if true - it is boolean field
            bool dragDropImage = false; //if true - it is binary field
            bool dragDropResource = false; //if true - it is resource
            var column = node.Tag as StiDataColumn;
            if (column != null && DictionaryControl.CanDragDropDataColumn)
            {
                dragDropText = StiWpfDataBuilderEx.GetColumnPathFromNode(node, false);
                labelText = column.Alias;

                // A bool column becomes a dialog checkbox on a form page and a report checkbox
                // elsewhere. Image or byte[] columns become an image component.
                if (column.Type == typeof(bool) && Designer.Report.GetCurrentPage() is Dialogs.IStiForm) dragDropChecked = true;
                else if (column.Type == typeof(bool)) dragDropBool = true;
                else if (column.Type == typeof(System.Windows.Controls.Image) || column.Type == typeof(byte[])) dragDropImage = true;
            }

            var resource = node.Tag as StiResource;
            if (resource != null && DictionaryControl.CanDragDropResource)
            {
                // Only these four resource kinds are draggable. Any other resource leaves
                // dragDropText null, so no drag starts.
                if (resource.Type == StiResourceType.Image || resource.Type == StiResourceType.Rtf ||
                       resource.Type == StiResourceType.Report || resource.Type == StiResourceType.ReportSnapshot)
                {
                    dragDropResource = true;
                    // The same resource reference serves as the drag text and as the URL given to
                    // the image, rich text or subreport created later.
                    dragDropDataSourceText = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    labelText = resource.Alias;
                    dragDropText = dragDropDataSourceText;
                }
            }

            if (node.Tag is StiDataParameter parameter && DictionaryControl.CanDragDropDataParameter)
            {
                dragDropText = StiWpfDataBuilderEx.GetParameterPathFromNode(node);
                labelText = null;
            }

            if (node.Tag is System.Reflection.PropertyInfo prop && DictionaryControl.CanDragDropProperty)
            {
                dragDropText = StiWpfDataBuilderEx.GetPropertyInfoPathFromNode(node);
                labelText = prop.Name;
            }

            var function = node.Tag as StiAggregateFunctionService;
            if (function != null && DictionaryControl.CanDragDropTotals)
            {
                dragDropText = function.ServiceName + "()";
                labelText = Loc.Get("PropertyMain", "Total");
            }

            var variable = node.Tag as StiVariable;
            if (variable != null && DictionaryControl.CanDragDropVariable)
            {
                dragDropText = StiVariable.GetExpressionString(variable);
                labelText = variable.Alias;
            }

            if (node.Tag is StiFunction fn && DictionaryControl.CanDragDropFunction)
            {
                // One comma is placed for each argument after the first. For example, three
                // argument names give "Name(,,)", while null or no arguments give "Name()".
                dragDropText = $"{fn.FunctionName}({(fn.ArgumentNames == null || fn.ArgumentNames.Length == 0 ? string.Empty : new string(',', fn.ArgumentNames.Length - 1))})";
                labelText = fn.FunctionName;
            }

            var format = node.Tag as StiFormatService;
            if (format != null && DictionaryControl.CanDragDropTextFormat)
            {
                // An empty string, unlike null, still lets the drag go ahead but skips the brace
                // wrapping below, because its length is 0.
                dragDropText = string.Empty;
                labelText = null;
            }

            var ds = node.Tag as StiDataSource;
            if (ds != null && DictionaryControl.CanDragDropDataSource)
            {
                dragDropText = string.Empty;
                labelText = null;
            }

            var business = node.Tag as StiBusinessObject;
            if (business != null && DictionaryControl.CanDragDropBusinessObjectColumn)
            {
                dragDropText = string.Empty;
                labelText = null;
            }

            if (dragDropText != null)
            {
                // Wraps only non-empty text that holds no brace yet. For example, "Orders.Price"
                // becomes "{Orders.Price}", while "{Orders.Price}" is left as is.
                if (DictionaryControl.AddParentheses && dragDropText.Length > 0 && dragDropText.IndexOf("{") == -1)
                    dragDropText = "{" + dragDropText + "}";

                // First a base component is picked from the node's context. The flag blocks that
                // follow can replace it, and a later block overrides an earlier one.
                StiComponent comp = null;
                // System variables are recognised by comparing the parent node's Tag text with the
                // localized caption, so the check follows the current UI language.
                if (node.Parent != null && ((StiTreeViewItem)node.Parent).Tag != null && ((StiTreeViewItem)node.Parent).Tag.ToString() == Loc.Get("PropertyMain", "SystemVariables"))
                {
                    if (Designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                        comp = Dialogs.StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                    else
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                }
                else if (function != null)
                {
                    if (Designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                        comp = Dialogs.StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                    else
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                }
                else if (variable != null && Base.StiTypeFinder.FindType(variable.Type, typeof(System.Windows.Controls.Image)))
                {
                    if (Designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                        comp = Dialogs.StiDialogsProvider.GetProvider(Designer.Report).CreatePictureBoxControl() as StiComponent;
                    else
                    {
                        // A variable of image type is bound through an expression built from the
                        // variable name in braces.
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                        ((StiImage)comp).ImageData.Value = "{" + variable.Name + "}";
                    }
                }
                else if (format != null)
                {
                    // A text format has no dialog-form equivalent, so the drag is dropped on form
                    // pages.
                    if (Designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                        comp = null;
                    else
                    {
                        // The format is cloned so the new text component does not share the
                        // dictionary's format instance.
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        ((StiText)comp).TextFormat = format.Clone() as StiFormatService;
                    }
                }
                else
                {
                    if (Designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                        comp = Dialogs.StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                    else
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                }

                if (dragDropChecked)
                {
                    // Replaces the text box chosen above. The checkbox carries the column alias as
                    // its own caption, so no separate label is made.
                    comp = Dialogs.StiDialogsProvider.GetProvider(Designer.Report).CreateCheckBoxControl() as StiComponent;
                    ((Dialogs.IStiCheckBoxControl)comp).Text = column.Alias;
                    ((Stimulsoft.Report.Dialogs.IStiCheckBoxControl)comp).CheckedBinding = dragDropText;
                    labelText = null;
                }

                if (dragDropImage)
                {
                    comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                    ((StiImage)comp).DataColumn = dragDropText.Replace("{", "").Replace("}", "");
                }

                if (dragDropResource)
                {
                    switch (resource.Type)
                    {
                        case StiResourceType.Image:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                            ((StiImage)comp).ImageURL.Value = dragDropDataSourceText;
                            break;

                        case StiResourceType.Rtf:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.RickText) as StiRichText;
                            ((StiRichText)comp).DataUrl.Value = dragDropDataSourceText;
                            break;

                        case StiResourceType.Report:
                        case StiResourceType.ReportSnapshot:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.SubReport) as StiSubReport;
                            ((StiSubReport)comp).SubReportUrl = dragDropDataSourceText;
                            break;
                    }
                }

                if (dragDropBool)
                {
                    comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.CheckBox) as StiCheckBox;
                    ((StiCheckBox)comp).Checked.Value = dragDropText;
                }

                if (ds != null || business != null)
                {
                    if (Designer.Report.GetCurrentPage() is Dialogs.IStiForm)
                        comp = null;
                    else
                    {
                        // Marks the drag as a data band drop for the designer's drag-drop code. It
                        // is reset after StartDragDrop runs.
                        StiWpfDesignerDragDrop.DragDropDataBand = true;
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
                        if (ds != null)
                            ((StiDataBand)comp).DataSourceName = StiNameValidator.CorrectName(ds.Name, Designer.Report, false);
                        else
                            ((StiDataBand)comp).BusinessObjectGuid = business.Guid;

                        // The base name is the localized component name plus the data source name,
                        // or "Data" plus that name. For example, a source "Orders" gives
                        // "DataOrders", which CreateName then makes unique in the report.
                        comp.Name = StiNameCreation.CreateName(Designer.Report, Designer.Report.Info.GenerateLocalizedName ? comp.LocalizedName + ((StiDataBand)comp).DataSourceName : "Data" + ((StiDataBand)comp).DataSourceName, false, false, true);
                    }
                }

                // Reached when a format, data source or business object is dragged onto a dialog
                // form page.
                if (comp == null) return;

                // A caption label is kept only when both the designer's CreateLabel and this
                // panel's ShowCreateLabel are true.
                if (!Designer.CreateLabel)
                    labelText = null;
                else
                {
                    var dictService = GetService(Designer);
                    if (!dictService.ShowCreateLabel)
                        labelText = null;
                }

                // Handlers of the global event may rewrite Text and TextLabel or set Cancel. The
                // drag uses the values from args, not the local ones.
                var args = new StiDragDropFromDictionaryEventArgs(dragDropText, labelText, false);
                StiOptions.Engine.GlobalEvents.InvokeDragDropFromDictionary(DictionaryControl, args);
                if (!args.Cancel)
                {
                    StiWpfDesignerDragDrop.StartDragDrop(Designer, comp, DictionaryControl, null, args.Text, args.TextLabel, StiGuiMode.Wpf);
                    StiWpfDesignerDragDrop.DragDropDataBand = false;
                }
            }
        }

        /// <summary>
        /// Looks up the registered database service of exactly this type and returns a new instance
        /// of it. It returns null when none is registered or the service is not a file database.
        /// </summary>
        internal static StiFileDatabase CreateNewDatabase(Type type)
        {
            if (!(StiOptions.Services.Databases.FirstOrDefault(a => a.GetType() == type) is StiFileDatabase database))
                return null;

            return StiActivator.CreateObject(database.GetType()) as StiFileDatabase;
        }

        /// <summary>
        /// Matches on the file name's ending. ".xlsx" is checked on its own because it does not end
        /// with ".xls". Any other extension yields null.
        /// </summary>
        private static StiFileDatabase NewDatabaseFromExtension(string file)
        {
            if (file.EndsWithInvariant(".dbf"))
                return CreateNewDatabase(typeof(StiDBaseDatabase));
            else if (file.EndsWithInvariant(".csv"))
                return CreateNewDatabase(typeof(StiCsvDatabase));
            else if (file.EndsWithInvariant(".xml"))
                return CreateNewDatabase(typeof(StiXmlDatabase));
            else if (file.EndsWithInvariant(".json"))
                return CreateNewDatabase(typeof(StiJsonDatabase));
            else if (file.EndsWithInvariant(".xls") || file.EndsWithInvariant(".xlsx"))
                return CreateNewDatabase(typeof(StiExcelDatabase));

            return null;
        }

        /// <summary>
        /// Starts from the file name without folder or extension in Unicode normalized form; for
        /// example, "C:\data\Sales.csv" gives "Sales". If that connection name is taken, up to two
        /// generated names are tried.
        /// </summary>
        private string GetNewDatabaseName(string file)
        {
            var name = System.IO.Path.GetFileNameWithoutExtension(file).Normalize();
            if (StiNameCreation.IsConnectionNameExists(Designer.Report, name))
            {
                name = StiNameCreation.CreateConnectionName(Designer.Report, name);
                if (StiNameCreation.IsConnectionNameExists(Designer.Report, name))
                    name = StiNameCreation.CreateConnectionName(Designer.Report, name);
            }

            return name;
        }

        /// <summary>
        /// Each Invoke* wrapper calls its menu handler with a null sender, so these handlers must
        /// not depend on the sender argument.
        /// </summary>
        public virtual void InvokeConnectionNew() => ciConnectionNew_Click(null, EventArgs.Empty);

		/// <summary>
		/// An undo step is saved before the editor opens. On OK the dictionary reconnects and the
		/// tree is rebuilt. Otherwise the saved step is popped, so a cancelled edit leaves no undo
		/// entry.
		/// </summary>
		public virtual bool InvokeConnectionEdit(PriviVel database)
        {
            Designer.UndoRedoSave(Loc.Get("FormDictionaryDesigner", "DatabaseEdit"));
            if (StiWpfDataEditors.EditConnection(database, Designer.Report.Dictionary, Designer, Designer.Report, false, null) == System.Windows.Forms.DialogResult.OK)
            {
                Report.Dictionary.Connect(false, null, true);
                BuildDictionary();
                return true;
            }
            else
            {
                if (Designer.UndoRedo != null && Designer.UndoRedo.CanUndo)
                    Designer.UndoRedo.UndoStackPop();

                return false;
            }
        }

        public virtual void InvokeBusinessObjectNew() => ciBusinessObjectNew_Click(null, EventArgs.Empty);

        public virtual void InvokeColumnNew() => ciColumnNew_Click(null, EventArgs.Empty);

        public virtual void InvokeCalcColumnNew() => ciCalcColumnNew_Click(null, EventArgs.Empty);

        public virtual void InvokeDataParameterNew() => ciDataParameterNew_Click(null, EventArgs.Empty);

        public virtual void InvokeRelationNew() => ciRelationNew_Click(null, EventArgs.Empty);

        public virtual void InvokeSynchronize() => ciSynchronize_Click(null, EventArgs.Empty);

        public virtual void InvokeViewData() => ciViewData_Click(null, EventArgs.Empty);

		public virtual void InvokeCategoryNew() => ciCategoryNew_Click(null, EventArgs.Empty);

		public virtual void InvokeVariableNew() => ciVariableNew_Click(null, EventArgs.Empty);

		public virtual void InvokeFileNew() => ciResourceNew_Click(null, EventArgs.Empty);

		public virtual void InvokeEdit() => ciEdit_Click(null, EventArgs.Empty);

        public virtual void InvokeProperties() => ciProperties_Click(null, EventArgs.Empty);

        public virtual void InvokeDelete() => ciDelete_Click(null, EventArgs.Empty);

        public virtual void InvokeDictNew() => ciDictNew_Click(null, EventArgs.Empty);

        public virtual void InvokeDictOpen() => ciDictOpen_Click(null, EventArgs.Empty);

        public virtual void InvokeDictSave() => ciDictSave_Click(null, EventArgs.Empty);

        public virtual void InvokeDictMerge() => ciDictMerge_Click(null, EventArgs.Empty);

        public virtual void InvokeDictXmlMerge() => ciDictXmlMerge_Click(null, EventArgs.Empty);

        public virtual void InvokeDictXmlImport() => ciDictXmlImport_Click(null, EventArgs.Empty);

        public virtual void InvokeDictXmlExport() => ciDictXmlExport_Click(null, EventArgs.Empty);

        public virtual void InvokeMarkUsed() => ciMarkUsed_Click(null, EventArgs.Empty);

        public virtual void InvokeRemoveUnused() => ciRemoveUnused_Click(null, EventArgs.Empty);

		/// <summary>
		/// Returns the Dictionary panel in start Designer.
		/// </summary>
		/// <returns></returns>
		public static StiWpfDictionaryPanelService GetService()
		{
            // A null designer makes the overload search the global panel options instead of a
            // designer's services.
            return GetService(null);
		}

		/// <summary>
		/// Returns the Dictionary panel in current designer.
		/// </summary>
		/// <returns></returns>
		public static StiWpfDictionaryPanelService GetService(StiWpfDesignerControl designer)
		{
            // The global lookup matches the exact panel type, so a subclass registered there is
            // not found. The designer lookup uses OfType, which also accepts subclasses.
            if (designer == null) return StiWpfDesignerOptions.Panels.FirstOrDefault(c => c.GetType() == typeof(StiWpfDictionaryPanelService)) as StiWpfDictionaryPanelService;

			return designer.Services.GetServices(typeof(StiWpfPanelService)).OfType<StiWpfDictionaryPanelService>().FirstOrDefault();
		}
		#region Methods
        /// <summary>
        /// Builds button content from an icon followed by a drop-down arrow 4 pixels to its right.
        /// Hit testing is off so that clicks reach the hosting button.
        /// </summary>
        internal static StackPanel GetScaleDropIcon(StiScaleImage scaleImage)
        {
            var stackPanel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };
            stackPanel.Children.Add(scaleImage.ToInteractiveImage());
            stackPanel.Children.Add(new DropDownArrow()
            {
                Margin = new Thickness(4,0,0,0)
            });

            return stackPanel;

        }
		/// <summary>
		/// Does nothing when no report is loaded. Items are sorted before Build so the new tree
		/// shows the current order.
		/// </summary>
		public void BuildDictionary()
		{
			if (Report == null) return;

            UpdateDictionaryEmptyState();
            Designer.SortItems();
            // Format and HTML tag nodes are switched off before every build.
            DictionaryControl.CanBuildFormats = false;
            DictionaryControl.CanBuildHtmlTags = false;
			DictionaryControl.Build(Report, false);
			Designer.Refresh();
		}
		#endregion

        #region Toolbar
        /// <summary>
        /// Creates the toolbar's buttons, tooltips and click handlers, with visibility taken from
        /// the Show* options. BeginInit and EndInit batch the layout work while the children are
        /// added.
        /// </summary>
        private void CreateToolbar()
        {
            ToolBar = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };
            ToolBar.BeginInit();

            // The New and Actions menus are added here with no items.
            btNew = new StiMenu();
            ToolBar.Children.Add(btNew);

            btActions = new StiMenu();
            ToolBar.Children.Add(btActions);

            this.btEdit = new StiButton3
            {
                Width = 30d,
                Visibility = ShowEditButton ? Visibility.Visible : Visibility.Collapsed,
                Content = StiControlsWpfImages.Actions.Edit().ToInteractiveImage(),
                ToolTip = StiHint.CreateHint(Loc.Get("MainMenu", "menuEditEdit"))
            };
            this.btEdit.Click += ciEdit_Click;
            ToolBar.Children.Add(this.btEdit);

            this.btDelete = new StiButton3
            {
                Width = 30d,
                Visibility = ShowDeleteButton ? Visibility.Visible : Visibility.Collapsed,
                Content = StiDesignerWpfImages.Actions.Remove().ToInteractiveImage()               
            };
            this.btDelete.Click += this.ciDelete_Click;
            this.btDelete.ToolTip = StiHint.CreateHint(Loc.Get("MainMenu", "menuEditDelete"));
            ToolBar.Children.Add(this.btDelete);

            // The separator after the first group appears only if one of these options is on.
            if (ShowActionsButton || ShowNewButton || ShowEditButton || ShowDeleteButton)
                ToolBar.Children.Add(new StiVerticalSeparator() 
                { 
                    Margin = new Thickness(4, 2, 4, 2)
                });

            this.btUp = new StiButton3
            {
                Width = 30d,
                Visibility = ShowUpButton ? Visibility.Visible : Visibility.Collapsed,
                Content = StiControlsWpfImages.Actions.MoveUp().ToInteractiveImage(),
                ToolTip = StiHint.CreateHint(Loc.Get("Buttons", "Up"))
            };
            this.btUp.Click += this.btUp_Click;
            ToolBar.Children.Add(this.btUp);

            this.btDown = new StiButton3
            {
                Width = 30d,
                Visibility = ShowDownButton ? Visibility.Visible : Visibility.Collapsed,
                Content = StiControlsWpfImages.Actions.MoveDown().ToInteractiveImage(),
                ToolTip = StiHint.CreateHint(Loc.Get("Buttons", "Down"))
            };
            this.btDown.Click += this.btDown_Click;
            ToolBar.Children.Add(this.btDown);

            // The settings button is created only when at least one setting option is on.
            // Otherwise btSettings stays unassigned.
            if (ShowCreateFieldOnDoubleClick || ShowCreateLabel || ShowUseAliases || ShowSortItemsButton)
            {
                this.btSettings = new StiButton3
                {
                    Width = 34d,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                    Content = GetScaleDropIcon(StiDesignerWpfImages.Actions.Settings())
                };
                this.btSettings.Click += this.btSortItems_Click;
                ToolBar.Children.Add(new StiMenuItemSeparator());
                ToolBar.Children.Add(btSettings);
            }

            // When none of these buttons is enabled, the whole toolbar is collapsed.
            if (!ShowActionsButton && !ShowNewButton && !ShowEditButton && !ShowDeleteButton && !ShowUpButton && !ShowDownButton && !ShowSortItemsButton)
                ToolBar.Visibility = Visibility.Collapsed;

            ToolBar.EndInit();
        }
        #endregion
    }
}
