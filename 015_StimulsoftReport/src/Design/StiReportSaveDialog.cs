/*
 * Shows a save-file dialog for a report, with or without a designer, and writes the report in the
 * format implied by the chosen file extension. Both public overloads call one private method. It
 * refreshes the designer, lets the saving event cancel, and builds the dialog's initial folder,
 * filter list and file name. It then dispatches on the extension: ".dll" compiles a class library,
 * ".cs"/".vb" write source code, and ".mrt" and ".mrz" save through matching save services.
 * Exceptions are logged and shown, the designer's report is rebuilt in the finally block, and the
 * saved event fires only when the result is true.
 */
#region Using directives

using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SaveLoad;

#endregion

namespace Stimulsoft.Report.Design
{
	public sealed class StiReportSaveDialog
	{
		#region Common
		/// <summary>
		/// Saves without a designer, so no saving event is raised, no designer is refreshed and no
		/// recent-file entry is added.
		/// </summary>
		public static bool SaveReport(StiReport report)
		{
			return SaveReport(null, report);
		}

		/// <summary>
		/// The designer must not be null, because its Report is read before the shared method runs.
		/// </summary>
		public static bool SaveReport(StiDesigner designer)
		{
			return SaveReport(designer, designer.Report);
		}

		/// <summary>
		/// Returns false when the saving event cancels, the dialog is dismissed, the extension
		/// matches no branch, or any exception is thrown.
		/// </summary>
		private static bool SaveReport(StiDesigner designer, StiReport report)
		{
			bool result = false;
			try
			{
				if (designer != null)designer.Refresh();
				
				bool cancel = false;
				// A true return from the saving event cancels the whole save; without a designer
				// the event is never raised.
				if (designer != null)cancel = StiDesigner.InvokeSavingReport(designer, true);				
				if (!cancel)
				{
					using (SaveFileDialog openFile = new SaveFileDialog())
					{					
						// The folder of the report's current file becomes the initial directory,
						// e.g. "C:\Reports\a.mrt" gives "C:\Reports\". A path that
						// Path.GetDirectoryName rejects resets it to null, which selects the
						// configured fallback below.
						string directory = report.ReportFile;
						if (directory != null && directory.Length > 0)
						{
							try
							{
								directory = directory.Trim();
								directory = Path.GetDirectoryName(directory) + @"\";
							}
							catch
							{
								directory = null;
							}
						}

						string	InitialDirectory = string.Empty;
					
						// Fallback order is the designer option first, then the stored setting;
						// the folder is used only if it exists.
						if (directory == null)
						{
							StiSettings.Load();

							InitialDirectory = StiOptions.Designer.ReportSaveLoadPath;
							if (InitialDirectory == null || InitialDirectory.Length == 0)InitialDirectory = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);
							if (InitialDirectory != null && InitialDirectory.Length > 0 && System.IO.Directory.Exists(InitialDirectory))
							{
								openFile.InitialDirectory = InitialDirectory;
							}
						}
						else openFile.InitialDirectory = directory;						

						// The language's file extension fills both localized source-code filter
						// formats below.
						string sourceCodeExtension = report.Language.GetProvider().FileExtension;
						
						openFile.Filter = StiSLService.GetReportFilters(StiSLActions.Save);
						if (StiOptions.Designer.AllowSaveToAssembly)
						{
							// Optional filters are appended in this order, so the position of each
							// extra entry depends on which options are enabled.
							openFile.Filter += "|" + StiLocalization.Get("FileFilters", "DllFiles");
						}
						if (StiOptions.Designer.AllowSaveToSourceCode)
						{
							openFile.Filter += "|" + 
								string.Format(
								StiLocalization.Get("FileFilters", "LanguageFiles"),
								report.Language,
								sourceCodeExtension,
								sourceCodeExtension);
						}
						if (StiOptions.Designer.AllowSaveSourceCodeForInheritedReports)
						{
							openFile.Filter += "|" + 
								string.Format(
								StiLocalization.Get("FileFilters", "InheritedLanguageFiles"),
								report.Language,
								sourceCodeExtension,
								sourceCodeExtension);
						}
						
						// RestoreDirectory makes the dialog put the process current directory back
						// after it closes.
						openFile.RestoreDirectory = true;
						openFile.DefaultExt = "mrt";
						openFile.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs"));

                        string FileName = report.ReportFile;
						// With a designer, the proposed name is the designer's file name without
						// its extension; otherwise it is the report's full ReportFile.
						if (designer != null)FileName = Path.GetFileNameWithoutExtension(designer.ReportFileName);
						openFile.FileName = FileName;

						if (openFile.ShowDialog() == DialogResult.OK && openFile.FileName != "")
						{
							result = true;
							
							// The chosen folder is stored only when the report had no file and no
							// designer path option is set, so the next dialog opens there.
							if (directory == null)
							{
								InitialDirectory = StiOptions.Designer.ReportSaveLoadPath;
								if (InitialDirectory == null || InitialDirectory.Length == 0)
								{
									StiSettings.Load();
									StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(openFile.FileName));
									StiSettings.Save();
								}
							}							
							
							int countServices = StiSLService.GetReportSLServices(StiSLActions.Save).Count;
							
							string reportExtension = Path.GetExtension(openFile.FileName).ToLower(CultureInfo.InvariantCulture);
							
							// The script is refreshed before any branch compiles or writes code.
							if (designer != null)designer.Builder.RefreshScript();

							if (reportExtension == ".dll")
							{
								// The current directory is switched to the application folder and
								// CompiledReport cleared before compiling to the chosen file.
								// Compiler errors are shown only with a designer, and result stays
								// true even when errors exist.
								System.Environment.CurrentDirectory = StiConfig.ApplicationDirectory;
                                
								report.CompiledReport = null;
                                report.Compile(openFile.FileName, StiOutputType.ClassLibrary);
								
								if (designer != null && 
									report.CompilerResults.Errors.Count > 0)designer.InvokeShowingCompilerResults(report.CompilerResults);
							}

							else if (reportExtension == ".cs" || reportExtension == ".vb")
							{
								if (designer != null)designer.Refresh();
								// A filter "A|*.a|B|*.b" splits into 4 parts, and FilterIndex is
								// 1-based, so FilterIndex*2 equals the part count only for the
								// last entry. Choosing the last entry selects the overload with
								// true; that entry is the inherited-source filter only when its
								// option is on.
								if (openFile.Filter.Split('|').Length == openFile.FilterIndex * 2)
								{
									report.SaveReportSourceCode(openFile.FileName, true);
									report.ScriptUnpack();
								}
								else
								{
									report.SaveReportSourceCode(openFile.FileName);
									report.ScriptUnpack();
								}
							}

							else
							{
								// The designer is marked as saved and renamed before the switch,
								// so this also happens for an unrecognised extension.
								StiReportSLService[] services = StiSLService.GetReportSLServices(StiSLActions.Save);

								if (designer != null)
								{
									designer.ReportNeverSaved = false;
									if (StiDesigner.CanDesignerChangeReportFileName)designer.ReportFileName = openFile.FileName;
									designer.Refresh();
								}
								
								// For ".mrt" the XML save service writes the file, and for ".mrz"
								// the CydeRoedReportSLService does. When
								// AutoSaveReportToReportClass is set, source code is also written
								// beside it with the language's extension.
								switch(reportExtension.ToLower(CultureInfo.InvariantCulture))
								{
									case ".mrt":
										foreach (StiReportSLService service in services)
										{
											if (service is StiXmlReportSLService)
											{
												report.Save(service, openFile.FileName);
												if (report.Info.AutoSaveReportToReportClass)
												{
													report.SaveReportSourceCode(Path.ChangeExtension(openFile.FileName, report.Language.GetProvider().FileExtension));
													report.ScriptUnpack();
												}
											}
										}
										break;

									case ".mrz":
										foreach (StiReportSLService service in services)
										{
											if (service is CydeRoedReportSLService)
											{
												report.Save(service, openFile.FileName);
												if (report.Info.AutoSaveReportToReportClass)
												{
													report.SaveReportSourceCode(Path.ChangeExtension(openFile.FileName, report.Language.GetProvider().FileExtension));
													report.ScriptUnpack();
												}
											}
										}
										break;

									default:
										// Any other extension writes nothing and reports failure.
										result = false;
										break;
								}
								// The recent-file entry uses the designer's file name, which was
								// just set to the chosen path when renaming is allowed.
								if (result && designer != null && StiDesigner.CanDesignerChangeReportFileName)designer.AddRecentFile(designer.ReportFileName);
								if (result)report.IsModified = false;
							}
						}				
					}
				}
			}
			catch (System.Exception ex) 
			{
				result = false;
				StiLogService.Write(typeof(StiReportSaveDialog), "Saving report...ERROR");
				StiLogService.Write(typeof(StiReportSaveDialog), ex);
				// The message shows the name of the throwing method followed by the exception
				// text.
				MessageBox.Show("Method : [" + ex.TargetSite.Name + "]\n" + ex.Message);
			}

			finally
			{
				// Runs after success, failure or cancel, so the designer is rebuilt from its
				// report each time.
				if (designer != null && designer.Report != null)
				{
					designer.Builder.BuildReport();
				}
			}

			if (result)StiDesigner.InvokeSavedReport(designer);
			return result;
		}
		#endregion

		/// <summary>
		/// A private constructor means the class is used only through its static methods.
		/// </summary>
		private StiReportSaveDialog()
		{
		}
	}
}
