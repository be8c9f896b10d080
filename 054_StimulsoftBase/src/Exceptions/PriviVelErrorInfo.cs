/*
 * Describes a database failure in one uniform shape: a category, optional vendor and SQLSTATE
 * codes, a transient flag, location fields, a hint and the exception that caused it. The public
 * constructor takes every field explicitly. Unknown builds an instance straight from an exception,
 * pulling the two codes out by reflection through GetErrorCode and GetSqlState. GetMessage turns
 * only the Category into a long, fixed, user-facing explanation, in Russian or English depending
 * on StiLocalization.IsBeRu. Category can be reassigned after construction, so the text GetMessage
 * returns follows any later change to it.
 */
using System;

namespace Stimulsoft.Base.Exceptions
{
    /// <summary>
    /// Every property except Category is get-only and set once in the constructor, so the codes,
    /// location fields, hint and Raw exception stay as supplied. Category keeps a public setter and
    /// can be reclassified later, for example after an Unknown instance has been created.
    /// </summary>
    public class PriviVelErrorInfo
    {
        #region Properties

        /// <summary>
        /// General classification of the error (authorization, connectivity, timeout, syntax, object_not_found, lock, etc.)
        /// </summary>
        public PriviVelErrorCategory Category { get; set; }

        /// <summary>
        /// Exact subcategory (for example, HostNotAllowed, PasswordExpired, BulkCopyTimeout). Can be NULL.
        /// </summary>
        public string? Subcategory { get; }

        /// <summary>
        /// Normalized human-readable error message
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Vendor code (for example, MySQL errno: 1045, SQL Server SqlError.Number: 18456, PostgreSQL SqlState variants). Can be NULL.
        /// </summary>
        public string? ErrorCode { get; }

        /// <summary>
        /// SQLSTATE code (PostgreSQL: 28P01, MySQL: 28000, SQL Server: 08001). Can be NULL.
        /// </summary>
        public string? SqlState { get; }

        /// <summary>
        /// Whether the error is transient (can it be retried).
        /// </summary>
        public bool IsTransient { get; }

        /// <summary>
        /// The server (host or instance)
        /// </summary>
        public string? Server { get; }

        /// <summary>
        /// Database
        /// </summary>
        public string? Database { get; }

        /// <summary>
        /// Schema
        /// </summary>
        public string? Schema { get; }

        /// <summary>
        /// Query object/table/column
        /// </summary>
        public string? Object { get; }

        /// <summary>
        /// Message, hint, least privilege
        /// </summary>
        public string? Hint { get; }

