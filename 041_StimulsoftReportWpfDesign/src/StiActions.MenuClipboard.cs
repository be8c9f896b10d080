/*
 * Static handlers for the designer's main menu and clipboard commands, each taking the designer
 * control and acting on its current report. Most handlers open a modal window owned by the window
 * that hosts the designer, and most send any exception to the WPF exception display instead of
 * letting it escape. The nested States class turns the designer's report into enable flags and a
 * title, and most flags are false when no report is loaded or the report is in page-designer mode.
 * Undo and redo share one restore path: the undo-redo buffer returns a data item that either
 * rebuilds the whole report or replaces one page. Pages are then relinked to the report, and the
 * designer is either rebuilt or refreshed.
 */
namespace Stimulsoft.Report.WpfDesign;

using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Viewer;

#region Actions

public sealed partial class StiActions
{
  public sealed partial class MainMenu
  {
    #region Tools

    /// <summary>
    /// Saves an undo point before the editor opens, so changes made in the globalization window can
    /// be undone as one step titled with the editor's localized name.
    /// </summary>
    public static void InvokeGlobalizationStringsEditor(StiWpfDesignerControl designer)
    {
      try 
      {
        designer?.UndoRedoSave(StiLocalization.Get("FormGlobalizationEditor", "title"));

        // The dialog result is not checked, so whatever the window does to the report stays; the
        // undo point saved above is what lets the user revert it.
        var form = new StiGlobalizationEditorWindow(designer.Report) { Owner = StiWindowHelper.FindWindow(designer) };
        form.ShowDialog();
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Edits the preview settings on a scratch report, so cancelling the window leaves the real
    /// report's values as they were; values are copied back only when the dialog returns true.
    /// </summary>
    public static void InvokePreviewSettingsEditor(StiWpfDesignerControl designer)
    {
      try 
      {
        var report = designer.Report;

        // Only the three preview-related properties are carried over to the scratch report; it has
        // no pages or data of its own.
        var reportToEditor = new StiReport
        {
          PreviewSettings = report.PreviewSettings,
          PreviewMode = report.PreviewMode,
          HtmlPreviewMode = report.HtmlPreviewMode
        };
        
        // The undo point is saved even when the user later cancels, because it is taken before the
        // dialog result is known.
        report.Designer?.UndoRedoSave(StiLocalization.Get("FormViewer", "titlePageSettings"));
        var form = new StiPreviewSettingsEditorWindow(reportToEditor) { Owner = StiWindowHelper.FindWindow(designer) };
        // ShowDialog returns bool?, so comparing with true treats both false and null as cancel.
        if (form.ShowDialog() == true)
        {
          report.PreviewSettings = reportToEditor.PreviewSettings;
          report.PreviewMode = reportToEditor.PreviewMode;
          report.HtmlPreviewMode = reportToEditor.HtmlPreviewMode;
        }
      }
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
    }

    #endregion

    #region File

    /// <summary>
    /// Opens a file from the recent list unless a global event handler takes the request; auto-save
    /// mode is reapplied on both paths.
    /// </summary>
    public static void InvokeRecentFile(StiWpfDesignerControl designer, StiRecentFile recentFile)
    {
      // A true return means a subscriber handled the open itself, so the designer's own loading is
      // skipped.
      if (StiOptions.Engine.GlobalEvents.InvokeOpenRecentFileInDesigner(designer, recentFile)) 
      {
        designer.SetAutoSaveMode();
        return;
      }

      try
      {
        // The file is opened only when TestReportSave returns false; when it returns true, the
        // current report is kept and nothing is opened.
        if (!designer.TestReportSave())
        {
          // Cloud entries are opened from the recent-file record, and local ones by their file
          // path.
          if (recentFile.IsCloud) 
            designer.OpenRecentCloudFile(recentFile);
          else 
            designer.OpenFile(recentFile.Path);
        }
      }
      catch (Exception ex)
      {
        // The error is logged against the designer and shown to the user; execution then continues
        // so auto-save mode is still reset.
        ex.Log(designer, "Open report...ERROR");
        StiWpfExceptionProvider.Show(ex);
      }

      designer.SetAutoSaveMode();
    }

    #endregion
    
    #region Report

    /// <summary>
    /// Shares the report through the current account's cloud windows. If the designer has no cloud
    /// item key yet, the report must first be saved to the cloud; cancelling that save, or getting
    /// back no key, ends the command without sharing.
    /// </summary>
    public static void InvokeShare(StiWpfDesignerControl designer)
    {
      // Any exception in this method is discarded by the empty catch at its end, unlike the other
      // handlers here, which display errors.
      try 
      {
        if (string.IsNullOrEmpty(designer.ReportItemKey))
        {
          // The designer's top-left corner in screen coordinates is passed so the save window can
          // be placed relative to the designer.
          var screenPoint = designer.PointToScreen(new System.Windows.Point(0, 0));

          var cw = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudSaveWindow(designer.Report, null, null);
          cw.SetShareMode();

          var owner = StiWindowHelper.FindWindow(designer);
          // This ShowDialog overload takes a native window handle, so the WPF owner window is
          // converted with WindowInteropHelper.
          if (cw.ShowDialog(new System.Windows.Interop.WindowInteropHelper(owner).Handle, screenPoint.X, screenPoint.Y) == true && 
              !string.IsNullOrEmpty(cw.ReportItemKey)) 
          {
            designer.ReportItemKey = cw.ReportItemKey;
          }
          else return;
        }

        // At this point ReportItemKey is set, either from before or from the save window, so the
        // share window opens for that item.
        var sw = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudShareWindow(designer.Report, designer.ReportItemKey);

        // The same object is used as a WPF Window for ownership and modal display, and through sw
        // for the share results read afterwards.
        var window = sw as System.Windows.Window;
        window.Owner = StiWindowHelper.FindWindow(designer);
        
        window.ShowDialog();

        // If the share window saved the report to the cloud, its report replaces the designer's
        // report, and the file name, never-saved flag and item key are updated to match.
        if (sw.IsReportSaveCloud && !string.IsNullOrEmpty(sw.ReportItemKey))
        {
          var report = (sw.Report as StiReport);
          var path = report.ReportFile;
          designer.Report = report;
          designer.Report.ReportFile = path;
          designer.ReportFileName = path;
          designer.ReportNeverSaved = false;
          designer.ReportItemKey = sw.ReportItemKey;
          designer.RefreshRibbonReportFile();

          designer.ribbonApplicationButton2010.IsChecked = false;

          // A recent-file path is built and then split back apart. With key K1 and file A\B, path2
          // is cloud\K1\A\B, tempPath is K1\A\B, user gets K1, tempPath2 is A\B and fileName ends
          // up as B.
          var path2 = $"cloud\\{sw.ReportItemKey}\\{path}";
          // The recent entry is added only when an account with a user is present, because its
          // display text starts with that user's name.
          if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
          {
            var tempPath = path2.Substring("cloud\\".Length);
            var index = tempPath.IndexOf("\\");
            if (index != -1)
            {
              string user = tempPath.Substring(0, index);
              string tempPath2 = tempPath.Substring(index + 1);
              string fileName = tempPath2;
              if (tempPath2.Contains("\\")) //Для поддержки группы отчетов
              {
                // Only the last segment becomes the short file name; the full remainder below the
                // key stays in the display text.
                var index1 = fileName.LastIndexOf("\\");
                fileName = fileName.Substring(index1 + 1);
              }
              // The display text is the user name in brackets followed by the path below the key,
              // for example [user] A\B.
              StiRecent.Current.AddCloudFile(fileName, user, null, "[" + StiAccountSettings.CurrentAccount.User.UserName + "] " + tempPath2, false, false, false);
            }
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Opens the account's publish window and, after it closes, runs the report checker if the
    /// window asks for it. There is no try/catch here, so exceptions reach the caller.
    /// </summary>
    public static void InvokePublish(StiWpfDesignerControl designer)
    {
      var window = StiAccountSettings.CurrentAccount.AccountCreater.GetPublishWindow(designer.Report) as System.Windows.Window;
      window.Owner = StiWindowHelper.FindWindow(designer);
      window.ShowDialog();
      
      // IsNeedToCheck is read through IStiPublishWindow, so the object must implement that
      // interface as well as being a Window.
      if (((IStiPublishWindow)window).IsNeedToCheck)
        StiReportChecker.RunReportChecker(designer.Report);
    }    

    /// <summary>
    /// Closes the current report when TestReportSave returns false: it clears the dictionary, drops
    /// the report, then rebuilds the empty designer UI.
    /// </summary>
    public static void InvokeClose(StiWpfDesignerControl designer)
    {
      try
      {
        if (!designer.TestReportSave())
        {
          // The dictionary is emptied and rebuilt while Report is still set, so the dictionary
          // panel is cleared before the report reference is dropped.
          designer.Report.Dictionary.Clear();
          designer.Report.Dictionary.Databases.Clear();
          designer.BuildDictionary();
          // From here Report is null, so the steps that follow only refresh panels to their empty
          // state; the tab control and builder are reached through null-conditional access.
          designer.Report = null;
          designer.DictionaryPanelService.UpdateDictionaryEmptyState();
          designer.tabControlDesigner?.Items.Clear();
          designer.Builder?.BuildReport();
          // Selection is cleared and the change notifications are raised, so listeners switch to
          // an empty selection before the final refresh.
          designer.SelectedObject = null;
          designer.InvokeSelectedObjectsChanged();
          designer.InvokeBuidingToolbox();
          designer.Refresh();
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Exits by closing the window that hosts the designer; if the lookup yields no Window, the as
    /// cast gives null and nothing is closed.
    /// </summary>
    public static void InvokeExit(StiWpfDesignerControl designer)
    {
      try
      {
        var window = StiWindowHelper.FindWindow(designer) as System.Windows.Window;
        window?.Close();
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }
    #endregion
    
    #region Options

    /// <summary>
    /// Shows the options dialog owned by the hosting window; Owner is set back to null once the
    /// dialog has closed, removing the link to the owner.
    /// </summary>
    public static void InvokeOptions(StiWpfDesignerControl designer)
    {
      try
      {
        var form = new StiOptionsWindow(designer) { Owner = StiWindowHelper.FindWindow(designer) };
        form.ShowDialog();
        form.Owner = null;
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    #endregion

    #region Help

    /// <summary>
    /// The owner lookup uses designer.DesignerControl cast to the WPF designer type, rather than
    /// the designer argument itself.
    /// </summary>
    public static void InvokeAbout(StiWpfDesignerControl designer)
    {
      try
      {
        var form = new StiAboutWindow { Owner = StiWindowHelper.FindWindow(designer.DesignerControl as StiWpfDesignerControl) };
        form.ShowDialog();
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Launches the product home page taken from the main-menu service. When the service is
    /// missing, the problem is logged under the designer's type and shown in a message box instead
    /// of being thrown.
    /// </summary>
    public static void InvokeProductHomePage(StiWpfDesignerControl designer)
    {
      try 
      {
        var service = StiWpfMainMenuService.GetService(designer);
        if (service == null)
        {
          // The localized ServiceNotFound text is a format string whose first placeholder receives
          // the service name.
          var str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
          StiLogService.Write(designer.GetType(), str);
          StiMessageBox.Show(StiWindowHelper.FindWindow(designer), str, System.Windows.MessageBoxImage.Hand);
        }
        else 
        {
          StiProcess.Start(service.ProductHomePage);
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Same pattern as the home-page handler, but launches the service's Support value.
    /// </summary>
    public static void InvokeSupport(StiWpfDesignerControl designer)
    {
      try
      {
        var service = StiWpfMainMenuService.GetService(designer);
        if (service == null)
        {
          var str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
          StiLogService.Write(designer.GetType(), str);
          StiMessageBox.Show(StiWindowHelper.FindWindow(designer), str, System.Windows.MessageBoxImage.Hand);
        }
        else
        {
          StiProcess.Start(service.Support);
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Same missing-service handling; launches the service's SupportPage value.
    /// </summary>
    public static void InvokeSupportPage(StiWpfDesignerControl designer)
    {
      try
      {
        var service = StiWpfMainMenuService.GetService(designer);
        if (service == null)
        {
          var str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
          StiLogService.Write(designer.GetType(), str);
          StiMessageBox.Show(StiWindowHelper.FindWindow(designer), str, System.Windows.MessageBoxImage.Hand);
        }
        else
        {
          StiProcess.Start(service.SupportPage);
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Same missing-service handling; launches the service's FaqPage value.
    /// </summary>
    public static void InvokeFAQPage(StiWpfDesignerControl designer)
    {
      try
      {
        var service = StiWpfMainMenuService.GetService(designer);
        if (service == null)
        {
          var str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
          StiLogService.Write(designer.GetType(), str);
          StiMessageBox.Show(StiWindowHelper.FindWindow(designer), str, System.Windows.MessageBoxImage.Hand);
        }
        else
        {
          StiProcess.Start(service.FaqPage);
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Launches a fixed store address rather than a service value, so it does not depend on the
    /// main-menu service.
    /// </summary>
    public static void InvokeHowToRegister(StiWpfDesignerControl designer)
    {
      try
      {
        StiProcess.Start("https://shop.example/en/online-store");
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }
    #endregion
    
    #region sealed States
    /// <summary>
    /// Stateless queries that supply menu enable states and the title; each one reads everything it
    /// needs from the designer passed in.
    /// </summary>
    public sealed class States
    {
      #region Common
      
      /// <summary>
      /// Keeps only the part after the last backslash and formats it with the designer title mask,
      /// so A\B\c becomes c. ReportFileName must not be null, because IndexOf is called on it
      /// directly.
      /// </summary>
      public static string GetReportFile(StiWpfDesignerControl designer)
      {
        var reportFile = designer.ReportFileName;

        if (reportFile.IndexOf("\\", StringComparison.InvariantCulture) != -1)
          reportFile = reportFile.Substring(reportFile.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);

        return StiOptions.Designer.GetDesignerTitleWithMask(reportFile);
      }
      #endregion

      #region File

      /// <summary>
      /// New, open and recent-files stay enabled with no report loaded, so the user can start from
      /// an empty designer; only page-designer mode disables them.
      /// </summary>
      public static bool GetNewEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report == null || !designer.Report.IsPageDesigner;
      }

      /// <summary>
      /// The File states from here on, other than those for new, open and recent files, need a
      /// loaded report that is not in page-designer mode.
      /// </summary>
      public static bool GetInfoEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetReportOpenEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report == null || !designer.Report.IsPageDesigner;
      }

      public static bool GetRecentFilesEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report == null || !designer.Report.IsPageDesigner;
      }

      public static bool GetPageNewEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetFormNewEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetPageOpenEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetSaveAsEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetReportSaveEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetReportSaveAsEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetPageSaveAsEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      /// <summary>
      /// Deleting also needs at least two pages, so the last page cannot be removed: with one page
      /// this returns false.
      /// </summary>
      public static bool GetPageDeleteEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && designer.Report.Pages.Count > 1 && !designer.Report.IsPageDesigner;
      }

      public static bool GetReportPreviewEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetReportSetupEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetOptionsEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }

      public static bool GetCloseEnabled(StiWpfDesignerControl designer)
      {
        return designer.Report != null && !designer.Report.IsPageDesigner;
      }
      #endregion
    }
    #endregion
  }

  public sealed partial class Clipboard
  {
    /// <summary>
    /// Restores the previous state from the undo-redo buffer. Nothing happens if the undo state
    /// check fails or the code tab is selected. Otherwise either the whole report is restored
    /// (PageIndex -1) or a single page is.
    /// </summary>
    public static void InvokeUndo(StiWpfDesignerControl designer)
    {
      if (!States.CanUndo(designer))
        return;

      try 
      {
        if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
        {
          // Both locks stay set while pages are swapped so the tab control and the designer do not
          // redraw a half-restored report; they are cleared at the end or where an error is caught.
          designer.LockTabControlRefresh = true;
          designer.LockRefreshDesigner = true;

          // The page count before the restore later decides between a full rebuild and a page
          // refresh; the data store is saved so it can be put back on a fully restored report.
          int pgCount = designer.Report.Pages.Count;
          var store = designer.Report.Dictionary.DataStore;

          // The returned item carries the snapshot along with the target page index, the form flag
          // and the page to show afterwards.
          var dataItem = designer.UndoRedo.Undo(designer.Report, designer);

          int currentPage = dataItem.CurrentPage;

          object newItem = null;

          // PageIndex -1 means the snapshot is the whole report: every component is detached, the
          // pages are cleared, and the same report object is refilled from the snapshot.
          if (dataItem.PageIndex == -1)
          {
            var comps = designer.Report.GetComponents();
            foreach (StiComponent comp in comps)
            {
              // Each component is packed and unlinked from its parent, its page and its children,
              // so no old component stays attached to the tree being rebuilt.
              comp.PackService();
              comp.Parent = null;
              comp.Page = null;
              if (comp is StiContainer container)
                container.Components.Clear();
            }

            designer.Report.Pages.Clear();

            // IsSerializing is raised only for the deserialization and is lowered in finally, even
            // when the restore throws.
            designer.Report.IsSerializing = true;
            try
            {
              newItem = StiWpfUndoRedo.CreateObjectFromUR(dataItem, designer.Report);
            }
            finally
            {
              designer.Report.IsSerializing = false;
            }
          }
          else
          {
            // Otherwise one page is restored into a new object of the matching kind: a dialog
            // form, which needs the dialogs provider, or a plain StiPage.
            if (dataItem.IsForm)
            {
              var dialogsProvider = StiDialogsProvider.GetProvider(designer.Report);
              if (dialogsProvider == null)
              {
                var message = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
                StiMessageBox.Show(StiWindowHelper.FindWindow(designer), message, System.Windows.MessageBoxImage.Hand);
                // The message is shown first and then thrown, so the catch below releases both
                // locks and reports the error through the exception display.
                throw new Exception (message);
              }

              newItem = dialogsProvider.CreateForm(designer.Report);
            }
            else 
            {
              newItem = new StiPage();
            }

            designer.Report.IsSerializing = true;
            try
            {
              newItem = StiWpfUndoRedo.CreateObjectFromUR(dataItem, newItem);
            }
            finally
            {
              designer.Report.IsSerializing = false;
            }

            // Components of the page being replaced are detached in the same way, after the new
            // page has been built from the snapshot.
            var comps = designer.Report.Pages[dataItem.PageIndex].GetComponents();
            foreach (StiComponent comp in comps)
            {
              comp.PackService();
              comp.Parent = null;
              comp.Page = null;
              if (comp is StiContainer container)
                container.Components.Clear();
            }
          }

          if (dataItem.PageIndex == -1)
          {
            // The report that was refilled is assigned back so the designer picks it up; the saved
            // data store is reattached and the dictionary reconnected.
            designer.Report = newItem as StiReport;
            designer.Report.Dictionary.DataStore = store;
            designer.Report.Dictionary.Connect(false, null, true);
          }
          else designer.Report.Pages[dataItem.PageIndex] = newItem as StiPage;

          // Every page, including one just swapped in, is pointed back at the current report
          // object.
          foreach (StiPage page in designer.Report.Pages)
            page.Report = designer.Report;

          // The stored page index is clamped to the valid range: with 3 pages, 5 becomes 2 and -1
          // becomes 0. With zero pages the second check sets it to -1.
          if (currentPage < 0) currentPage = 0;
          if (currentPage >= designer.Report.Pages.Count) currentPage = designer.Report.Pages.Count - 1;
          designer.Report.CurrentPage = currentPage;

          // A changed page count needs the full builder pass; an equal count only refreshes the
          // pages and the dictionary.
          if (pgCount != designer.Report.Pages.Count)
            designer.Builder.BuildReport();
          else
          {
            designer.Builder.RefreshPages();
            designer.InvokeRefreshDictionary();
          }

          // The tab selection follows the clamped current page.
          designer.tabControlDesigner.SelectedIndex = designer.Report.CurrentPage;

          // The locks are released before the selection and refresh calls, so the final redraw is
          // not blocked.
          designer.LockTabControlRefresh = false;
          designer.LockRefreshDesigner = false;
          designer.AddSelectedToPropertyGrid();
          designer.InvokeSelectedObjectsChanged();
          designer.Refresh();
        }
      }
      #region Catch
      catch (Exception ex)
      {
        designer.LockTabControlRefresh = false;
        designer.LockRefreshDesigner = false;
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Mirrors InvokeUndo but takes the item from the redo side of the buffer; the whole-report or
    /// single-page restore, page clamping and rebuild choice all follow the same steps.
    /// </summary>
    public static void InvokeRedo(StiWpfDesignerControl designer)
    {
      if (!States.CanRedo(designer))
        return;

      try 
      {
        if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
        {
          int pgCount = designer.Report.Pages.Count;
          var store = designer.Report.Dictionary.DataStore;

          // Redo returns an item of the same shape as Undo, so PageIndex, IsForm and CurrentPage
          // are read the same way below.
          var dataItem = designer.UndoRedo.Redo(designer.Report, designer);

          int currentPage = dataItem.CurrentPage;

          object newItem = null;

          if (dataItem.PageIndex == -1)
          {
            var comps = designer.Report.GetComponents();
            foreach (StiComponent comp in comps)
            {
              comp.PackService();
              comp.Parent = null;
              comp.Page = null;
              if (comp is StiContainer container)
                container.Components.Clear();
            }

            designer.Report.Pages.Clear();

            designer.Report.IsSerializing = true;
            try
            {
              newItem = StiWpfUndoRedo.CreateObjectFromUR(dataItem, designer.Report);
            }
            finally
            {
              designer.Report.IsSerializing = false;
            }
          }
          else
          {
            if (dataItem.IsForm)
            {
              var dialogsProvider = StiDialogsProvider.GetProvider(designer.Report);

              if (dialogsProvider == null)
              {
                var message = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
                StiMessageBox.Show(StiWindowHelper.FindWindow(designer), message, System.Windows.MessageBoxImage.Hand);
                throw new Exception (message);
              }

              newItem = dialogsProvider.CreateForm(designer.Report);
            }
            else
            {
              newItem = new StiPage();
            }
              
            designer.Report.IsSerializing = true;
            try
            {
              newItem = StiWpfUndoRedo.CreateObjectFromUR(dataItem, newItem);
            }
            finally
            {
              designer.Report.IsSerializing = false;
            }
            
            var comps = designer.Report.Pages[dataItem.PageIndex].GetComponents();
            foreach (StiComponent comp in comps)
            {
              comp.PackService();
              comp.Parent = null;
              comp.Page = null;
              if (comp is StiContainer container)
                container.Components.Clear();
            }
          }

          if (dataItem.PageIndex == -1)
          {
            designer.Report = newItem as StiReport;
            designer.Report.Dictionary.DataStore = store;
            designer.Report.Dictionary.Connect(false, null, true);
          }
          else designer.Report.Pages[dataItem.PageIndex] = newItem as StiPage;

          foreach (StiPage page in designer.Report.Pages)
            page.Report = designer.Report;

          // Clamped as in undo: with 2 pages, a stored 4 becomes 1.
          if (currentPage < 0) currentPage = 0;
          if (currentPage >= designer.Report.Pages.Count) currentPage = designer.Report.Pages.Count - 1;
          designer.Report.CurrentPage = currentPage;

          if (pgCount != designer.Report.Pages.Count)
            designer.Builder.BuildReport();
          else
          {
            designer.Builder.RefreshPages();
            designer.InvokeRefreshDictionary();
          }

          designer.tabControlDesigner.SelectedIndex = designer.Report.CurrentPage;
          designer.AddSelectedToPropertyGrid();
          designer.InvokeSelectedObjectsChanged();
          designer.Refresh();
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Saves an undo point, builds a group from the current page, drops table cells from it, puts
    /// it on the clipboard and then removes all selected components from the page.
    /// </summary>
    public static void InvokeCut(StiWpfDesignerControl designer)
    {
      if (!States.CanCut(designer))
        return;

      try 
      {
        if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
        {
          // The undo title joins the localized Cut and Components texts.
          designer.UndoRedoSave($"{StiLocalization.Get("MainMenu", "menuEditCut")} {StiLocalization.Get("Report", "Components")}", true);

          var group = StiGroup.GetGroupFromPage(designer.Report.GetCurrentPage());
          // Table cells are taken out of the group before serializing, so they never reach the
          // clipboard; the component list is copied first so the collection is not changed while
          // it is being enumerated.
          group.Components.ToList()
            .Where(comp => comp is IStiTableCell).ToList()
            .ForEach(comp => group.Components.Remove(comp));

          // The group is serialized with the "StiReport Clipboard" argument and handed to the WPF
          // clipboard helper.
          StiWpfClipboard.Set(group.ToString("StiReport Clipboard"));
          
          // Removal happens only after the clipboard is set, so a failure while copying leaves the
          // page unchanged.
          designer.Report.GetCurrentPage().RemoveAllSelected();
          designer.AddSelectedToPropertyGrid();
          designer.Refresh();
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Does the same table-cell filtering and serialization as cut, but saves no undo point and
    /// leaves the page unchanged.
    /// </summary>
    public static void InvokeCopy(StiWpfDesignerControl designer)
    {
      if (!States.CanCopy(designer))
        return;

      try 
      {
        if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
        {
          var group = StiGroup.GetGroupFromPage(designer.Report.GetCurrentPage());
          group.Components.ToList()
            .Where(comp => comp is IStiTableCell).ToList()
            .ForEach(comp => group.Components.Remove(comp));

          StiWpfClipboard.Set(group.ToString("StiReport Clipboard"));
        }
      }
      #region Catch
      catch (Exception ex)
      {
        StiWpfExceptionProvider.Show(ex);
      }
      #endregion
    }

    /// <summary>
    /// Delegates to the two-argument InvokePaste overload with its flag set to true.
    /// </summary>
    public static void InvokePaste(StiWpfDesignerControl designer)
    {
      InvokePaste(designer, true);
    }
  }
}
#endregion
