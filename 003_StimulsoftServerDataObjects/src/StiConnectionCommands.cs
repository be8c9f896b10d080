using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Data;
using Newtonsoft.Json;
using Stimulsoft.Base.IO;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Контейнер для команд для работы с соединениями.
    /// </summary>
    public static class StiConnectionCommands
    {
        /// <summary>
        /// Авторизация пользователя в провайдере данных.
        /// </summary>
        public class Authorize : StiDataCommand
        {
            /// <summary>
            /// Runs the provider's sign-in with the given connection and user input and returns the
            /// outcome in ResultInfo.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.Authorize;

            /// <summary>
            /// Needs edit rights on cloud storages.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions()
            {
                ItemCloudStorages = StiPermissions.Edit
            };

            /// <summary>
            /// Ид. соединения.
            /// </summary>
            public StiConnectionIdent? ConnectionIdent { get; set; }

            /// <summary>
            /// Строка соединения.
            /// </summary>
            public string ConnectionString { get; set; }

            /// <summary>
            /// Строка с данными от пользователя.
            /// </summary>
            public string InputInfo { get; set; }

            /// <summary>
            /// Строка с результат авторизации.
            /// </summary>
            public string ResultInfo { get; set; }
        }

        /// <summary>
        /// Загрузить файл из облачного хранилища.
        /// </summary>
        internal class Download : StiProcessorCommand
        {
            /// <summary>
            /// Fetches a file from the storage named by ItemKey at Path into the item named by
            /// StorageItemKey.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.Download;

            /// <summary>
            /// Handled as a processor command with only the command-processing permission.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Получает или задает признак, разрешающий показывать оповещения.
            /// </summary>
            public bool AllowNotifications { get; set; }

            /// <summary>
            /// Получает или задает признак, разрешающий присылать сигналы.
            /// </summary>
            public bool AllowSignals { get; set; }

            /// <summary>
            /// Получает или задает ключ оповещения, в котором будет сформирован результат.
            /// </summary>
            public string NotificationKey { get; set; }

            /// <summary>
            /// Получает или задает признак, разрешающий видимость оповещений.
            /// </summary>
            public bool NotificationVisibility { get; set; }

            /// <summary>
            /// Ключ хранилища.
            /// </summary>
            public string ItemKey { get; set; }

            /// <summary>
            /// Ключ элемента, в котором сохранена ссылка на файл хранилища.
            /// </summary>
            public string StorageItemKey { get; set; }

            /// <summary>
            /// Путь к файлу в хранилище.
            /// </summary>
            public string Path { get; set; }
        }

        /// <summary>
        /// Обновление файла облачного хранилища.
        /// </summary>
        internal class Refresh : StiProcessorCommand
        {
            /// <summary>
            /// Refreshes the stored file of the item named by ItemKey.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.Refresh;

            /// <summary>
            /// Handled as a processor command with only the command-processing permission.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Получает или задает признак, разрешающий показывать оповещения.
            /// </summary>
            public bool AllowNotifications { get; set; }

            /// <summary>
            /// Получает или задает признак, разрешающий присылать сигналы.
            /// </summary>
            public bool AllowSignals { get; set; }

            /// <summary>
            /// Gets or sets a key of item.
            /// </summary>
            public string ItemKey { get; set; }

            /// <summary>
            /// Получает или задает ключ оповещения, в котором будет сформирован результат.
            /// </summary>
            public string NotificationKey { get; set; }


            /// <summary>
            /// Получает или задает признак, разрешающий видимость оповещений.
            /// </summary>
            public bool NotificationVisibility { get; set; }
        }

        /// <summary>
        /// Запрос списка файлов из облачного хранилища.
        /// </summary>
        public class RetrieveFiles : StiDataCommand
        {
            /// <summary>
            /// Lists the files and folders under Folder into ResultFiles.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.RetrieveFiles;

            /// <summary>
            /// Needs edit rights on cloud storages, the same as Authorize.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions()
            {
                ItemCloudStorages = StiPermissions.Edit
            };

            /// <summary>
            /// Ид. соединения.
            /// </summary>
            public StiConnectionIdent? ConnectionIdent { get; set; }

            /// <summary>
            /// Строка соединения.
            /// </summary>
            public string ConnectionString { get; set; }

            /// <summary>
            /// Путь к папке, из которой надо получить список файлов и папок.
            /// </summary>
            public string Folder { get; set; }


            /// <summary>
            /// Результирующий список файлов и папок.
            /// </summary>
            public List<StiCloudStorageObject> ResultFiles { get; set; }
        }

        /// <summary>
        /// Запрос схемы данных источника данных.
        /// </summary>
        public class RetrieveSchema : StiDataCommand
        {
            /// <summary>
            /// Fills ResultSchema for the connection, limited to RootElement when one is given.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.RetrieveSchema;

            /// <summary>
            /// Needs edit rights on data sources.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions()
            {
                ItemDataSources = StiPermissions.Edit
            };

            /// <summary>
            /// Ид. соединения.
            /// </summary>
            public StiConnectionIdent? ConnectionIdent { get; set; }

            /// <summary>
            /// Строка соединения.
            /// </summary>
            public string ConnectionString { get; set; }

            /// <summary>
            /// Ключ таблицы, в рамках которой надо получить информацию о структуре данных.
            /// </summary>
            public string RootElement { get; set; }

            /// <summary>
            /// Результирующая инормация о структуре данных.
            /// </summary>
            public StiDataSchema ResultSchema { get; set; }
        }

        /// <summary>
        /// Запрос выполнения запроса к источнику данных.
        /// </summary>
        public class RunQuery : StiDataRequestCommand
        {
            /// <summary>
            /// Runs QueryText over a connection given directly rather than over a stored item; no
            /// permission set is declared here.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.RunQuery;

            /// <summary>
            /// Ид. соединения.
            /// </summary>
            public StiConnectionIdent? ConnectionIdent { get; set; }

            /// <summary>
            /// Строка соединения.
            /// </summary>
            public string ConnectionString { get; set; }

            /// <summary>
            /// Текст запроса.
            /// </summary>
            public string QueryText { get; set; }

            /// <summary>
            /// Параметры запроса.
            /// </summary>
            public List<StiDataParameter> Parameters { get; set; }

            /// <summary>
            /// Тип результата выполнения запроса.
            /// </summary>
            public StiQueryResultType Type { get; set; }

            /// <summary>
            /// Gets or sets a type a query action.
            /// </summary>
            public StiQueryType QueryActionType { get; set; }
        }

        /// <summary>
        /// Проверка соединения из контроля.
        /// </summary>
        public class Test : StiDataCommand
        {
            /// <summary>
            /// Only checks that the connection can be opened.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.Test;

            /// <summary>
            /// Only the command-processing permission is asked for, unlike schema and file
            /// requests.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Ид. соединения.
            /// </summary>
            public StiConnectionIdent? ConnectionIdent { get; set; }

            /// <summary>
            /// Строка соединения.
            /// </summary>
            public string ConnectionString { get; set; }
        }

        /// <summary>
        /// Загрузить файл в облачное хранилище.
        /// </summary>
        internal class Upload : StiProcessorCommand
        {
            /// <summary>
            /// Sends a file from the item named by StorageItemKey to Path in the storage named by
            /// ItemKey.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.Upload;

            /// <summary>
            /// Handled as a processor command with only the command-processing permission.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Получает или задает признак, разрешающий показывать оповещения.
            /// </summary>
            public bool AllowNotifications { get; set; }

            /// <summary>
            /// Получает или задает признак, разрешающий присылать сигналы.
            /// </summary>
            public bool AllowSignals { get; set; }

            /// <summary>
            /// Получает или задает ключ оповещения, в котором будет сформирован результат.
            /// </summary>
            public string NotificationKey { get; set; }

            /// <summary>
            /// Получает или задает признак, разрешающий видимость оповещений.
            /// </summary>
            public bool NotificationVisibility { get; set; }

            /// <summary>
            /// Ключ хранилища.
            /// </summary>
            public string ItemKey { get; set; }

            /// <summary>
            /// Ключ элемента, в котором сохранена ссылка на файл хранилища.
            /// </summary>
            public string StorageItemKey { get; set; }

            /// <summary>
            /// Путь к файлу в хранилище.
            /// </summary>
            public string Path { get; set; }
        }
    }
}
