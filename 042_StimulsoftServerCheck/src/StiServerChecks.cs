/*
 * Runs server health checks. Each class examines one part of the setup: whether a connection
 * string is set for the selected Redis, Service Bus or binary storage type, whether that string
 * connects or parses, what errors and exceptions the server has recorded, and what the server
 * worker reports for each storage part. ProcessCheck stores its argument in Element and returns
 * null when there is nothing to report. Otherwise it returns a new instance of the same class that
 * carries an optional detail message and the fitting actions. The two error-list checks instead
 * return a failure result when reading their tables throws. Settings are read from
 * StiServerConfig.Storage, and the exception check keeps a last-viewed time in StiSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Connect;
using Stimulsoft.Report;
using System.IO;

namespace Stimulsoft.Server.Check
{
    #region Azure Redis

    /// <summary>
    /// Tries a real Redis connection when signals are configured to use Redis, and reports an Error
    /// when that attempt throws.
    /// </summary>
    public class StiTestConnectionToAzureRedisFailCheck : StiServerCheck
    {
        /// <summary>
        /// Detail text from a failed attempt. It is null when the parameterless constructor is
        /// used, and then LongMessage adds nothing.
        /// </summary>
        private string customMessage;
        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Test connection to the Azure Redis is failed";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "Test connection to the Azure Redis is failed! Please check Azure Redis connection string!";
                // The detail is appended in quotes. For example, a customMessage of timeout gives
                // the base text followed by a space and "timeout".
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns success when Redis is not the signals type or the string is null or whitespace.
        /// A null or empty string is reported by StiInvalidAzureRedisConnectionStringCheck instead,
        /// so the same empty value is not reported as a failed connection too.
        /// </summary>
        private StiResult TestConnectionString()
        {
            if (StiServerConfig.Storage.SignalsType != StiSignalsType.Redis) return StiTaskResult.MakeFine();
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureRedisConnectionString)) return StiTaskResult.MakeFine();

            try
            {
                // The null argument means no log writer is passed to Connect. Any exception
                // Connect throws becomes a failure result that carries the exception.
                var connection = StackExchange.Redis.ConnectionMultiplexer.Connect(StiServerConfig.Storage.AzureRedisConnectionString, null);
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex);
            }

            return StiTaskResult.MakeFine();
        }
        /// <summary>
        /// Tests first and creates a report only on failure. The returned instance gets the
        /// converted notice as its detail, the same element, and the Redis edit action. A null
        /// return means the test passed or did not apply.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = TestConnectionString();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiTestConnectionToAzureRedisFailCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureRedisConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods

        public StiTestConnectionToAzureRedisFailCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiTestConnectionToAzureRedisFailCheck()
        { }
    }

    /// <summary>
    /// Reports an Error when signals use Redis but no Redis connection string is set, or when the
    /// signals type has no handled case.
    /// </summary>
    public class StiInvalidAzureRedisConnectionStringCheck : StiServerCheck
    {
        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Invalid Azure Redis connection string";
            }
        }
        public override string LongMessage
        {
            get
            {
                return "The connection string to the Azure Redis is wrong or empty!";
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Redis requires a non-empty string, and Service Bus needs no Redis string. Any other
        /// signals value falls through to true, so it is reported as invalid.
        /// </summary>
        private bool IsEmptyConnectionString()
        {
            try
            {
                switch (StiServerConfig.Storage.SignalsType)
                {
                    case StiSignalsType.Redis:
                        return string.IsNullOrEmpty(StiServerConfig.Storage.AzureRedisConnectionString);

                    case StiSignalsType.ServiceBus:
                        return false;
                }

                return true;
            }
            catch
            {
                // A failure while reading the configuration counts as an invalid string, so the
                // check is still raised rather than lost.
                return true;
            }
        }

        /// <summary>
        /// Returns a new report with the Redis edit action when the string is missing, and null
        /// otherwise.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            if (IsEmptyConnectionString())
            {
                return new StiInvalidAzureRedisConnectionStringCheck
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureRedisConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods
    }
    #endregion Azure Redis

    #region Azure Service Bus

    /// <summary>
    /// Reports an Error when the service bus type is ServiceBus and its connection string is empty,
    /// or when the type has no handled case.
    /// </summary>
    public class StiInvalidAzureServiceBusConnectionStringCheck : StiServerCheck
    {
        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Invalid Azure Service Bus connection string";
            }
        }
        public override string LongMessage
        {
            get
            {
                return "The connection string to the Azure Service Bus is wrong or empty!";
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// ServiceBus requires its own non-empty string, and the Redis service bus type needs none.
        /// Any other type, or an exception while reading the configuration, yields true.
        /// </summary>
        private bool IsEmptyConnectionString()
        {
            try
            {
                switch (StiServerConfig.Storage.ServiceBusType)
                {
                    case StiServiceBusType.ServiceBus:
                        return string.IsNullOrEmpty(StiServerConfig.Storage.AzureServiceBusConnectionString);

                    case StiServiceBusType.Redis:
                        return false;
                }

                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Returns a new report with the Service Bus edit action when the string is missing, and
        /// null otherwise.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            if (IsEmptyConnectionString())
            {
                return new StiInvalidAzureServiceBusConnectionStringCheck
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureServiceBusConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods
    }


    /// <summary>
    /// Builds a Service Bus namespace manager from the configured string and reports an Error when
    /// this throws.
    /// </summary>
    public class StiTestConnectionToAzureServiceBusFailCheck : StiServerCheck
    {
        private string customMessage;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Test connection to the Azure Service Bus is failed";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "Test connection to the Azure Service Bus is failed! Please check Azure Service Bus connection string!";
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Skipped, with a success result, unless the service bus type is ServiceBus and the string
        /// is not blank. Blank strings are left to StiInvalidAzureServiceBusConnectionStringCheck.
        /// </summary>
        private StiResult TestConnectionString()
        {
            if (StiServerConfig.Storage.ServiceBusType != StiServiceBusType.ServiceBus) return StiTaskResult.MakeFine();
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureServiceBusConnectionString)) return StiTaskResult.MakeFine();

            try
            {
                // Only an exception from CreateFromConnectionString marks failure. The resulting
                // manager is not called further here.
                var serviceBus = Microsoft.ServiceBus.NamespaceManager.CreateFromConnectionString(StiServerConfig.Storage.AzureServiceBusConnectionString);
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex);
            }

            return StiTaskResult.MakeFine();
        }

        /// <summary>
        /// On failure, the converted notice becomes the quoted detail of a new report that carries
        /// the Service Bus edit action.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = TestConnectionString();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiTestConnectionToAzureServiceBusFailCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureServiceBusConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods

        public StiTestConnectionToAzureServiceBusFailCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiTestConnectionToAzureServiceBusFailCheck()
        { }
    }

    #endregion Azure Service Bus

    #region Binary Storages

    /// <summary>
    /// Reports an Error when the selected Azure binary storage type has no connection string, or
    /// when the storage type has no handled case.
    /// </summary>
    public class StiInvalidBinaryStorageConnectionStringCheck : StiServerCheck
    {
        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Invalid binary storage connection string";
            }
        }
        public override string LongMessage
        {
            get
            {
                return "The connection string to the binary storage is wrong or empty!";
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Each Azure type checks only its own string. For example, with AzureBlobStorage selected,
        /// an empty file storage string does not matter.
        /// </summary>
        private bool IsEmptyConnectionString()
        {
            try
            {
                switch (StiServerConfig.Storage.BinaryStorageType)
                {
                    case StiBinaryStorageType.AzureBlobStorage:
                        return string.IsNullOrEmpty(StiServerConfig.Storage.AzureBlobStorageConnectionString);

                    case StiBinaryStorageType.AzureFileStorage:
                        return string.IsNullOrEmpty(StiServerConfig.Storage.AzureFileStorageConnectionString);

                    case StiBinaryStorageType.FileSystem:
                    // The file system and memory storage types need no connection string, so they
                    // never trigger this check.
                    case StiBinaryStorageType.Memory:
                        return false;
                }

                // An unhandled storage type, or an exception while reading the configuration, is
                // reported as an invalid string.
                return true;
            }
            catch
            {
                return true;
            }
        }

        public override object ProcessCheck(object obj)
        {
            Element = obj;

            if (IsEmptyConnectionString())
            {
                return new StiInvalidBinaryStorageConnectionStringCheck
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditBinaryStorageConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods
    }


    /// <summary>
    /// Validates the Azure File Storage connection string when file storage is the selected binary
    /// storage type.
    /// </summary>
    public class StiTestConnectionToAzureFileStorageFailCheck : StiServerCheck
    {
        private string customMessage;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Test connection to the Azure File Storage is failed";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "Test connection to the Azure File Storage is failed! Please check Azure File Storage connection string!";
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        private StiResult TestConnectionString()
        {
            // Other storage types and blank strings return success, so this test adds nothing to
            // the empty-string check.
            if (StiServerConfig.Storage.BinaryStorageType != StiBinaryStorageType.AzureFileStorage) return StiTaskResult.MakeFine();
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureFileStorageConnectionString)) return StiTaskResult.MakeFine();

            try
            {
                // CloudStorageAccount.Parse checks only the format of the string and throws on a
                // malformed one. A well-formed string with wrong credentials still passes this
                // test.
                var storage = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(StiServerConfig.Storage.AzureFileStorageConnectionString);
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex);
            }

            return StiTaskResult.MakeFine();
        }

        /// <summary>
        /// On failure, it returns a new report whose detail is the parse error, together with the
        /// binary storage edit action.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = TestConnectionString();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiTestConnectionToAzureFileStorageFailCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditBinaryStorageConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods

        public StiTestConnectionToAzureFileStorageFailCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiTestConnectionToAzureFileStorageFailCheck()
        { }
    }

    /// <summary>
    /// Same parse-only test as the file storage check, but for the Blob Storage string when blob
    /// storage is selected.
    /// </summary>
    public class StiTestConnectionToAzureBlobStorageFailCheck : StiServerCheck
    {
        private string customMessage;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "Test connection to the Azure Blob Storage is failed";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "Test connection to the Azure Blob Storage is failed! Please check Azure Blob Storage connection string!";
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        #region Methods
        private StiResult TestConnectionString()
        {
            // The string is parsed only when AzureBlobStorage is selected and the string is not
            // blank. Otherwise the result is success.
            if (StiServerConfig.Storage.BinaryStorageType != StiBinaryStorageType.AzureBlobStorage) return StiTaskResult.MakeFine();
            if (string.IsNullOrWhiteSpace(StiServerConfig.Storage.AzureBlobStorageConnectionString)) return StiTaskResult.MakeFine();

            try
            {
                var storage = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(StiServerConfig.Storage.AzureBlobStorageConnectionString);
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex);
            }

            return StiTaskResult.MakeFine();
        }

        /// <summary>
        /// A parse failure yields a report with the binary storage edit action. Success yields
        /// null.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = TestConnectionString();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiTestConnectionToAzureBlobStorageFailCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditBinaryStorageConnectionStringAction(),
                    }
                };
            }

            return null;
        }
        #endregion Methods

        public StiTestConnectionToAzureBlobStorageFailCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiTestConnectionToAzureBlobStorageFailCheck()
        { }
    }
    #endregion Binary Storages

    #region SETTINGS

    /// <summary>
    /// Reports, as a Warning, any command errors recorded by the server. It offers to show, clean
    /// or email them.
    /// </summary>
    public class StiCommandsErrorCheck : StiServerCheck
    {
        /// <summary>
        /// Filled in only on the returned report. The instance that runs ProcessCheck keeps 0, so
        /// its LongMessage reads a count of 0.
        /// </summary>
        private int errorCount = 0;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "There were errors on the server.";
            }
        }
        public override string LongMessage
        {
            get
            {
                return string.Format("While the Server is running the following count of errors occurred: {0}.", errorCount);
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Warning;
            }
        }
        #endregion Properties
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            try
            {
                // The count only decides whether to fetch and how many pages to request.
                int count = StiCommandErrors.Table.Count();
                if (count > 0)
                {
                    List<StiCommandError> exceptions = new List<StiCommandError>();
                    // Fetches in pages of 100 starting at each multiple of 100 below count. For
                    // example, a count of 250 fetches at 0, 100 and 200, which is three calls.
                    for (int index = 0; index < count; index += 100)
                    {
                        List<StiCommandError> exceptionsCurrent = StiCommandErrors.Table.FetchAll(index, 100, null);
                        exceptions.AddRange(exceptionsCurrent);
                    }
                    // errorCount is taken from the rows actually fetched, not from count. The show
                    // and email actions share the same list, and Clean needs no list.
                    return new StiCommandsErrorCheck
                               {
                                   errorCount = exceptions.Count,
                                   Actions =
                                       {
                                           new StiShowAllCommandsErrorAction(exceptions),
                                           new StiCleanCommandsErrorAction(),
                                           new StiSendEmailCommandsErrorAction(exceptions),
                                       }

                               };
                }
            }
            catch (Exception ex)
            {
                // Here ProcessCheck returns a failure result carrying the message, rather than a
                // check or null, so callers must handle that type too.
                return StiTaskResult.MakeWrong(ex.Message);
            }

            return null;
        }
    }

    /// <summary>
    /// Reports, as an Error, the system exceptions stored by the server. It offers show, PDF,
    /// clean, show-new and email actions.
    /// </summary>
    public class StiSystemExceptionsCheck : StiServerCheck
    {
        /// <summary>
        /// As in the command errors check, only the returned report gets a real count.
        /// </summary>
        private int errorCount = 0;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "There were errors on the server.";
            }
        }
        public override string LongMessage
        {
            get
            {
                return string.Format("While the Server is running the following count of errors occurred: {0}.", errorCount);
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }

        /// <summary>
        /// Settings group and key under which the last-viewed time is kept.
        /// </summary>
        private const string GROUP = "Server-SystemExceptions";
        private const string KEY = "LastViewCreated";

        /// <summary>
        /// Stored as DateTime ticks in a decimal setting, where 0 means unset. For example, setting
        /// a time with Ticks 5 stores 5 and reads back new DateTime(5), and setting null stores 0
        /// and reads back null. A time whose Ticks is 0 also reads back as null.
        /// </summary>
        public static DateTime? LastViewCreated
        {
            get
            {
                // The default of 0 makes a missing setting read as null.
                decimal value = StiSettings.GetDecimal(GROUP, KEY, 0);
                if (value != 0) return new DateTime((long)value);
                return null;
            }
            set
            {
                if (value == null)
                {
                    StiSettings.Set(GROUP, KEY, 0, false);
                    return;
                }

                StiSettings.Set(GROUP, KEY, value.Value.Ticks);
            }
        }
        #endregion Properties

        public override object ProcessCheck(object obj)
        {
            Element = obj;

            try
            {
                int count = StiExceptions.Table.Count();
                if (count > 0)
                {
                    // All exceptions are fetched in one call, unlike the paged fetch of command
                    // errors.
                    var exceptions = StiExceptions.Table.FetchAll(0, 100000000, (string)null);
                    // The actions are added in display order: Show All, Get PDF and Clean first,
                    // then Show New when it applies, and Send Email last.
                    var check = new StiSystemExceptionsCheck();
                    check.errorCount = exceptions.Count;
                    check.Actions.Add(new StiShowAllSystemExceptionsAction(exceptions));
                    check.Actions.Add(new StiGetAllPDFSystemExceptionsAction(exceptions));
                    check.Actions.Add(new StiCleanSystemExceptionsAction());

                    // Without a stored last-viewed time, there is no Show New action.
                    DateTime? lastDateTime = LastViewCreated;
                    if (lastDateTime != null)
                    {
                        // Only exceptions created strictly after the stored time count as new. One
                        // created exactly at that time is excluded.
                        var newExceptions = exceptions.Where(x => x.Created > lastDateTime).ToList();
                        if (newExceptions != null && newExceptions.Count > 0) check.Actions.Add(new StiShowNewSystemExceptionsAction(newExceptions));
                    }

                    check.Actions.Add(new StiSendEmailSystemExceptionsAction(exceptions));

                    return check;
                }
            }
            catch (Exception ex)
            {
                // Read failures return a failure result with the message instead of a check.
                return StiTaskResult.MakeWrong(ex.Message);
            }

            return null;
        }
    }

    #endregion SETTINGS

    #region Worker

    /// <summary>
    /// Asks the server to run its monitor check for the worker's Redis part, and reports an Error
    /// with the returned notice when that check fails.
    /// </summary>
    public class StiSystemWorkerCannotAccessAzureRedisCheck : StiServerCheck
    {
        /// <summary>
        /// Holds the notice from a failed worker check. It is shown quoted after the base
        /// LongMessage text.
        /// </summary>
        private string customMessage;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "The Server Worker cannot access Azure Redis!";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "The Server Worker cannot access Azure Redis! Please check Azure Redis connection string.";
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        private StiResult Check()
        {
            // The check applies only when signals use Redis. Otherwise it succeeds without sending
            // a command.
            if (StiServerConfig.Storage.SignalsType != StiSignalsType.Redis) return StiTaskResult.MakeFine();

            try
            {
                var command = new StiMonitorCommands.Check
                {
                    Part = StiServerPart.SystemWorkerAzureRedis,
                };
                // The as cast yields null for a reply of another type. The following property
                // reads then throw, and the catch turns that into a failure result.
                command = StiServer.RunCommand(command) as StiMonitorCommands.Check;
                // Copies the success flag and the notice from the reply into a task result, so
                // ProcessCheck can treat it like a local test.
                return new StiTaskResult
                           {
                               ResultSuccess = command.ResultSuccess,
                               ResultNotice = command.ResultNotice,
                           };
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex.Message);
            }
        }

        /// <summary>
        /// A failed worker check gives a new report with the Redis edit action. A passed or skipped
        /// check gives null.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = this.Check();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiSystemWorkerCannotAccessAzureRedisCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureRedisConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public StiSystemWorkerCannotAccessAzureRedisCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiSystemWorkerCannotAccessAzureRedisCheck()
        { }
    }


    /// <summary>
    /// Same worker round trip as the Redis worker check, but for the Service Bus part.
    /// </summary>
    public class StiSystemWorkerCannotAccessAzureServiceBusCheck : StiServerCheck
    {
        private string customMessage;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "The Server Worker cannot access Azure Service Bus!";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "The Server Worker cannot Azure Service Bus! Please check Azure Service Bus connection string.";
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        private StiResult Check()
        {
            // Sends the command only when the service bus type is ServiceBus.
            if (StiServerConfig.Storage.ServiceBusType != StiServiceBusType.ServiceBus) return StiTaskResult.MakeFine();

            try
            {
                var command = new StiMonitorCommands.Check
                {
                    Part = StiServerPart.SystemWorkerAzureServiceBus,
                };
                // A reply that is null or of another type throws on the next property read, and
                // the catch reports that as a failure.
                command = StiServer.RunCommand(command) as StiMonitorCommands.Check;
                return new StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex.Message);
            }
        }

        /// <summary>
        /// Failure yields a report with the Service Bus edit action, and success yields null.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = this.Check();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiSystemWorkerCannotAccessAzureServiceBusCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureServiceBusConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public StiSystemWorkerCannotAccessAzureServiceBusCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiSystemWorkerCannotAccessAzureServiceBusCheck()
        { }
    }


    /// <summary>
    /// Asks the worker to check binary storage, and reports an Error with the worker's notice when
    /// the check fails.
    /// </summary>
    public class StiSystemWorkerCannotAccessBinaryStorageCheck : StiServerCheck
    {
        private string customMessage;

        #region Properties
        public override string ShortMessage
        {
            get
            {
                return "The Server Worker cannot access Binary Storage!";
            }
        }
        public override string LongMessage
        {
            get
            {
                string result = "The Server Worker cannot access Binary Storage! Please check selected type of the Binary Storage and Binary Storage connection string.";
                if (customMessage != null) result += string.Format(" \"{0}\"", customMessage);
                return result;
            }
        }
        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }
        #endregion Properties

        /// <summary>
        /// Has no storage-type guard, so the worker is asked for every binary storage type,
        /// including file system and memory.
        /// </summary>
        private StiResult Check()
        {
            try
            {
                var command = new StiMonitorCommands.Check
                {
                    Part = StiServerPart.SystemWorkerBinaryStorage,
                };
                // A reply that is not a monitor check causes a null access that the catch converts
                // into a failure result.
                command = StiServer.RunCommand(command) as StiMonitorCommands.Check;
                return new StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (Exception ex)
            {
                return StiTaskResult.MakeWrong(ex.Message);
            }
        }

        /// <summary>
        /// On failure, it returns a report with the binary storage edit action, so the user can
        /// change the storage type or its string.
        /// </summary>
        public override object ProcessCheck(object obj)
        {
            Element = obj;

            StiResult testConnectionResult = this.Check();
            if (!testConnectionResult.ResultSuccess)
            {
                return new StiSystemWorkerCannotAccessBinaryStorageCheck(StiNoticeConverter.Convert(testConnectionResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditBinaryStorageConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public StiSystemWorkerCannotAccessBinaryStorageCheck(string customMessage)
            : this()
        {
            this.customMessage = customMessage;
        }

        public StiSystemWorkerCannotAccessBinaryStorageCheck()
        { }
    }

    #endregion Worker
}
