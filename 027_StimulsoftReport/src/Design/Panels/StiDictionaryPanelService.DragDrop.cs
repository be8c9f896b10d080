#if DESIGNER && REPORTDESIGNER
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps.Helpers;

namespace Stimulsoft.Report.Design.Panels
{
    public partial class StiDictionaryPanelService : StiPanelService
    {
        #region Events handler
        private void TreeViewData_DragOver(object sender, DragEventArgs e)
        {
            if (this.Designer.Report == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (this.controlDropFiles.Visible)
            {
                e.Effect = DragDropEffects.All;
                this.controlDropFiles.ProcessDragOver(e);
                return;
            }

            TreeNode sourceNode = DictionaryControl.DraggedNode;
            TreeNode targetNode = DictionaryControl.tvData.GetNodeAt(DictionaryControl.tvData.PointToClient(Cursor.Position));

            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                var filePaths = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (filePaths != null)
                {
                    var exts = StiFileDialogHelper.GetAllResourceExtensions().ToList();
                    exts.Add("dct");

                    if (filePaths.Any(file => exts.Any(file.EndsWithInvariantIgnoreCase)))
                    {
                        e.Effect = DragDropEffects.All;
                        return;
                    }
                }
                e.Effect = DragDropEffects.None;
                return;
            }
            else
            {
                if (this.CurrentSort != StiDictionarySortOrder.None)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if (sourceNode == targetNode)
                    return;
                if (sourceNode != null && sourceNode.Tag is StiVariable && targetNode != null)
                {
                    if (targetNode.Tag is StiVariable || (targetNode.Text == StiLocalization.Get("PropertyMain", "Variables") && DictionaryControl.tvData.Nodes.Contains(targetNode)))
                        DictionaryControl.tvData.SelectedNode = targetNode;
                }
                if (sourceNode != null && sourceNode.Tag is StiUserFunction)
                {
                    if (targetNode != null && (targetNode.Tag is StiFunction || targetNode.Tag is StiUserFunction ||
                        targetNode.Text == StiLocalization.Get("PropertyMain", "Functions") ||
                        (targetNode.Tag == null && targetNode.Parent != null && targetNode.Parent.Text == StiLocalization.Get("PropertyMain", "Functions"))))
                        DictionaryControl.tvData.SelectedNode = targetNode;
                }
                else
                {
                    //drag&drop CalcColumn inside one Source
                    if (sourceNode != null && targetNode != null && sourceNode.Parent == targetNode.Parent)
                    {
                        if (sourceNode.Tag is StiDataSource || sourceNode.Tag is StiDataColumn || sourceNode.Tag is PriviVel)
                            DictionaryControl.tvData.SelectedNode = targetNode;
                    }
                    else
                    {
                        //drag&drop CalcColumn between two different Sources
                        if (sourceNode != null && targetNode != null && sourceNode.Parent != targetNode.Parent &&
                            sourceNode.Parent != null && targetNode.Parent != null)
                        {
                            if (sourceNode.Parent.Tag is StiDataSource)
                            {
                                if ((targetNode.Parent.Tag is StiDataSource || targetNode.Tag is StiDataSource) && sourceNode.Tag is StiCalcDataColumn)
                                {
                                    DictionaryControl.tvData.SelectedNode = targetNode;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void TreeViewData_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data != null)
            {
                var files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files != null && files.Length > 0)
                {
                    e.Effect = DragDropEffects.Move;

                    bool showDropHighlight = false;
                    foreach (var file in files)
                    {
                        var ext = Path.GetExtension(file).ToLowerInvariant();
                        var resourceType = StiResourceTypeHelper.GetTypeFromExtension(ext);
                        if (resourceType != null && StiResourceTypeHelper.IsPossibleToConvertToDataSource(resourceType.Value))
                        {
                            showDropHighlight = true;
                            break;
                        }
                    }

                    if (showDropHighlight)
                    {
                        this.controlDropFiles.Visible = true;
                        this.controlNoData.Visible = false;
                        this.controlNoData.ButtonShowMore.Visible = false;
                        this.DictionaryControl.panelSearch.Visible = false;
                        this.DictionaryControl.tvData.Visible = false;
                        return;
                    }
                }
            }

            TreeNode sourceNode = DictionaryControl.DraggedNode;
            if (sourceNode != null && sourceNode.Tag is IStiInherited && ((IStiInherited)sourceNode.Tag).Inherited)
                e.Effect = DragDropEffects.None;
            else
                e.Effect = DragDropEffects.Move;
        }

        private async void TreeViewData_DragDropAsync(object sender, DragEventArgs e)
        {
            try
            {
                if (this.controlDropFiles.Visible)
                {
                    try
                    {
                        await this.controlDropFiles.ProcessDragDropAsync(this, e);
                    }
                    finally
                    {
                        this.controlDropFiles.Visible = false;
                        this.controlDropFiles.Reset();
                        this.UpdateDictionaryEmptyState();
                    }
                    return;
                }

                await this.ProcessDragDropAsync(e);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, (Designer.Report.Designer.DesignerControl as StiDesignerControl)?.FindForm());
            }
        }


        private void PanelContent_DragLeave(object sender, EventArgs e)
        {
            this.controlDropFiles.Visible = false;
            this.controlDropFiles.Reset();
            this.UpdateDictionaryEmptyState();
        }

        internal async Task ProcessDragDropAsync(DragEventArgs e)
        {
            if (Designer.Report == null)
                return;

            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null)
            {
                string selectedTag = null;
                object selectedTagInfo = null;

                List<string> filesYetToHandle = files.ToList();
                while (filesYetToHandle.Count > 0)
                {
                    string file = filesYetToHandle[0];
                    filesYetToHandle.RemoveAt(0);

                    if (file.EndsWithInvariantIgnoreCase(".dct"))
                    {
                        if (!File.Exists(file))
                            return;

                        try
                        {
                            Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileOpen"));

                            await Designer.Report.Dictionary.LoadAsync(file);
                            Designer.BuildDictionary();
                        }
                        catch (Exception ex)
                        {
                            StiExceptionProvider.Show(ex, false);
                        }
                        return;
                    }
                    else if (file.EndsWithInvariantIgnoreCase(".dbf") || file.EndsWithInvariantIgnoreCase(".csv") ||
                        file.EndsWithInvariantIgnoreCase(".json") || file.EndsWithInvariantIgnoreCase(".wkt") ||
                        file.EndsWithInvariantIgnoreCase(".xls") || file.EndsWithInvariantIgnoreCase(".xlsx"))
                    {
                        var database = await this.LoadNonXmlFileDatabaseAsync(file, true);
                        selectedTagInfo = database;
                        selectedTag = "DataSources";
                    }
                    else if (file.EndsWithInvariantIgnoreCase(".xml"))
                    {
                        string matchingXsdFilePath = Path.ChangeExtension(file, ".xsd");
                        var matchingXsdFile = filesYetToHandle.FirstOrDefault(f =>
                            f.Equals(matchingXsdFilePath, StringComparison.InvariantCultureIgnoreCase));
                        filesYetToHandle.Remove(matchingXsdFile);
                        var database = await this.LoadXmlFileDatabaseAsync(matchingXsdFile, file, true);
                        selectedTagInfo = database;
                        selectedTag = "DataSources";
                    }
                    else if (file.EndsWithInvariantIgnoreCase(".xsd"))
                    {
                        string matchingXmlFilePath = Path.ChangeExtension(file, ".xml");
                        var matchingXmlFile = filesYetToHandle.FirstOrDefault(f =>
                            f.Equals(matchingXmlFilePath, StringComparison.InvariantCultureIgnoreCase));
                        filesYetToHandle.Remove(matchingXmlFile);
                        var database = await this.LoadXmlFileDatabaseAsync(file, matchingXmlFile, true);
                        selectedTagInfo = database;
                        selectedTag = "DataSources";
                    }
                    
                    //Resources
                    if (StiFileDialogHelper.ImageExts.Any(ext => file.EndsWithInvariantIgnoreCase(ext)) ||
                        StiFileDialogHelper.FontExts.Any(ext => file.EndsWithInvariantIgnoreCase(ext)) ||
                        StiFileDialogHelper.ReportExts.Any(ext => file.EndsWithInvariantIgnoreCase(ext)) ||
                        StiFileDialogHelper.TextExts.Any(ext => file.EndsWithInvariantIgnoreCase(ext)) ||
                        StiFileDialogHelper.DocumentExts.Any(ext => file.EndsWithInvariantIgnoreCase(ext)) ||
                        StiFileDialogHelper.CustomMapExts.Any(ext => file.EndsWithInvariantIgnoreCase(ext)))
                    {
                        if (file.EndsWith(".mrt") || file.EndsWith(".mrx") || file.EndsWith(".mrz"))
                        {
                            try
                            {
                                var viaRep = new StiReport();
                                viaRep.Load(File.ReadAllBytes(file));
                                if (!StiCompilationModeHelper.IsAllowToOpen(this.Designer.ParentForm, viaRep))
                                    break;
                            }
                            catch
                            {
                            }
                        }

                        try
                        {
                            var resource = new StiResource();
                            resource.Name = resource.Alias = StiNameCreation.CreateResourceName(Designer.Report, Path.GetFileNameWithoutExtension(file));
                            resource.Type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(file)).GetValueOrDefault();
                            resource.Content = File.ReadAllBytes(file);
                            Designer.Report.Dictionary.Resources.Add(resource);

                            if (resource.Type == StiResourceType.CustomMap)
                                StiCustomMapFinder.Clear();

                            selectedTag = "Resources";
                            selectedTagInfo = resource;
                        }
                        catch
                        {
                        }
                    }
                }

                BuildDictionary();

                if (selectedTag != null)
                {
                    DictionaryControl.SelectNodeByTag(selectedTag);
                    DictionaryControl.ExpandTreeNode(DictionaryControl.tvData.SelectedNode);
                }

                if (selectedTagInfo != null)
                    DictionaryControl.SelectNodeByTag(selectedTagInfo);
            }
            else
            {
                TreeNode sourceNode = DictionaryControl.DraggedNode;
                TreeNode targetNode = DictionaryControl.tvData.SelectedNode;
                if (sourceNode != null && targetNode != null && !(targetNode.Tag is StiDataRelation))
                    MoveNode(sourceNode, targetNode);
            }
        }

        internal async Task<StiXmlDatabase> LoadXmlFileDatabaseAsync(string schemaFile, string dataFile, bool throwException)
        {
            if (schemaFile == null && dataFile == null)
                return null;

            try
            {
                this.ShowProgress(Loc.Get("DesignerFx", "LoadingData"), true);

                var xmlDatabase = NewDatabaseFromExtension(schemaFile ?? dataFile) as StiXmlDatabase;
                if (xmlDatabase == null)
                    return null;

                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));
                xmlDatabase.Name = xmlDatabase.Alias = this.GetNewDatabaseName(schemaFile ?? dataFile);
                xmlDatabase.PathSchema = schemaFile;
                xmlDatabase.PathData = dataFile;
                xmlDatabase.XmlType = StiXmlType.Expantion;

                bool shouldSynchronize = xmlDatabase.PathData?.EndsWithInvariantIgnoreCase("demo.xml") == true &&
                    xmlDatabase.PathSchema?.EndsWithInvariantIgnoreCase("demo.xsd") == true;

                Designer.Report.Dictionary.Databases.Add(xmlDatabase);
                await xmlDatabase.CreateDataSourcesAsync(Designer.Report.Dictionary);

                if (shouldSynchronize)
                    await Designer.Report.Dictionary.SynchronizeRelationsAsync(xmlDatabase.Name);

                this.BuildDictionary();
                return xmlDatabase;
            }
            catch
            {
                if (throwException)
                    throw;

                return null;
            }
            finally
            {
                this.HideProgress();
            }
        }