        /// <summary>
        /// The original exception (with details)
        /// </summary>
        public Exception Raw { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a canned explanation chosen from Category alone. Message, Subcategory,
        /// ErrorCode, SqlState, Hint and the other fields play no part, so two errors in the same
        /// category always get identical text. Each return value is a fixed literal with no
        /// formatting or placeholders.
        /// </summary>
        public string GetMessage()
        {
            // The flag is read on every call rather than captured at construction, so changing the
            // localization between calls changes the language returned for the same instance; only
            // a value equal to true selects the Russian branch.
            if (Stimulsoft.Base.Localization.StiLocalization.IsBeRu == true)
            {
                // Holds the Russian texts, one case per category, in the same order as the enum
                // and the English switch below. A new category needs a case in both switches, or
                // it falls through to the Unknown text.
                switch (Category)
                {
                    case PriviVelErrorCategory.Authorization:
                        return "Не удалось подключиться к базе данных из-за ошибки авторизации. Проверьте правильность логина и пароля, а также наличие прав доступа для данного пользователя. Возможно, учётная запись была заблокирована или у вас нет разрешения на подключение с текущего хоста.";

                    case PriviVelErrorCategory.Connectivity:
                        return "Приложение не смогло установить соединение с сервером базы данных. Проверьте адрес, порт, VPN, параметры подключения и доступность сервера. Также убедитесь, что между вашей сетью и сервером нет брандмауэра или блокировки по IP.";

                    case PriviVelErrorCategory.Timeout:
                        return "Время ожидания операции истекло. Это может произойти, если сервер перегружен, запрос слишком тяжёлый или сеть нестабильна. Попробуйте позже или увеличьте время ожидания (CommandTimeout) в настройках подключения.";

                    case PriviVelErrorCategory.Syntax:
                        return "В запросе обнаружена синтаксическая ошибка. Проверьте SQL-запрос на наличие опечаток, неверных кавычек или зарезервированных слов. Также убедитесь, что синтаксис соответствует конкретному типу базы данных.";

                    case PriviVelErrorCategory.ObjectNotFound:
                        return "Один из объектов базы данных не найден. Проверьте, существует ли указанная таблица, база или колонка. Часто ошибка возникает из-за неправильного имени или регистра символов (особенно в PostgreSQL).";

                    case PriviVelErrorCategory.PermissionDenied:
                        return "У вас недостаточно прав для выполнения этой операции. Проверьте роль и разрешения вашей учётной записи в базе данных — возможно, у вас нет доступа к указанной таблице, схеме или действию (например, SELECT или INSERT).";

                    case PriviVelErrorCategory.ConstraintViolation:
                        return "Нарушено ограничение целостности данных. Например, вы пытаетесь вставить дублирующую запись, удалить связанную строку или вставить значение, не соответствующее ограничению FOREIGN KEY. Проверьте данные перед выполнением операции.";

                    case PriviVelErrorCategory.TypeMismatch:
                        return "Запрос завершился ошибкой из-за несоответствия типов данных. Убедитесь, что значения параметров соответствуют ожидаемым типам данных в таблице (например, передаётся строка вместо числа или NULL там, где это недопустимо).";

                    case PriviVelErrorCategory.Deadlock:
                        return "Между транзакциями возникла взаимоблокировка. Сервер остановил одну из операций для её разрешения. Пожалуйста, повторите действие позже и, по возможности, оптимизируйте логику транзакций, чтобы уменьшить конкуренцию за блокировки.";

                    case PriviVelErrorCategory.TransactionAborted:
                        return "Транзакция была прервана сервером. Это может быть связано с внутренней ошибкой, откатом из-за зависимостей или нарушением ограничений. Повторите операцию и проверьте корректность данных.";

                    case PriviVelErrorCategory.ResourceExhausted:
                        return "Сервер исчерпал выделенные ресурсы (память, пул подключений, лимит запросов). Попробуйте позже или уменьшите объём данных в запросе. Если ошибка повторяется, свяжитесь с администратором БД.";

                    case PriviVelErrorCategory.Throttled:
                        return "Сервер временно ограничил частоту запросов. Это защита от перегрузки (rate-limit). Подождите немного и повторите операцию. Если ошибка возникает регулярно — уменьшите количество одновременных запросов.";

                    case PriviVelErrorCategory.ServerError:
                        return "Произошла ошибка на стороне сервера базы данных. Проблема, как правило, не связана с вашим запросом напрямую. Попробуйте выполнить его позже или обратитесь к администратору, чтобы проверить состояние сервера.";

                    case PriviVelErrorCategory.ClientError:
                        return "Ошибка на стороне клиента (приложения). Возможно, данные передаются в неверном формате или отсутствуют нужные параметры. Проверьте корректность настроек подключения и конфигурации отчёта.";

                    case PriviVelErrorCategory.Canceled:
                        return "Выполнение операции было отменено пользователем или системой. Это не критическая ошибка. Просто повторите действие, если отмена произошла случайно.";

                    // Unknown shares its text with default. The default also catches any integer
                    // cast to the enum that names no declared member, so this method never throws
                    // and never returns null.
                    case PriviVelErrorCategory.Unknown:
                    default:
                        return "Произошла неизвестная ошибка при работе с базой данных. Попробуйте проверить параметры подключения, текст запроса и состояние сервера. Если ошибка повторяется — обратитесь в поддержку и укажите полный текст сообщения.";
                }
            }
            else
            {
                // Holds the English texts, parallel to the Russian switch category for category,
                // so wording changes in one language should be carried over to the other.
                switch (Category)
                {
                    case PriviVelErrorCategory.Authorization:
                        return "Failed to connect to the database due to an authorization error. Please check your login and password, and make sure your account has the required permissions. The account might be locked or not allowed to connect from this host.";

                    case PriviVelErrorCategory.Connectivity:
                        return "The application could not establish a connection to the database server. Please verify the server address, port, VPN, and connection settings. Also ensure the server is reachable from your network and that no firewall or IP restriction blocks access.";

                    case PriviVelErrorCategory.Timeout:
                        return "The operation timed out. This can happen if the server is overloaded, the query is too heavy, or the network is unstable. Try again later or increase the timeout (CommandTimeout) in the connection settings.";

                    case PriviVelErrorCategory.Syntax:
                        return "A syntax error was detected in the query. Check the SQL query for typos, incorrect quotation marks, or reserved words. Also, make sure that the syntax matches the specific type of database.";

                    case PriviVelErrorCategory.ObjectNotFound:
                        return "One or more database objects could not be found. Please verify that the specified table, database, or column exists. This error often occurs due to incorrect naming or case sensitivity (especially in PostgreSQL).";

                    case PriviVelErrorCategory.PermissionDenied:
                        return "You don’t have sufficient permissions to perform this operation. Check your database role and access rights — you may not have privileges to read or modify the specified table, schema, or resource.";

                    case PriviVelErrorCategory.ConstraintViolation:
                        return "The operation violates a data integrity constraint. For example, you may be inserting duplicate data, deleting a record that is referenced elsewhere, or providing a value that violates a FOREIGN KEY restriction. Please verify your data before executing the operation.";

                    case PriviVelErrorCategory.TypeMismatch:
                        return "The query failed due to a data type mismatch. Ensure that parameter values match the expected data types in the table (for example, passing a string instead of a number, or NULL where it’s not allowed).";

                    case PriviVelErrorCategory.Deadlock:
                        return "A deadlock occurred between transactions. The server stopped one of the operations to resolve it. Please retry the action later and, if possible, optimize your transaction logic to reduce lock contention.";

                    case PriviVelErrorCategory.TransactionAborted:
                        return "The transaction was aborted by the database server. This may happen due to an internal error, rollback, or data constraint violation. Retry the operation and verify data integrity.";

                    case PriviVelErrorCategory.ResourceExhausted:
                        return "The server ran out of available resources (memory, connections, or request limits). Try again later or reduce the data volume in your query. If the problem persists, contact your database administrator.";

                    case PriviVelErrorCategory.Throttled:
                        return "The database server temporarily limited the rate of requests. This is a normal safety mechanism to prevent overload. Please wait a moment and try again. If this happens often, reduce the number of simultaneous requests.";

                    case PriviVelErrorCategory.ServerError:
                        return "An internal server error occurred on the database side. The issue is usually not caused by your query directly. Try again later or contact your administrator to check the server status.";

                    case PriviVelErrorCategory.ClientError:
                        return "A client-side error occurred. The request may be missing parameters or using incorrect data format. Please review your connection settings and report configuration.";

                    case PriviVelErrorCategory.Canceled:
                        return "The operation was canceled by the user or the system. This is not a critical error — simply retry the action if the cancellation was unintentional.";

                    // As in the Russian branch, undeclared enum values land here as well.
                    case PriviVelErrorCategory.Unknown:
                    default:
                        return "An unknown error occurred while working with the database. Please review your connection settings, query text, and server availability. If the problem persists, contact support and include the full error message.";
                }
            }
        }

        /// <summary>
        /// Wraps an arbitrary exception with category Unknown, no subcategory, ex.Message as
        /// Message, IsTransient false and no server, database, schema or object. Only the caller's
        /// hint and the two reflected codes are added. ex must not be null, since ex.Message is
        /// evaluated first and would throw NullReferenceException. Example: an exception type with
        /// a public Number property of 1045 and no SQL-state property gives ErrorCode "1045" and
        /// SqlState null.
        /// </summary>
        public static PriviVelErrorInfo Unknown(Exception ex, string? hint) => new PriviVelErrorInfo(
            PriviVelErrorCategory.Unknown, 
            null, 
            ex.Message,
            GetErrorCode(ex),
            GetSqlState(ex),
            false,
            null,
            null,
            null, 
            null,
            hint,
            ex);

        /// <summary>
        /// Reads a vendor error code by property name rather than by type, so it works with any
        /// provider's exception class without referencing that provider's assembly.
        /// Type.GetProperty matches public property names case-sensitively. The first of Number,
        /// ErrorCode and Code that exists and yields a non-null value wins.
        /// </summary>
        private static string? GetErrorCode(Exception ex)
        {
            // Uses the runtime type, so properties declared on a derived provider exception are
            // found even though the parameter is typed as Exception.
            var type = ex.GetType();

            // Попробуем извлечь код ошибки из разных свойств
            object? raw = type.GetProperty("Number")?.GetValue(ex)
                            ?? type.GetProperty("ErrorCode")?.GetValue(ex)
                            ?? type.GetProperty("Code")?.GetValue(ex);

            // A value-type code is boxed, so a Number of 0 is non-null, becomes "0" and stops the
            // search before ErrorCode. A DbException-derived type with no Number property gets the
            // ErrorCode it inherits from ExternalException. The result is null only when none of
            // the three properties exists or all of them return null.
            return raw?.ToString();
        }

        /// <summary>
        /// Looks up the SQLSTATE under two spellings, SqlState first and then SQLState, because the
        /// case-sensitive lookup treats them as different properties.
        /// </summary>
        private static string? GetSqlState(Exception ex)
        {
            var type = ex.GetType();
            object? raw = null;

            // The branch is chosen by which property exists, not by its value. If SqlState exists
            // but returns null, SQLState is never consulted and the method returns null.
            if (type.GetProperty("SqlState") != null)
                raw = type.GetProperty("SqlState")!.GetValue(ex);
            else if (type.GetProperty("SQLState") != null)
                raw = type.GetProperty("SQLState")!.GetValue(ex);

            // Any non-string value is converted with ToString, while a string state such as 42P01
            // comes back unchanged.
            return raw?.ToString();
        }

        #endregion

        /// <summary>
        /// Stores each argument as passed, with no checks or normalisation. Unlike Unknown, it does
        /// not derive ErrorCode or SqlState from raw, so a caller that wants those codes must
        /// extract them and pass them in.
        /// </summary>
        public PriviVelErrorInfo(PriviVelErrorCategory category, string? subcategory, string message, string? errorCode, string? sqlState, bool isTransient, string? server, string? database, string? schema, string? obj, string? hint, Exception raw)
        {
            this.Category = category;
            this.Subcategory = subcategory;
            this.Message = message;
            this.ErrorCode = errorCode;
            this.SqlState = sqlState;
            this.IsTransient = isTransient;
            this.Server = server;
            this.Database = database;
            this.Schema = schema;
            this.Object = obj;
            this.Hint = hint;
            // Raw keeps the exception object itself, so its stack trace and inner exceptions stay
            // reachable alongside the normalised fields.
            this.Raw = raw;
        }
    }
}
