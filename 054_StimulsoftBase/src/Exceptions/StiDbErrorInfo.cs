/*
 * Pairs an error category with the exception that produced it and turns the category into a
 * user-facing message. GetMessage sends the DriverNotFound category to GetDriverNotFoundMessage,
 * which builds English text from the fields of a StiDataAdapterNotFoundException held in Raw.
 * Every other category maps to a fixed paragraph, in Russian when StiLocalization.IsBeRu is true
 * and in English otherwise. Both properties are set once in the constructor and never change, so
 * the text depends only on the category, the exception's fields and the localization flag at the
 * time of the call.
 */
using System;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Exceptions;

/// <summary>
/// Read-only result holder produced by the error classifier and consumed wherever a database
/// failure is shown to the user.
/// </summary>
public class StiDbErrorInfo
{
    /// <summary>
    /// Selects both the branch in GetMessage and the paragraph it returns.
    /// </summary>
    public StiDbErrorCategory Category { get; }

    /// <summary>
    /// The analyzed exception, stored as given; GetMessage reads it only in the DriverNotFound
    /// case, and only when it is a StiDataAdapterNotFoundException.
    /// </summary>
    public Exception Raw { get; }

    /// <summary>
    /// The returned text comes from the category, not from Raw's own message, so the exception's
    /// wording never reaches the user here, apart from the assembly, connector, package and driver
    /// names used for DriverNotFound.
    /// </summary>
    public string GetMessage()
    {
        // This check runs before the language check, so the DriverNotFound message is English even
        // when IsBeRu is true.
        if (Category == StiDbErrorCategory.DriverNotFound)
            return GetDriverNotFoundMessage();

        // Two parallel switch expressions list the same categories, one in Russian and one in
        // English. DriverNotFound has no arm because it was handled above. The discard arm repeats
        // the Unknown text, so a category value without an arm of its own, such as an integer cast
        // to the enum, still gets a message. Example: Category Deadlock with IsBeRu false returns
        // the English deadlock paragraph.
        return StiLocalization.IsBeRu
            ? Category switch
            {
                StiDbErrorCategory.Authorization => "Не удалось подключиться к базе данных из-за ошибки авторизации. Проверьте правильность логина и пароля, а также наличие прав доступа для данного пользователя. Возможно, учётная запись была заблокирована или у вас нет разрешения на подключение с текущего хоста.",
                StiDbErrorCategory.Connectivity => "Приложение не смогло установить соединение с сервером базы данных. Проверьте адрес, порт, VPN, параметры подключения и доступность сервера. Также убедитесь, что между вашей сетью и сервером нет брандмауэра или блокировки по IP.",
                StiDbErrorCategory.Timeout => "Время ожидания операции истекло. Это может произойти, если сервер перегружен, запрос слишком тяжёлый или сеть нестабильна. Попробуйте позже или увеличьте время ожидания (CommandTimeout) в настройках подключения.",
                StiDbErrorCategory.Syntax => "В запросе обнаружена синтаксическая ошибка. Проверьте SQL-запрос на наличие опечаток, неверных кавычек или зарезервированных слов. Также убедитесь, что синтаксис соответствует конкретному типу базы данных.",
                StiDbErrorCategory.ObjectNotFound => "Один из объектов базы данных не найден. Проверьте, существует ли указанная таблица, база или колонка. Часто ошибка возникает из-за неправильного имени или регистра символов (особенно в PostgreSQL).",
                StiDbErrorCategory.PermissionDenied => "У вас недостаточно прав для выполнения этой операции. Проверьте роль и разрешения вашей учётной записи в базе данных — возможно, у вас нет доступа к указанной таблице, схеме или действию (например, SELECT или INSERT).",
                StiDbErrorCategory.ConstraintViolation => "Нарушено ограничение целостности данных. Например, вы пытаетесь вставить дублирующую запись, удалить связанную строку или вставить значение, не соответствующее ограничению FOREIGN KEY. Проверьте данные перед выполнением операции.",
                StiDbErrorCategory.TypeMismatch => "Запрос завершился ошибкой из-за несоответствия типов данных. Убедитесь, что значения параметров соответствуют ожидаемым типам данных в таблице (например, передаётся строка вместо числа или NULL там, где он не допускается).",
                StiDbErrorCategory.Deadlock => "Между транзакциями возникла взаимоблокировка. Сервер остановил одну из операций для её разрешения. Пожалуйста, повторите действие позже и, по возможности, оптимизируйте логику транзакций, чтобы уменьшить конкуренцию за блокировки.",
                StiDbErrorCategory.TransactionAborted => "Транзакция была прервана сервером. Это может быть связано с внутренней ошибкой, откатом из-за зависимостей или нарушением ограничений. Повторите операцию и проверьте корректность данных.",
                StiDbErrorCategory.ResourceExhausted => "Сервер исчерпал выделенные ресурсы (память, пул подключений, лимит запросов). Попробуйте позже или уменьшите объём данных в запросе. Если ошибка повторяется, свяжитесь с администратором БД.",
                StiDbErrorCategory.Throttled => "Сервер временно ограничил частоту запросов. Это защита от перегрузки (rate-limit). Подождите немного и повторите операцию. Если ошибка возникает регулярно — уменьшите количество одновременных запросов.",
                StiDbErrorCategory.ServerError => "Произошла ошибка на стороне сервера базы данных. Проблема, как правило, не связана с вашим запросом напрямую. Попробуйте выполнить его позже или обратитесь к администратору, чтобы проверить состояние сервера.",
                StiDbErrorCategory.ClientError => "Ошибка на стороне клиента (приложения). Возможно, данные передаются в неверном формате или отсутствуют нужные параметры. Проверьте корректность настроек подключения и конфигурации отчёта.",
                StiDbErrorCategory.Canceled => "Выполнение операции было отменено пользователем или системой. Это не критическая ошибка. Просто повторите действие, если отмена произошла случайно.",
                StiDbErrorCategory.Unknown => "Произошла неизвестная ошибка при работе с базой данных. Попробуйте проверить параметры подключения, текст запроса и состояние сервера. Если ошибка повторяется — обратитесь в поддержку и укажите полный текст сообщения.",
                _ => "Произошла неизвестная ошибка при работе с базой данных. Попробуйте проверить параметры подключения, текст запроса и состояние сервера. Если ошибка повторяется — обратитесь в поддержку и укажите полный текст сообщения."
            }
            : Category switch
            {
                StiDbErrorCategory.Authorization => "Failed to connect to the database due to an authorization error. Please check your login and password, and make sure your account has the required permissions. The account might be locked or not allowed to connect from this host.",
                StiDbErrorCategory.Connectivity => "The application could not establish a connection to the database server. Please verify the server address, port, VPN, and connection settings. Also ensure the server is reachable from your network and that no firewall or IP restriction blocks access.",
                StiDbErrorCategory.Timeout => "The operation timed out. This may happen if the server is overloaded, the query is too heavy, or the network is unstable. Try again later or increase the timeout (CommandTimeout) in the connection settings.",
                StiDbErrorCategory.Syntax => "A syntax error was detected in the query. Check the SQL query for typos, incorrect quotation marks, or reserved words. Also, make sure that the syntax matches the specific type of database.",
                StiDbErrorCategory.ObjectNotFound => "One or more database objects could not be found. Please verify that the specified table, database, or column exists. This error often occurs due to incorrect naming or case sensitivity (especially in PostgreSQL).",
                StiDbErrorCategory.PermissionDenied => "You don’t have sufficient permissions to perform this operation. Check your database role and access rights — you may not have privileges to read or modify the specified table, schema, or resource.",
                StiDbErrorCategory.ConstraintViolation => "The operation violates a data integrity constraint. For example, you may be inserting duplicate data, deleting a record that is referenced elsewhere, or providing a value that violates a FOREIGN KEY restriction. Please verify your data before executing the operation.",
                StiDbErrorCategory.TypeMismatch => "The query failed due to a data type mismatch. Ensure that parameter values match the expected data types in the table (for example, passing a string instead of a number, or NULL where it’s not allowed).",
                StiDbErrorCategory.Deadlock => "A deadlock occurred between transactions. The server stopped one of the operations to resolve it. Please retry the action later and, if possible, optimize your transaction logic to reduce lock contention.",
                StiDbErrorCategory.TransactionAborted => "The transaction was aborted by the database server. This may happen due to an internal error, rollback, or data constraint violation. Retry the operation and verify data integrity.",
                StiDbErrorCategory.ResourceExhausted => "The server ran out of available resources (memory, connections, or request limits). Try again later or reduce the data volume in your query. If the problem persists, contact your database administrator.",
                StiDbErrorCategory.Throttled => "The database server temporarily limited the rate of requests. This is a normal safety mechanism to prevent overload. Please wait a moment and try again. If this happens often, reduce the number of simultaneous requests.",
                StiDbErrorCategory.ServerError => "An internal server error occurred on the database side. The issue is usually not caused by your query directly. Try again later or contact your administrator to check the server status.",
                StiDbErrorCategory.ClientError => "A client-side error occurred. The request may be missing parameters or using incorrect data format. Please review your connection settings and report configuration.",
                StiDbErrorCategory.Canceled => "The operation was canceled by the user or the system. This is not a critical error — simply retry the action if the cancellation was unintentional.",
                StiDbErrorCategory.Unknown => "An unknown error occurred while working with the database. Please review your connection settings, query text, and server availability. If the problem persists, contact support and include the full error message.",
                _ => "An unknown error occurred while working with the database. Please review your connection settings, query text, and server availability. If the problem persists, contact support and include the full error message."
            };
    }