        internal async Task<StiFileDatabase> LoadNonXmlFileDatabaseAsync(string file, bool throwException)
        {
            try
            {
                this.ShowProgress(Loc.Get("DesignerFx", "LoadingData"), true);

                var database = NewDatabaseFromExtension(file);
                if (database == null)
                    return null;

                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));
                database.Name = database.Alias = this.GetNewDatabaseName(file);
                database.PathData = file;

                Designer.Report.Dictionary.Databases.Add(database);
                await database.CreateDataSourcesAsync(Designer.Report.Dictionary);
                this.BuildDictionary();

                return database;
            }
            catch
            {
                if (throwException)
                    throw;

                return null;
            }
            finally
            {
                this.HideProgress();
            }
        }

        internal static StiFileDatabase CreateNewDatabase(Type type)
        {
            var splashDtb = StiOptions.Services.Databases.FirstOrDefault(a => a.GetType() == type) as StiFileDatabase;
            if (splashDtb == null)
                return null;

            return StiActivator.CreateObject(splashDtb.GetType()) as StiFileDatabase;
        }

        internal static StiFileDatabase NewDatabaseFromExtension(string file)
        {
            if (file.EndsWithInvariantIgnoreCase(".dbf"))
                return CreateNewDatabase(typeof(StiDBaseDatabase));

            if (file.EndsWithInvariantIgnoreCase(".csv"))
                return CreateNewDatabase(typeof(StiCsvDatabase));

            if (file.EndsWithInvariantIgnoreCase(".xml") || file.EndsWithInvariantIgnoreCase(".xsd"))
                return CreateNewDatabase(typeof(StiXmlDatabase));

            if (file.EndsWithInvariantIgnoreCase(".json"))
                return CreateNewDatabase(typeof(StiJsonDatabase));

            if (file.EndsWithInvariantIgnoreCase(".wkt"))
                return CreateNewDatabase(typeof(StiGisDatabase));

            if (file.EndsWithInvariantIgnoreCase(".xls") || file.EndsWithInvariantIgnoreCase(".xlsx"))
                return CreateNewDatabase(typeof(StiExcelDatabase));

            return null;
        }

        private string GetNewDatabaseName(string file)
        {
            string dbName = Path.GetFileNameWithoutExtension(file).Normalize();

            if (StiNameCreation.IsConnectionNameExists(Designer.Report, dbName))
            {
                dbName = StiNameCreation.CreateConnectionName(Designer.Report, dbName);
                if (StiNameCreation.IsConnectionNameExists(Designer.Report, dbName))
                    dbName = StiNameCreation.CreateConnectionName(Designer.Report, dbName);
            }

            return dbName;
        }

        private static Image GetDatabaseIcon(PriviVel database)
        {
            var image = StiDesignerIconAttribute.GetImage(database.GetType());
            if (image != null) 
                return image;

            try
            {
                return StiReportDesignImages.GetImage($"Dictionary.{database.GetType().Name}", StiImageSize.Small);
            }
            catch
            {
                return StiReportDesignImages.GetImage("Dictionary.StiSqlDatabase", StiImageSize.Small);
            }
        }

        private void RunNewDbUserSource(StiAppsTable table = null, List<object[]> dataExample = null)
        {
            try
            {
                this.Report.Designer?.UndoRedoSave(Loc.Get("Wizards", "NewUserSource"));

                var adapterService = new StiDbUserAdapterService();
                var dbUserSource = (StiDbUserSource)adapterService.Create(this.Report.Dictionary);
                dbUserSource.Key = StiKeyHelper.GenerateKey();
                dbUserSource.NameInSource = Loc.Get("PropertyMain", "Category");
                var dataEncrypted = StiDbUserSourceEditForm.ExportData(table, dataExample);

                if (!string.IsNullOrEmpty(dataEncrypted))
                {
                    dbUserSource.DataEncrypted = dataEncrypted;

                    foreach (var tableColumn in table.Columns)
                    {
                        dbUserSource.Columns.Add(new StiDataColumn(tableColumn.Name, tableColumn.Type.ConvertToType()));
                    }
                }
                else
                {
                    var dataString = new System.Text.StringBuilder();
                    dataString.AppendLine("Column1,Column2,Column3");
                    dataString.AppendLine(",,");
                    dataString.AppendLine(",,");
                    dataString.AppendLine(",,");

                    dbUserSource.Columns.Add(new StiDataColumn("Column1", typeof(string)));
                    dbUserSource.Columns.Add(new StiDataColumn("Column2", typeof(string)));
                    dbUserSource.Columns.Add(new StiDataColumn("Column3", typeof(string)));

                    dbUserSource.DataEncrypted = dataString.ToString();
                }
                
                if (!adapterService.New(this.Report.Dictionary, dbUserSource))
                {
                    if (this.Report.Designer is StiDesignerControl designerControl)
                        designerControl.UndoRedo.UndoStack.Pop();

                    this.Report.Dictionary.DataSources.Remove(dbUserSource);
                }
                else
                {
                    var dictionaryService = Designer.GetDictionaryService();

                    if (dbUserSource != null)
                    {
                        StiDataLeader.Connect(dbUserSource, false, true);
                        dictionaryService.BuildDictionary();
                        if (dictionaryService.DictionaryControl.tvData.SelectedNode == null || !(dictionaryService.DictionaryControl.tvData.SelectedNode.Tag is PriviVel))
                            dictionaryService.DictionaryControl.SelectNodeByTag("DataSources");

                        dictionaryService.DictionaryControl.ExpandTreeNode(dictionaryService.DictionaryControl.tvData.SelectedNode);
                        dictionaryService.DictionaryControl.SelectNodeByTag(dbUserSource);
                    }
                }
            }
            catch
            {
            }
        }

        private void RunNewDbUserSourceWithAI()
        {
            if (StiAIHelper.IsAIChatEnabled())
            {
                var form = this.Designer?.FindForm();
                var session = StiAIAssistantCreator.GetGenerateOneTableDataExampleSession(true);
                if (session == null)
                    return;

                session.ChatClosed += GenerateOneTableDataExampleSession_ChatClosed;

                StiAIAssistantCreator.ShowAI(session, form);
            }
        }

        private async void GenerateOneTableDataExampleSession_ChatClosed(IStiAIChatSession e)
        {
            await Task.Delay(100);

            var session = ((IStiGenerateOneTableDataExampleSession)e);
            if (session.NewTable != null)
            {
                RunNewDbUserSource(session.NewTable, (List<object[]>)session.NewDataExample);
            }
            else
            {
                RunNewDbUserSource();
            }
        }
        #endregion

        private async void ItemConnectionNew_Click(object sender, EventArgs e)
        {
            await this.InvokeConnectionNewAsync();
        }

        private async void ItemConnectionNewFromResource_Click(object sender, EventArgs e)
        {
            await InvokeConnectionNewFromResouceAsync();
        }

        private void ItemDataTransformationNew_Click(object sender, EventArgs e)
        {
            this.InvokeDataTransformationNew();
        }

        private void ItemDbUserSourceNew_Click(object sender, EventArgs e)
        {
            if (StiAIHelper.IsAIChatEnabled())
            {
                RunNewDbUserSourceWithAI();
            }
            else
            {
                RunNewDbUserSource();
            }
        }
    }
}
#endif
