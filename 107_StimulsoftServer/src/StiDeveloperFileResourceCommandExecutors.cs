/*
 * Executes the commands that manage the byte content attached to a developer file record, which is
 * kept apart from the record itself. Every key-based handler first checks the key's form and
 * presence, then requires the record to exist in StiDeveloperFiles.Table, reporting it as not
 * recognized otherwise, before touching StiDeveloperFiles.Resource. A resource is allocated with
 * Create at a fixed length and then filled piece by piece with Put, which refuses to run until a
 * size exists; Save writes or appends whole blocks instead.
 * StiServerConfig.System.MaxSolidFileSize caps any block read or saved in one call, so a larger
 * resource must be read in ranges.
 */
using Stimulsoft.Server.Objects;
using System.IO;

namespace Stimulsoft.Server
{
    internal static class StiDeveloperFileResourceCommandExecutors
    {
        internal class Create : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileResourceCommands.Create);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    //Проверяем размер ресурса
                    if (command.MakeWrong().IsTrue(command.Length <= 0).Get("Length <= 0")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).IsNotRecognized("File")) return;

                    // Allocates the resource at the requested length for the existing record; Put
                    // later writes into this space.
                    StiDeveloperFiles.Resource.Create(command.FileKey, command.Length);
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }        
        }

        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileResourceCommands.Get);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).IsNotRecognized("File")) return;

                    // A null size means no resource exists for the record; the command then ends
                    // fine with ResultResource left unset.
                    var size = StiDeveloperFiles.Resource.GetSize(command.FileKey);

                    if (size != null)
                    {
                        // With neither Offset nor Length given, the whole resource is returned,
                        // but only when it fits within MaxSolidFileSize; larger resources must be
                        // requested in ranges.
                        if (command.Offset == null && command.Length == null)
                        {
                            if (command.MakeWrong().IsTrue(size > StiServerConfig.System.MaxSolidFileSize).
                                Get($"You cannot get the file resource as a solid byte block with size more than {StiServerConfig.System.MaxSolidFileSize}!")) return;

                            command.ResultResource = StiDeveloperFiles.Resource.Get(command.FileKey);
                        }
                        else
                        {
                            // A missing Offset means the start and a missing Length means the full
                            // size; negative values are raised to zero, and the length is capped
                            // at the total size before the size limit is applied.
                            var offset = command.Offset ?? 0;
                            var length = command.Length ?? size.Value;

                            offset = System.Math.Max(0, offset);
                            length = System.Math.Max(0, length);
                            length = System.Math.Min(size.Value, length);

                            if (command.MakeWrong().IsTrue(length > StiServerConfig.System.MaxSolidFileSize).
                                Get($"You cannot get the file resource as a solid byte block with size more than {StiServerConfig.System.MaxSolidFileSize}!")) return;

                            // The length is then shortened so the range ends at the resource's
                            // end: with size 100, Offset 90 and no Length, length starts at 100,
                            // stays 100 after clamping, and becomes 10 here.
                            if (offset + length > size.Value) length = size.Value - offset;

                            command.ResultResource = StiDeveloperFiles.Resource.Get(command.FileKey, offset, length);
                        }                           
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

        internal class GetCheckSum : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileResourceCommands.GetCheckSum);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).IsNotRecognized("File")) return;

                    // The checksum is requested only after the record lookup succeeds, like every
                    // other key-based read here.
                    command.ResultCheckSum = StiDeveloperFiles.Resource.GetCheckSum(command.FileKey);
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        internal class GetPermissions : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileResourceCommands.GetPermissions);

                try
                {
                    // Reports the permissions of the current resource adapter; no file key is
                    // needed or checked.
                    command.ResultPermissions = StiResourceAdapter.GetAdapter().Permissions;
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        internal class GetSize : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileResourceCommands.GetSize);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).IsNotRecognized("File")) return;

                    // The size may be null when the record exists but no resource has been created
                    // for it, and that null is returned as the result.
                    command.ResultSize = StiDeveloperFiles.Resource.GetSize(command.FileKey);
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        internal class Put : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = (context.Command as StiDeveloperFileResourceCommands.Put);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    //Проверяем ресурс
                    if (command.MakeWrong().IsNull(command.Resource).IsNotSpecified("Resource")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).IsNotRecognized("File")) return;

                    // Put can only write inside a resource that Create has already allocated, so a
                    // null size stops it here.
                    var size = StiDeveloperFiles.Resource.GetSize(command.FileKey);

                    if (command.MakeWrong().IsNull(size).Get("You should create resource before using it.")) return;
                    // The whole written block must fit inside the allocated size: with size 100,
                    // Offset 95 and a 10-byte block, 95 + 10 = 105 exceeds 100 and the write is
                    // refused.
                    if (command.MakeWrong().IsTrue(command.Offset + command.Resource.Length > size).Get("Out of range!")) return;
                    
                    if (command.MakeWrong().IsNull(command.Resource).IsNotSpecified("Resource")) return;
                    StiDeveloperFiles.Resource.Put(command.FileKey, command.Offset, command.Resource);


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
                var command = (context.Command as StiDeveloperFileResourceCommands.Save);

                try
                {
                    //Проверяем ключ файла
                    if (command.MakeWrong().IsNotCorrectKey(command.FileKey).IsNotCorrect("FileKey")) return;

                    //Проверяем ключ файла
                    if (command.MakeWrong().IsEmptyKey(command.FileKey).IsNotSpecified("FileKey")) return;

                    var file = StiDeveloperFiles.Table.Get(command.FileKey);
                    if (command.MakeWrong().IsNull(file).IsNotRecognized("File")) return;

                    // Only a non-null block is measured against MaxSolidFileSize; a null Resource
                    // passes this check and is handed to the storage call.
                    if (command.MakeWrong().IsTrue(command.Resource != null && command.Resource.Length > StiServerConfig.System.MaxSolidFileSize).
                        Get($"You cannot save the file resource as a solid byte block with size more than {StiServerConfig.System.MaxSolidFileSize}!")) return;

                    // StiResourceSaveType.Save routes the block to Resource.Save; every other
                    // value sends it to Resource.Append, so any type other than Save behaves as an
                    // append.
                    if (command.Type == StiResourceSaveType.Save)
                        StiDeveloperFiles.Resource.Save(command.FileKey, command.Resource);
                    else
                        StiDeveloperFiles.Resource.Append(command.FileKey, command.Resource);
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