    /// <summary>
    /// Builds the DriverNotFound text in two parts: a header naming the adapter and its assembly,
    /// then one line of install advice. The advice prefers a NuGet package, falls back to a vendor
    /// driver, and otherwise gives a general instruction.
    /// </summary>
    private string GetDriverNotFoundMessage()
    {
        // Uses a soft cast: if Raw is another exception type or null, the variable is null and
        // every null-conditional access below yields null. The names then interpolate as empty
        // text, and the method ends at the last return.
        var dataAdapterNotFoundException = Raw as StiDataAdapterNotFoundException;

        // The display name falls back to the assembly name when no connector was given; for
        // example, assemblyName "Foo.Data" with no connector produces "The Foo.Data data adapter
        // is not installed on this computer".
        var connectorName = dataAdapterNotFoundException?.ConnectorName ?? dataAdapterNotFoundException?.AssemblyName;
        var header = $"The {connectorName} data adapter is not installed on this computer: " +
                     $"the \"{dataAdapterNotFoundException?.AssemblyName}\" assembly could not be loaded. ";

        // NuGet advice wins whenever a package is known, so when a connector has both a package
        // and a driver name, the driver text is never shown.
        if (!string.IsNullOrEmpty(dataAdapterNotFoundException?.NuGetPackage))
            return header +
                   $"Install the \"{dataAdapterNotFoundException.NuGetPackage}\" NuGet package " +
                   "via the Data Adapter window in the designer or download it using the Download " +
                   "button below, then try again.";

        // Reached only without a NuGet package; direct member access is fine because a non-empty
        // DriverName means the cast succeeded and the variable is not null.
        if (!string.IsNullOrEmpty(dataAdapterNotFoundException?.DriverName))
            return header +
                   $"Install {dataAdapterNotFoundException.DriverName} from the vendor site using the " +
                   "Download button below and restart the application. This adapter is not published on " +
                   "NuGet, it is installed only together with the vendor driver.";

        // Used when neither a package nor a driver name is present, which includes every case
        // where Raw is not a StiDataAdapterNotFoundException.
        return header + "Install the data adapter assembly and restart the application.";
    }

    /// <summary>
    /// The constructor does no checks: a null exception or any category value is stored as given
    /// and handled later by GetMessage.
    /// </summary>
    public StiDbErrorInfo(StiDbErrorCategory category, Exception raw)
    {
        Category = category;
        Raw = raw;
    }
}
