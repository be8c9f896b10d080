/*
 * Executes the developer-file record commands: deleting a record, fetching a filtered list,
 * reading one record and saving one. Each executor casts the context's command to its own type and
 * runs a chain of validations, each of which ends the method early when it fires. It then works
 * against StiDeveloperFiles.Table or the admin file source and writes its results back onto the
 * same command object. Any exception is recorded on the command and ends the method, so MakeFine
 * is reached only when no check fired and nothing threw.
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static class StiDeveloperFileCommandExecutors
    {
        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileCommands.Delete);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    // The record must exist before it can be deleted; a missing key is reported as
                    // not found with the key given, and nothing is removed.
                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).WithSpecifiedKeyIsNotFound("File")) return;

                    // The fetched record object is passed to Delete, not the raw key.
                    StiDeveloperFiles.Table.Delete(file);
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileCommands.FetchAll);

                try
                {
                    // The list is created up front, so callers get an empty list rather than null
                    // when the admin fetch reports no success; in that case the command still
                    // completes as fine.
                    command.ResultFiles = new List<StiDeveloperFile>();
                    // A supervisor who also supplies both a non-empty user name and a non-empty
                    // password fetches by those credentials; every other caller, supervisor or
                    // not, fetches by the command's session key.
                    var fetchFilesResponse = SessionKey.Do(command).IsSupervisor && !string.IsNullOrEmpty(command.UserName) && !string.IsNullOrEmpty(command.Password) ?
                        StiDeveloperFileFromAdmin.GetFiles(command.UserName, command.Password, command.FilterByType) :
                        StiDeveloperFileFromAdmin.GetFiles(command.SessionKey, command.FilterByType);
                    if (fetchFilesResponse.ResultSuccess)
                    {
                        // Sorting newest first lets every later FirstOrDefault pick the most
                        // recently created match.
                        var resultFiles = fetchFilesResponse.ResultFiles.OrderByDescending(f => f.Created).ToList();
                        // These are the distinct specifications, kept in the order they first
                        // appear among the sorted files; the Ignored filter value keeps them all,
                        // and any other value keeps at most that one.
                        var specifications = resultFiles.GroupBy(f => f.Specification).Select(f => f.Key).ToList();
                        if (command.FilterBySpecification != StiDeveloperFileSpecification.Ignored)
                        {
                            specifications = specifications.Where(s => s == command.FilterBySpecification).ToList();
                        }
                        foreach (var spec in specifications)
                        {
                            var filesForSpecification = resultFiles.Where(f => f.Type == StiDeveloperFileType.Solution).Where(f => f.Specification == spec);
                            var filesPartsForSpecification = resultFiles.Where(f => f.Type == StiDeveloperFileType.SolutionPart).Where(f => f.Specification == spec);
                            // In latest-only mode each specification contributes at most one
                            // non-source DLL, one non-source ZIP whose name contains "pack" in any
                            // letter case, one source-code file, and one solution part; for
                            // example, with DLLs created on two different days, only the later one
                            // is returned.
                            if (command.FilterByLastVersion)
                            {
                                // FilterByType is tested as bit flags, so a value holding both the
                                // Solution and SolutionPart bits returns both kinds.
                                if ((command.FilterByType & StiDeveloperFileType.Solution) > 0)
                                {
                                    var file = filesForSpecification.FirstOrDefault(f => f.Extension == StiDeveloperFileExtension.Dll && !f.IsSourceCode);
                                    var files = filesForSpecification.FirstOrDefault(f => f.Extension == StiDeveloperFileExtension.Zip && !f.IsSourceCode && f.Name.ToLowerInvariant().Contains("pack"));
                                    var source = filesForSpecification.FirstOrDefault(f => f.IsSourceCode);
                                    
                                    if (file != null) command.ResultFiles.Add(file);
                                    if (files != null) command.ResultFiles.Add(files);
                                    if (source != null) command.ResultFiles.Add(source);
                                }
                                if ((command.FilterByType & StiDeveloperFileType.SolutionPart) > 0 && filesPartsForSpecification.Any())
                                    command.ResultFiles.Add(filesPartsForSpecification.FirstOrDefault());
                            }
                            else
                            {
                                // Without the latest-only filter, every matching file of the
                                // selected types is returned, newest first within each
                                // specification.
                                if ((command.FilterByType & StiDeveloperFileType.Solution) > 0)
                                    command.ResultFiles.AddRange(filesForSpecification);
                                if ((command.FilterByType & StiDeveloperFileType.SolutionPart) > 0)
                                    command.ResultFiles.AddRange(filesPartsForSpecification);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex, false);
                    return;
                }

                command.MakeFine(false);
            }
        }

        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileCommands.Get);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    // A key that passes validation but matches no record is reported as not found,
                    // and no URL or result is set.
                    if (command.MakeWrong().IsNull(file).IsNotFound("File")) return;
                    // The download URL is built from the file key and the caller's session key and
                    // is set on the record before access is checked.
                    file.Url = StiDeveloperFileUrl.Create(file.Key, command.SessionKey);

                    // Supervisors receive any existing file. Other callers get it only when its
                    // key appears in the list StiDeveloperFileHelper builds for their command;
                    // otherwise access is denied and ResultFile stays unset.
                    if (SessionKey.Do(command).IsSupervisor) command.ResultFile = file;
                    else
                    {
                        //Проверка доступа к файлу
                        var availableFiles = StiDeveloperFileHelper.GetFiles(command);
                        if (command.MakeWrong().IsTrue(availableFiles.All(f => f.Key != file.Key)).AccessDenied("You do not have rights to access this file.")) return;

                        command.ResultFile = file;
                    }
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileCommands.Save);

                try
                {
                    //Проверяем файл
                    if (command.MakeWrong().IsNull(command.File).IsNotSpecified("File")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.File.Key).IsNotCorrect("File.Key")) return;

                    // After storing, the submitted object itself is returned as ResultFile.
                    StiDeveloperFiles.Table.Save(command.File);

                    command.ResultFile = command.File;
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }
    }
}
