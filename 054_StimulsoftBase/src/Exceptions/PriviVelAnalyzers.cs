/*
 * Maps exceptions from database drivers and cloud data services onto StiDbErrorCategory values,
 * with one nested analyzer per source, each implementing IStiDbAnalyzer.TryAnalyze. Most analyzers
 * recognise their source by comparing the exception's full type name, or a prefix of it, as a
 * string, so no driver assembly has to be referenced. They then read codes such as SQLSTATE,
 * native error numbers or HTTP status through reflection. Inside an analyzer the most specific
 * signal is tried first: an exact code, then a code class or HTTP status, and last keyword
 * searches on the message, with ServerError as the usual fallback. When an analyzer claims an
 * exception it returns true with a StiDbErrorInfo built from the category and the exception;
 * otherwise info stays null and it returns false. The analyzers share no state beyond static
 * read-only regular expressions.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Exceptions.Db;


#nullable disable

namespace Stimulsoft.Base.Exceptions
{
    /// <summary>
    /// Reusable analyzers that translate driver-specific exceptions into StiDbErrorInfo.
    /// </summary>
    internal static class PriviVelAnalyzers
    {
        /// <summary>
        /// Claims three ADOMD client exception types by exact full name. It classifies them only
        /// from message text and reads no code property.
        /// </summary>
        public sealed class AdomdAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Runs one ordered if/else chain over the lowercased message, and the first branch
            /// that fires decides. Later keywords are not consulted once an earlier branch has
            /// fired. Example: "Login failed: access denied" hits the login list first and becomes
            /// Authorization, not PermissionDenied.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                // An out parameter must be assigned on every path. Null is what the caller gets
                // whenever false is returned.
                info = null;
                // Comparing FullName as a string recognises the driver types without a
                // compile-time reference. A subclass of one of these types has a different full
                // name and is not matched.
                string name = ex.GetType().FullName;
                if (name == "Microsoft.AnalysisServices.AdomdClient.AdomdConnectionException" ||
                    name == "Microsoft.AnalysisServices.AdomdClient.AdomdErrorResponseException" ||
                    name == "Microsoft.AnalysisServices.AdomdClient.AdomdException")
                {
                    // Guards against a null message, so the lowercasing and keyword tests below
                    // always work on a string.
                    string msg = ex.Message ?? string.Empty;
                    // Invariant lowercasing makes the keyword tests case-insensitive without
                    // culture effects. The keyword literals below are written in lowercase to
                    // match.
                    string lowerMsg = msg.ToLowerInvariant();

                    // Stays in place when no branch matches. It also survives branches whose inner
                    // test fails, such as an mdx or dax message without syntax, parse, invalid or
                    // error, or a calculation message without error or invalid.
                    StiDbErrorCategory category = StiDbErrorCategory.ServerError;

                    // Order matters for overlapping words. "connection timeout" passes the login,
                    // permission and connect lists without a hit, then meets the connection test
                    // before the timeout test, so it becomes Connectivity rather than Timeout. A
                    // message with "cube" and "not found" that matched none of the earlier lists
                    // becomes ObjectNotFound.
                    if (lowerMsg.ContainsAny(new[] { "login", "logon", "auth", "authentication" }))
                        category = StiDbErrorCategory.Authorization;
                    else if (lowerMsg.ContainsAny(new[] { "permission", "access denied", "unauthorized" }))
                        category = StiDbErrorCategory.PermissionDenied;
                    else if (lowerMsg.ContainsAny(new[] { "could not connect", "no connection", "cannot connect",
                        "network", "host", "server not found" }))
                        category = StiDbErrorCategory.Connectivity;
                    else if (lowerMsg.Contains("connection") && (lowerMsg.Contains("failed") || lowerMsg.Contains("refused") || lowerMsg.Contains("timeout")))
                        category = StiDbErrorCategory.Connectivity;
                    else if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" }))
                        category = StiDbErrorCategory.Timeout;
                    else if (lowerMsg.Contains("database") && lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                        category = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("cube") && lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                        category = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("dimension") && lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                        category = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("measure") && lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                        category = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("hierarchy") && lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                        category = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("member") && lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                        category = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.ContainsAny(new[] { "mdx", "dax" }))
                    {
                        // Once a message mentions mdx or dax, this branch is taken and the generic
                        // syntax test further down is skipped. Such a message becomes Syntax only
                        // through these inner keywords; otherwise it keeps ServerError.
                        if (lowerMsg.ContainsAny(new[] { "syntax", "parse", "invalid" }))
                            category = StiDbErrorCategory.Syntax;
                        else if (lowerMsg.Contains("error"))
                            category = StiDbErrorCategory.Syntax;
                    }
                    else if (lowerMsg.ContainsAny(new[] { "syntax", "parse error" }))
                        category = StiDbErrorCategory.Syntax;
                    else if (lowerMsg.Contains("type") && lowerMsg.ContainsAny(new[] { "mismatch", "conversion", "cast" }))
                        category = StiDbErrorCategory.TypeMismatch;
                    else if (lowerMsg.ContainsAny(new[] { "processing", "refresh" }))
                        category = StiDbErrorCategory.ServerError;
                    else if (lowerMsg.ContainsAny(new[] { "memory", "out of memory", "server is busy", "resource", "quota", "limit exceeded" }))
                        category = StiDbErrorCategory.ResourceExhausted;
                    else if (lowerMsg.ContainsAny(new[] { "tabular", "model" }))
                    {
                        // Reached only when no earlier branch fired. A tabular or model message
                        // with not found or does not exist becomes ObjectNotFound; any other one
                        // becomes ServerError.
                        category = lowerMsg.ContainsAny(new[] { "not found", "does not exist" })
                                       ? StiDbErrorCategory.ObjectNotFound
                                       : StiDbErrorCategory.ServerError;
                    }
                    else if (lowerMsg.Contains("role") && lowerMsg.ContainsAny(new[] { "denied", "not allowed" }))
                        category = StiDbErrorCategory.PermissionDenied;
                    else if (lowerMsg.ContainsAny(new[] { "azure", "asazure" }))
                    {
                        // Azure wording that gets this far defaults to Connectivity. Only paused,
                        // suspended or scaling turn it into ServerError.
                        category = lowerMsg.ContainsAny(new[] { "paused", "suspended", "scaling" })
                                       ? StiDbErrorCategory.ServerError
                                       : StiDbErrorCategory.Connectivity;
                    }
                    else if (lowerMsg.ContainsAny(new[] { "power bi", "powerbi", "dataset" }))
                    {
                        // Only the exact phrase "not found" counts here. A power bi or dataset
                        // message saying "does not exist" stays ServerError.
                        category = lowerMsg.Contains("not found") ? StiDbErrorCategory.ObjectNotFound : StiDbErrorCategory.ServerError;
                    }
                    else if (lowerMsg.ContainsAny(new[] { "calculation", "formula" }))
                    {
                        // Calculation or formula messages without error or invalid keep the
                        // ServerError default set above.
                        if (lowerMsg.ContainsAny(new[] { "error", "invalid" }))
                            category = StiDbErrorCategory.Syntax;
                    }
                    else if (lowerMsg.Contains("session") && lowerMsg.ContainsAny(new[] { "expired", "invalid" }))
                        category = StiDbErrorCategory.Connectivity;
                    else if (lowerMsg.ContainsAny(new[] { "xmla", "soap" }))
                        category = StiDbErrorCategory.ServerError;
                    else if (lowerMsg.ContainsAny(new[] { "cell security", "limited access" }))
                        category = StiDbErrorCategory.PermissionDenied;
                    else if (lowerMsg.Contains("error") && lowerMsg.ContainsAny(new[] { "cannot", "unable" }))
                        category = StiDbErrorCategory.ServerError;

                    // The result is built from the category and the original exception only. None
                    // of the matched keywords is passed along.
                    info = new StiDbErrorInfo(category, ex);
                    // Any exception of the three named types is claimed, even when no keyword
                    // matched and the category is still ServerError.
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Classifies Azure.RequestFailedException. Its ErrorCode string is checked first and its
        /// numeric Status second.
        /// </summary>
        public sealed class AzureStorageAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// A listed, non-empty ErrorCode decides the category. An unlisted or empty code defers
            /// to MapStatus on Status. Example: ErrorCode "ServerBusy" gives Throttled whatever the
            /// status is. An unlisted ErrorCode with Status 412 gives ClientError, because 412 has
            /// no own branch in MapStatus and is below 500.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "Azure.RequestFailedException")
                {
                    int? status = null;
                    // The property is found by reflection because the Azure type is known only by
                    // name. A missing Status property leaves status null, and MapStatus turns null
                    // into ServerError.
                    var statusProp = ex.GetType().GetProperty("Status");
                    if (statusProp != null)
                    {
                        // Convert.ChangeType converts the boxed property value to int. The cast to
                        // int? feeds the nullable comparisons in MapStatus.
                        status = (int?)System.Convert.ChangeType(statusProp.GetValue(ex, null), typeof(int));
                    }

                    string errorCode = null;
                    var errorCodeProp = ex.GetType().GetProperty("ErrorCode");
                    if (errorCodeProp != null)
                    {
                        // Convert.ToString returns an empty string for a null value. The
                        // IsNullOrEmpty test below therefore treats a null ErrorCode the same as a
                        // missing property.
                        errorCode = System.Convert.ToString(errorCodeProp.GetValue(ex, null));
                    }

                    StiDbErrorCategory cat;
                    if (!string.IsNullOrEmpty(errorCode))
                    {
                        // String switch labels compare ordinally and case-sensitively. A code
                        // spelled in another case falls to the default branch and is decided by
                        // the HTTP status.
                        switch (errorCode)
                        {
                            case "AccountIsDisabled":
                            case "AuthenticationFailed":
                            case "InvalidAuthenticationInfo":
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case "InsufficientAccountPermissions":
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case "ContainerNotFound":
                            case "ResourceNotFound":
                            case "BlobNotFound":
                            case "TableNotFound":
                            case "QueueNotFound":
                            // PopReceiptMismatch and MessageNotFound are grouped with the
                            // not-found codes, so they yield ObjectNotFound.
                            case "PopReceiptMismatch":
                            case "MessageNotFound":
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            // Existence, lease, copy and precondition codes all share
                            // ConstraintViolation. A new code in this family must be added here,
                            // or it will reach MapStatus and be judged by status alone.
                            case "BlobAlreadyExists":
                            case "PendingCopyOperation":
                            case "SnapshotsPresent":
                            case "TableAlreadyExists":
                            case "QueueAlreadyExists":
                            case "ConditionNotMet":
                            case "ResourceAlreadyExists":
                            case "TargetConditionNotMet":
                            case "SnapshotCountExceeded":
                            case "ContainerAlreadyExists":
                            case "NoPendingCopyOperation":
                            case "EntityAlreadyExists":
                            case "LeaseAlreadyPresent":
                            case "LeaseIdMissing":
                            case "CopyIdMismatch":
                            case "LeaseIdMismatchWithBlobOperation":
                            case "LeaseNotPresentWithBlobOperation":
                            case "LeaseIdMismatchWithContainerOperation":
                            case "LeaseNotPresentWithContainerOperation":
                            case "LeaseLost":
                            case "SequenceNumberConditionNotMet":
                            case "AppendPositionConditionNotMet":
                            case "UpdateConditionNotSatisfied":
                            case "MaxBlobSizeConditionNotMet":
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            // The account and container quota codes give ResourceExhausted. The
                            // ingress, egress and operations-per-second codes further down give
                            // Throttled instead.
                            case "AccountQuotaExceeded":
                            case "ContainerQuotaExceeded":
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case "TooManyProperties":
                            case "MetadataTooLarge":
                            case "InvalidInput":
                            case "InvalidHeaderValue":
                            case "InvalidHttpVerb":
                            case "InvalidMetadata":
                            case "PropertyValueTooLarge":
                            case "MissingRequiredHeader":
                            case "RequestBodyTooLarge":
                            case "PropertiesNeedValue":
                            case "PropertyNameTooLong":
                            case "InvalidResourceName":
                            case "EntityTooLarge":
                            case "MissingRequiredQueryParameter":
                            case "MissingContentLengthHeader":
                            case "InvalidQueryParameterValue":
                            case "DuplicatePropertiesSpecified":
                            case "Md5Mismatch":
                            case "InvalidMd5":
                            case "InvalidUri":
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            // Rate and bandwidth limits, together with ServerBusy, are classed as
                            // Throttled.
                            case "IngressOverQuota":
                            case "EgressOverQuota":
                            case "OperationsPerSecondExceeded":
                            case "ServerBusy":
                                cat = StiDbErrorCategory.Throttled;
                                break;
                            // OperationTimedOut is the only ErrorCode that yields Timeout.
                            // ServerTimeout is listed under ServerError below.
                            case "OperationTimedOut":
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case "InvalidXmlDocument":
                            case "JsonSyntaxError":
                            case "InvalidXmlNodeValue":
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case "InvalidPageRange":
                            case "InvalidBlobType":
                            case "InvalidBlockId":
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case "TableBeingDeleted":
                            case "QueueBeingDeleted":
                            case "QueueDisabled":
                            case "InternalError":
                            // ServerTimeout sits in the ServerError group, unlike
                            // OperationTimedOut above.
                            case "ServerTimeout":
                            case "TableServerOutOfMemory":
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            // An unlisted code still consults the HTTP status rather than going
                            // straight to ServerError.
                            default:
                                cat = MapStatus(status);
                                break;
                        }
                    }
                    else
                    {
                        // With no ErrorCode text, the numeric status alone decides.
                        cat = MapStatus(status);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// A null status, meaning the property was absent, becomes ServerError. 401, 403, 404,
            /// 408, 409 and 429 map directly. Anything at or above 500 is ServerError, and every
            /// other value, including 1xx to 3xx and unlisted 4xx codes, is ClientError. Example:
            /// 412 → ClientError, 503 → ServerError.
            /// </summary>
            private static StiDbErrorCategory MapStatus(int? s)
            {
                if (!s.HasValue) return StiDbErrorCategory.ServerError;
                if (s == 401) return StiDbErrorCategory.Authorization;
                if (s == 403) return StiDbErrorCategory.PermissionDenied;
                if (s == 404) return StiDbErrorCategory.ObjectNotFound;
                if (s == 408) return StiDbErrorCategory.Timeout;
                if (s == 409) return StiDbErrorCategory.ConstraintViolation;
                if (s == 429) return StiDbErrorCategory.Throttled;
                // This test comes after the specific 4xx tests, so those keep their own
                // categories. By this point s has a value, so the lifted comparison is a plain
                // integer test.
                if (s >= 500) return StiDbErrorCategory.ServerError;
                return StiDbErrorCategory.ClientError;
            }
        }

        /// <summary>
        /// Classifies Google.Apis.GoogleApiException by a reason token scraped from the message,
        /// falling back to the HttpStatusCode property.
        /// </summary>
        public sealed class BigQueryAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Matches "reason", an optional quote, optional spaces, ":" or "=", optional spaces
            /// and an optional quote, then captures the following word characters; case is ignored.
            /// Example: the text "reason": "notFound" captures notFound, and
            /// reason=rateLimitExceeded captures rateLimitExceeded. Only the first occurrence is
            /// used.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex ReasonPattern =
                new System.Text.RegularExpressions.Regex("reason[\"']?\\s*[:=]\\s*[\"']?(\\w+)",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// The reason is lowercased before the switch, so every case label is lowercase. A
            /// missing or unlisted reason goes to MapByHttp together with the raw message. Example:
            /// reason notFound → notfound → ObjectNotFound.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "Google.Apis.GoogleApiException")
                {
                    // Reflection keeps the analyzer free of a compile-time reference to the Google
                    // client. Without the property, httpCode stays null.
                    var httpCodeProp = ex.GetType().GetProperty("HttpStatusCode");
                    System.Net.HttpStatusCode? httpCode = null;
                    if (httpCodeProp != null)
                    {
                        // The boxed enum value is unboxed directly into HttpStatusCode?. A null
                        // property value gives null.
                        httpCode = (System.Net.HttpStatusCode?)httpCodeProp.GetValue(ex, null);
                    }

                    string msg = ex.Message ?? string.Empty;
                    string reason = null;
                    var match = ReasonPattern.Match(msg);
                    // Group 1 holds the captured token. A message without the pattern leaves
                    // reason null, which leads to the status-based mapping.
                    if (match.Success) reason = match.Groups[1].Value;

                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    if (!string.IsNullOrEmpty(reason))
                    {
                        // ToLowerInvariant normalises the token, so the labels below match
                        // regardless of the casing used in the message.
                        switch (reason.ToLowerInvariant())
                        {
                            case "authenticationfailed":
                            case "invalidcredentials":
                            case "unauthorized":
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case "accessdenied":
                            case "permissiondenied":
                            case "forbidden":
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case "notfound":
                            case "tablenotfound":
                            case "datasetnotfound":
                            case "projectnotfound":
                            case "routinenotfound":
                            case "jobnotfound":
                            case "materializedviewnotfound":
                            // materializedviewstale is grouped with the not-found reasons and
                            // gives ObjectNotFound.
                            case "materializedviewstale":
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case "datasetalreadyexists":
                            case "tablealreadyexists":
                            case "jobalreadyexists":
                            case "duplicate":
                            case "alreadyexists":
                            case "invalidjobstate":
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case "invalidquery":
                            case "syntaxerror":
                            case "parseerror":
                            case "invalidexpression":
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case "typemismatch":
                            case "invalidfieldtype":
                            case "invalidschema":
                            case "invaliddatatype":
                            case "invalidcast":
                            case "schemamismatch":
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case "projectquotaexceeded":
                            case "responsesizeexceeded":
                            case "resourcesexhausted":
                            case "outputtoobig":
                            case "quotaexceeded":
                            case "requesttoobig":
                            case "tabletoobig":
                            case "quotadenied":
                            case "outofmemory":
                            case "memoryexceeded":
                            // billingnotenabledforproject is grouped with the quota reasons and
                            // gives ResourceExhausted.
                            case "billingnotenabledforproject":
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case "toomanyrequests":
                            case "ratelimitexceeded":
                            case "quotaexceededrate":
                            case "concurrentratelimitexceeded":
                                cat = StiDbErrorCategory.Throttled;
                                break;
                            case "querytimeout":
                            case "deadlineexceeded":
                            case "jobtimeout":
                            case "timeout":
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case "cancelled":
                            case "jobcanceled":
                            case "stopped":
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case "temporaryunavailable":
                            case "serviceunavailable":
                            case "backenderror":
                            case "internalerror":
                            case "servererror":
                            case "unavailable":
                            case "backenderr":
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case "invalidvalue":
                            case "invalidfieldname":
                            case "invalidparameter":
                            case "invalidtablename":
                            case "locationmismatch":
                            case "invalidargument":
                            case "invalidlocation":
                            case "invalidcolumnname":
                            // partitionnotfound is grouped with the invalid-argument reasons and
                            // gives ClientError, not ObjectNotFound.
                            case "partitionnotfound":
                            case "toomanypartitions":
                            case "invalidstreaminginsertrequest":
                            case "streamingbufferoverflow":
                            case "invalidpartitionfilter":
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            // External table and source URI reasons are classed as Connectivity.
                            case "externaltableerror":
                            case "externalconnectionerror":
                            case "invalidsourceuriprefix":
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            // Unknown reasons fall back to the status code and the raw message.
                            default:
                                cat = MapByHttp(httpCode, msg);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByHttp(httpCode, msg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Checks selected statuses in order and splits a BadRequest by message text; any other
            /// value at or above 500 is ServerError. A null code fails every comparison, including
            /// the lifted &gt;= 500 test, so it ends as ClientError. The Azure and Cosmos status
            /// mappers return ServerError for null instead.
            /// </summary>
            private static StiDbErrorCategory MapByHttp(System.Net.HttpStatusCode? code, string msg)
            {
                if (code == System.Net.HttpStatusCode.Unauthorized) return StiDbErrorCategory.Authorization;
                if (code == System.Net.HttpStatusCode.Forbidden) return StiDbErrorCategory.PermissionDenied;
                if (code == System.Net.HttpStatusCode.NotFound) return StiDbErrorCategory.ObjectNotFound;
                // 429 is compared by casting the integer to the enum, so no named enum member is
                // needed.
                if (code == (System.Net.HttpStatusCode)429) return StiDbErrorCategory.Throttled;
                if (code == System.Net.HttpStatusCode.BadRequest)
                {
                    // Searches the original, not lowercased, message with OrdinalIgnoreCase.
                    // Example: a 400 whose message contains "invalidQuery" becomes Syntax; any
                    // other 400 becomes ClientError.
                    if (msg.IndexOf("invalidQuery", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                        msg.IndexOf("syntax", System.StringComparison.OrdinalIgnoreCase) >= 0)
                        return StiDbErrorCategory.Syntax;
                    return StiDbErrorCategory.ClientError;
                }
                // GatewayTimeout and RequestTimeout both map to Timeout. This is checked before
                // the 500 threshold, so a 504 does not become ServerError.
                if (code == System.Net.HttpStatusCode.GatewayTimeout || code == System.Net.HttpStatusCode.RequestTimeout)
                    return StiDbErrorCategory.Timeout;
                // The lifted comparison returns false for null, so only real values of 500 and
                // above return ServerError here.
                if ((int?)code >= 500) return StiDbErrorCategory.ServerError;
                return StiDbErrorCategory.ClientError;
            }
        }

        /// <summary>
        /// Claims any exception whose type name starts with ClickHouse. or
        /// Octonica.ClickHouseClient. It reads a numeric code from the message text and maps it,
        /// falling back to message keywords.
        /// </summary>
        public sealed class ClickHouseAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Captures the digits after "Code:" with optional whitespace, ignoring case. Example:
            /// "Code: 62. ..." captures 62. Only the first match in the message is used.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex CodeRx =
                new System.Text.RegularExpressions.Regex("Code:\\s*(\\d+)",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Codes are compared as strings, so the captured digits must equal a label exactly.
            /// Example: a captured 062 matches no label and goes to MapByMessage. A message without
            /// a Code: prefix goes straight to MapByMessage.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string typeName = ex.GetType().FullName;
                // FullName can be null, so it is tested before StartsWith. The prefix tests claim
                // every type in those namespaces, not just one exception class.
                if (typeName != null && (typeName.StartsWith("ClickHouse.") || typeName.StartsWith("Octonica.ClickHouseClient")))
                {
                    string msg = ex.Message ?? string.Empty;
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    string code = null;
                    var match = CodeRx.Match(msg);
                    // Group 1 holds the digit run. With no match, code stays null and the keyword
                    // path below is taken.
                    if (match.Success) code = match.Groups[1].Value;

                    if (!string.IsNullOrEmpty(code))
                    {
                        switch (code)
                        {
                            case "62":
                            case "26":
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case "47":
                            case "60":
                            case "81":
                            case "46":
                            case "218":
                            case "37":
                            case "76":
                            case "107":
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case "10":
                            case "27":
                            case "41":
                            case "6":
                            case "53":
                            case "386":
                            case "48":
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case "36":
                            case "253":
                            case "395":
                            case "301":
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            case "192":
                            case "193":
                            case "516":
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case "497":
                            case "241":
                            case "440":
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case "164":
                            case "201":
                            case "158":
                            case "396":
                            case "252":
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case "236":
                            case "57":
                            case "82":
                            case "33":
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case "159":
                            case "160":
                            case "307":
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case "394":
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case "202":
                                cat = StiDbErrorCategory.Throttled;
                                break;
                            case "209":
                            case "210":
                            case "519":
                            case "279":
                            case "198":
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case "117":
                            case "242":
                            case "225":
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            // Codes missing from the table get the same keyword classification as
                            // messages without any code.
                            default:
                                cat = MapByMessage(msg);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByMessage(msg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Runs ordinal, case-insensitive substring tests in a fixed order, and the first hit
            /// wins: syntax error, unknown table, database, column or identifier, timeout, access
            /// denied or permission, type mismatch. Anything else is ServerError. Example: "Unknown
            /// table ... timeout" is ObjectNotFound because the table test runs first.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string msg)
            {
                if (msg.IndexOf("syntax error", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.Syntax;
                if (msg.IndexOf("Unknown table", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.ObjectNotFound;
                if (msg.IndexOf("Unknown database", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.ObjectNotFound;
                if (msg.IndexOf("Unknown column", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("Unknown identifier", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.ObjectNotFound;
                if (msg.IndexOf("timeout", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.Timeout;
                if (msg.IndexOf("Access denied", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("permission", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.PermissionDenied;
                if (msg.IndexOf("Type mismatch", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.TypeMismatch;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies Microsoft.Azure.Cosmos.CosmosException by its HTTP StatusCode, refining some
        /// statuses with the integer SubStatusCode.
        /// </summary>
        public sealed class CosmosAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// StatusCode picks the category, and the sub status adjusts only three of them.
            /// BadRequest with sub 1 becomes Syntax. Forbidden with sub 3 becomes Authorization,
            /// and with 5002 Connectivity. 449 with 3204 becomes ConstraintViolation. Example: 403
            /// with sub 5002 → Connectivity; 403 with no sub status → PermissionDenied.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "Microsoft.Azure.Cosmos.CosmosException")
                {
                    var statusProp = ex.GetType().GetProperty("StatusCode");
                    System.Net.HttpStatusCode? statusCode = null;
                    if (statusProp != null)
                    {
                        // The boxed enum is unboxed into HttpStatusCode?. A null value leaves
                        // statusCode null and leads to the ServerError branch below.
                        statusCode = (System.Net.HttpStatusCode?)statusProp.GetValue(ex, null);
                    }

                    var subStatusProp = ex.GetType().GetProperty("SubStatusCode");
                    int? sub = null;
                    if (subStatusProp != null)
                    {
                        object v = subStatusProp.GetValue(ex, null);
                        // Convert.ToInt32 accepts any convertible numeric value. A null value
                        // leaves sub null, so none of the sub-status refinements apply.
                        if (v != null) sub = System.Convert.ToInt32(v);
                    }

                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;
                    string codeKey = statusCode.HasValue ? ((int)statusCode.Value).ToString() : null;

                    if (statusCode.HasValue)
                    {
                        switch (statusCode.Value)
                        {
                            case System.Net.HttpStatusCode.BadRequest:
                                cat = StiDbErrorCategory.ClientError;
                                if (sub.HasValue && sub.Value == 1) cat = StiDbErrorCategory.Syntax;
                                break;
                            case System.Net.HttpStatusCode.Unauthorized:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case System.Net.HttpStatusCode.Forbidden:
                                cat = StiDbErrorCategory.PermissionDenied;
                                if (sub.HasValue)
                                {
                                    if (sub.Value == 3) cat = StiDbErrorCategory.Authorization;
                                    else if (sub.Value == 5002) cat = StiDbErrorCategory.Connectivity;
                                }
                                break;
                            // NotFound and Gone both map to ObjectNotFound.
                            case System.Net.HttpStatusCode.NotFound:
                            case System.Net.HttpStatusCode.Gone:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case System.Net.HttpStatusCode.RequestTimeout:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case System.Net.HttpStatusCode.Conflict:
                            case System.Net.HttpStatusCode.PreconditionFailed:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            // An oversized request is classed as ClientError, not
                            // ResourceExhausted.
                            case System.Net.HttpStatusCode.RequestEntityTooLarge:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            // 423, 429 and 449 are matched by casting the integer to the enum.
                            case (System.Net.HttpStatusCode)423:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case (System.Net.HttpStatusCode)429:
                                cat = StiDbErrorCategory.Throttled;
                                break;
                            // 449 defaults to TransactionAborted. Only sub status 3204 turns it
                            // into ConstraintViolation.
                            case (System.Net.HttpStatusCode)449:
                                cat = StiDbErrorCategory.TransactionAborted;
                                if (sub.HasValue && sub.Value == 3204) cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case System.Net.HttpStatusCode.InternalServerError:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            // BadGateway, ServiceUnavailable and GatewayTimeout all give
                            // ServerError here. In particular, 504 is not Timeout in this
                            // analyzer.
                            case System.Net.HttpStatusCode.BadGateway:
                            case System.Net.HttpStatusCode.ServiceUnavailable:
                            case System.Net.HttpStatusCode.GatewayTimeout:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            // Statuses that reach here are never 401, 403, 404, 408 or 429, since
                            // the cases above cover them. Only MapStatus's 500 threshold can
                            // therefore decide. Example: 405 → ClientError, 501 → ServerError.
                            default:
                                cat = MapStatus(statusCode);
                                break;
                        }
                    }
                    else
                    {
                        // Without a status, the sub status is not consulted at all and the result
                        // is ServerError.
                        cat = StiDbErrorCategory.ServerError;
                    }

                    if (sub.HasValue) codeKey = codeKey != null ? codeKey + "/" + sub.Value : sub.Value.ToString();
                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Null gives ServerError. 401, 403, 404, 408 and 429 map directly. Anything else
            /// splits at 500 into ServerError and ClientError.
            /// </summary>
            private static StiDbErrorCategory MapStatus(System.Net.HttpStatusCode? s)
            {
                if (!s.HasValue) return StiDbErrorCategory.ServerError;
                if (s == System.Net.HttpStatusCode.Unauthorized) return StiDbErrorCategory.Authorization;
                if (s == System.Net.HttpStatusCode.Forbidden) return StiDbErrorCategory.PermissionDenied;
                if (s == System.Net.HttpStatusCode.NotFound) return StiDbErrorCategory.ObjectNotFound;
                if (s == System.Net.HttpStatusCode.RequestTimeout) return StiDbErrorCategory.Timeout;
                if (s == (System.Net.HttpStatusCode)429) return StiDbErrorCategory.Throttled;
                if ((int)s.Value >= 500) return StiDbErrorCategory.ServerError;
                return StiDbErrorCategory.ClientError;
            }
        }

        /// <summary>
        /// Classifies IBM DB2 exceptions from the first entry of their Errors collection. A listed
        /// native error number overrides the SQLSTATE class.
        /// </summary>
        public sealed class Db2Analyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// A native code that parses and is listed wins. Otherwise the SQLSTATE class decides,
            /// and with neither the result is ServerError. Example: NativeError "-204" gives
            /// ObjectNotFound whatever SQLState says. NativeError "-999" with SQLState "08001"
            /// takes the default branch and gives Connectivity.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                // Both DB2 provider type names are accepted. Any other type is rejected before
                // reflection runs.
                if (name == "IBM.Data.DB2.DB2Exception" || name == "IBM.Data.DB2.Core.DB2Exception")
                {
                    string sqlState = null;
                    string nativeError = null;

                    var errorsProp = ex.GetType().GetProperty("Errors");
                    // The "as" cast yields null for a missing property or a non-enumerable value,
                    // and the loop is then skipped.
                    var errors = errorsProp != null ? errorsProp.GetValue(ex, null) as System.Collections.IEnumerable : null;
                    if (errors != null)
                    {
                        // Only the first error is read: the unconditional break ends the loop
                        // after one pass. An empty collection leaves both values null.
                        foreach (var e in errors)
                        {
                            // Both spellings are tried because GetProperty matches names
                            // case-sensitively. SQLState is preferred when both exist.
                            var sqlStateProp = e.GetType().GetProperty("SQLState") ?? e.GetType().GetProperty("SqlState");
                            if (sqlStateProp != null) sqlState = System.Convert.ToString(sqlStateProp.GetValue(e, null));
                            var nativeProp = e.GetType().GetProperty("NativeError");
                            if (nativeProp != null) nativeError = System.Convert.ToString(nativeProp.GetValue(e, null));
                            break;
                        }
                    }

                    // Computed before the native switch and recomputed in its default branch. An
                    // unlisted native code therefore ends with exactly the SQLSTATE result.
                    var category = MapSqlState(sqlState);
                    // TryParse returns false for null or non-numeric text, which sends control to
                    // the SQLSTATE-only path.
                    if (int.TryParse(nativeError, out int code))
                    {
                        switch (code)
                        {
                            case -7:
                            case -84:
                            case -104:
                            case -109:
                            case -110:
                            case -117:
                            case -119:
                            case -121:
                            case -208:
                                category = StiDbErrorCategory.Syntax;
                                break;
                            case -204:
                            case -205:
                            case -206:
                                category = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case -115:
                            case -302:
                            case -303:
                            case -304:
                            case -305:
                            case -311:
                            case -330:
                            case -404:
                            case -413:
                            case -420:
                            case -16002:
                                category = StiDbErrorCategory.TypeMismatch;
                                break;
                            case -1336:
                            case -1403:
                                category = StiDbErrorCategory.Authorization;
                                break;
                            case -407:
                            case -530:
                            case -531:
                            case -532:
                            case -545:
                            case -803:
                                category = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case -551:
                            case -552:
                            case -553:
                                category = StiDbErrorCategory.PermissionDenied;
                                break;
                            // The two codes in this group are the only ones that give Deadlock in
                            // the DB2 table.
                            case -911:
                            case -913:
                                category = StiDbErrorCategory.Deadlock;
                                break;
                            case -904:
                            case -964:
                            case -1585:
                                category = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case -670:
                            case -20478:
                            case -30020:
                            case -30040:
                            case -30061:
                                category = StiDbErrorCategory.ClientError;
                                break;
                            case -1224:
                            case -30080:
                            case -30081:
                            case -30082:
                                category = StiDbErrorCategory.Connectivity;
                                break;
                            case -668:
                            case -805:
                            case -818:
                            case -1035:
                            case -1494:
                            case -30000:
                                category = StiDbErrorCategory.ServerError;
                                break;
                            default:
                                category = MapSqlState(sqlState);
                                break;
                        }
                    }
                    else
                    {
                        category = MapSqlState(sqlState);
                    }

                    info = new StiDbErrorInfo(category, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Uses the first two characters as the class, or the whole string when it is shorter.
            /// Example: "42704" → "42" → Syntax; "2" → "2" → ServerError; null or empty →
            /// ServerError.
            /// </summary>
            private static StiDbErrorCategory MapSqlState(string s)
            {
                if (string.IsNullOrEmpty(s)) return StiDbErrorCategory.ServerError;
                string state = s.Substring(0, System.Math.Min(2, s.Length));
                switch (state)
                {
                    case "02":
                        return StiDbErrorCategory.ObjectNotFound;
                    case "07":
                    case "26":
                    case "42":
                        return StiDbErrorCategory.Syntax;
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "0A":
                    case "24":
                    case "34":
                    case "51":
                    case "53":
                        return StiDbErrorCategory.ClientError;
                    case "21":
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                    case "44":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "25":
                    case "2D":
                    case "40":
                        return StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "54":
                    case "57":
                        return StiDbErrorCategory.ResourceExhausted;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }
        }

        /// <summary>
        /// Claims StiDataAdapterNotFoundException and its subclasses through an "is" test and
        /// reports DriverNotFound. It inspects nothing else about the exception.
        /// </summary>
        public sealed class DriverNotFoundAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (!(ex is StiDataAdapterNotFoundException))
                {
                    return false;
                }

                info = new StiDbErrorInfo(StiDbErrorCategory.DriverNotFound, ex);
                return true;
            }
        }

        /// <summary>
        /// Claims every exception whose type name starts with "DuckDB." and classifies it from the
        /// message alone.
        /// </summary>
        public sealed class DuckDbAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                // A null FullName is rejected before StartsWith is called on it.
                if (name == null || !name.StartsWith("DuckDB."))
                {
                    return false;
                }

                string msg = ex.Message ?? string.Empty;
                // There is no code to read, so the message mapper alone decides, and every claimed
                // exception gets a category.
                StiDbErrorCategory cat = MapByMessage(msg);
                info = new StiDbErrorInfo(cat, ex);
                return true;
            }

            /// <summary>
            /// Runs ordinal, case-insensitive tests in a fixed order, and the first hit wins.
            /// Example: a message containing both "Catalog Error" and "Conversion Error" is
            /// ObjectNotFound, because the catalog test runs before the binder and conversion test.
            /// "Cannot open" is classed with IO errors as Connectivity.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string msg)
            {
                if (msg.IndexOf("Parser Error", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("syntax error", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.Syntax;
                if (msg.IndexOf("Catalog Error", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("does not exist", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.ObjectNotFound;
                if (msg.IndexOf("Binder Error", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("Conversion Error", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("Type mismatch", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.TypeMismatch;
                if (msg.IndexOf("Constraint Error", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.ConstraintViolation;
                if (msg.IndexOf("Permission", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("Access denied", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.PermissionDenied;
                if (msg.IndexOf("IO Error", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    msg.IndexOf("Cannot open", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.Connectivity;
                if (msg.IndexOf("Out of Memory", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.ResourceExhausted;
                if (msg.IndexOf("timeout", System.StringComparison.OrdinalIgnoreCase) >= 0)
                    return StiDbErrorCategory.Timeout;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies FbException by a native code and falls back to the SQLSTATE class. The code
        /// is taken from ErrorCode and replaced by the first Errors entry's Number when that is
        /// non-zero.
        /// </summary>
        public sealed class FirebirdAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "FirebirdSql.Data.FirebirdClient.FbException")
                {
                    string sqlState = null;
                    // SQLSTATE is tried before SqlState, because property lookup is
                    // case-sensitive.
                    var stateProp = ex.GetType().GetProperty("SQLSTATE") ?? ex.GetType().GetProperty("SqlState");
                    if (stateProp != null) sqlState = System.Convert.ToString(stateProp.GetValue(ex, null));

                    string nativeCode = null;
                    var codeProp = ex.GetType().GetProperty("ErrorCode");
                    if (codeProp != null) nativeCode = System.Convert.ToString(codeProp.GetValue(ex, null));

                    int code;
                    // A failed parse leaves code at 0. Zero is the value that later routes to the
                    // SQLSTATE mapping, so the TryParse return value is not needed.
                    int.TryParse(nativeCode, out code);

                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    var errsProp = ex.GetType().GetProperty("Errors");
                    if (errsProp != null)
                    {
                        var errs = errsProp.GetValue(ex, null) as System.Collections.IEnumerable;
                        if (errs != null)
                        {
                            // Only the first error entry is examined, because of the unconditional
                            // break. A zero Number keeps the value parsed from ErrorCode; a
                            // non-zero one replaces it.
                            foreach (var e in errs)
                            {
                                var numProp = e.GetType().GetProperty("Number");
                                if (numProp != null)
                                {
                                    // Convert.ToInt32 of a null value yields 0, so a null Number
                                    // leaves the earlier code in place.
                                    int num = System.Convert.ToInt32(numProp.GetValue(e, null));
                                    if (num != 0)
                                    {
                                        code = num;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    // Zero means no usable code from either source, and the SQLSTATE class decides
                    // instead.
                    if (code != 0)
                    {
                        switch (code)
                        {
                            case 335544344:
                            case 335544745:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 335544352:
                            case 335544457:
                            case 335544790:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 335544375:
                            case 335544472:
                            case 335544721:
                            case 335544726:
                            case 335544734:
                            case 335544735:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 335544351:
                            case 335544373:
                            case 335544461:
                            case 335544569:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 335544348:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            case 335544321:
                            case 335544334:
                            case 335544347:
                            case 335544349:
                            case 335544779:
                            case 335544858:
                            case 335544864:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 335544380:
                            case 335544590:
                            case 335544591:
                            case 335544634:
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case 335544466:
                            case 335544558:
                            case 335544665:
                            case 335544838:
                            case 335544839:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 335544336:
                            case 335544345:
                            case 335544510:
                            case 335544878:
                                cat = StiDbErrorCategory.Deadlock;
                                break;
                            case 335544459:
                            case 335544517:
                            case 335544625:
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case 335544323:
                            case 335544355:
                            case 335544379:
                            case 335544798:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 335544506:
                            case 335544842:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            // Codes missing from the table fall back to the SQLSTATE class, the
                            // same as when no code was found.
                            default:
                                cat = MapBySqlState(sqlState);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapBySqlState(sqlState);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Two-character class lookup, similar to the DB2 mapper, but with its own table. HY
            /// maps to ClientError, and classes such as 0A, 26, 2D, 34, 53, 54 and 57 have no case
            /// and give ServerError. Example: "HY000" → ClientError; "57014" → ServerError.
            /// </summary>
            private static StiDbErrorCategory MapBySqlState(string s)
            {
                if (string.IsNullOrEmpty(s)) return StiDbErrorCategory.ServerError;
                // Math.Min keeps Substring within range for one-character states, which then match
                // no case.
                string state = s.Substring(0, System.Math.Min(2, s.Length));
                switch (state)
                {
                    case "02":
                        return StiDbErrorCategory.ObjectNotFound;
                    case "07":
                    case "42":
                        return StiDbErrorCategory.Syntax;
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "21":
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                    case "44":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "24":
                    case "HY":
                        return StiDbErrorCategory.ClientError;
                    case "25":
                    case "40":
                        return StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }
        }
        /// <summary>
        /// Fallback classifier that ignores the exception type and tests only the message against
        /// nine regexes. It returns false when none matches, so it claims only messages with a
        /// recognisable keyword.
        /// </summary>
        public sealed class GenericKeywordAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Tests run in a fixed order, and the first match decides. A message containing both
            /// "syntax" and "permission" is Syntax. The alternatives are unanchored, so numeric
            /// tokens match as substrings anywhere in the message. Example: "error 2627" and "code
            /// 12627" both match RxUnique.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                // A null message becomes empty, which no pattern matches, so the method returns
                // false.
                string msg = ex.Message ?? string.Empty;

                if (RxSyntax.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.Syntax, ex); return true; }
                if (RxPerm.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.PermissionDenied, ex); return true; }
                if (RxAuth.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.Authorization, ex); return true; }
                if (RxTimeout.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.Timeout, ex); return true; }
                if (RxDeadlock.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.Deadlock, ex); return true; }
                if (RxUnique.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.ConstraintViolation, ex); return true; }
                if (RxFk.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.ConstraintViolation, ex); return true; }
                if (RxNotFound.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.ObjectNotFound, ex); return true; }
                if (RxType.IsMatch(msg)) { info = new StiDbErrorInfo(StiDbErrorCategory.TypeMismatch, ex); return true; }
                return false;
            }
            /// <summary>
            /// Matches "syntax" anywhere, ignoring case. It is checked first, so it outranks every
            /// other category.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxSyntax =
            new System.Text.RegularExpressions.Regex("syntax",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Tested before RxAuth, so "authentication failed: access denied" becomes
            /// PermissionDenied.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxPerm =
                new System.Text.RegularExpressions.Regex("permission|not authorized|forbidden|access denied",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Matches login failed, authentication or invalid credentials.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxAuth =
                new System.Text.RegularExpressions.Regex("login failed|authentication|invalid credentials",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Tested before the deadlock and constraint patterns, so "deadlock timeout" becomes
            /// Timeout.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxTimeout =
                new System.Text.RegularExpressions.Regex("timeout|timed out",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Matches the word deadlock or the token 40P01 as literal text, ignoring case.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxDeadlock =
                new System.Text.RegularExpressions.Regex("deadlock|40P01",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Unique and foreign-key patterns both yield ConstraintViolation. Unique is tested
            /// first, and the result is the same either way.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxUnique =
                new System.Text.RegularExpressions.Regex("unique|duplicate key|violates unique|2627|2601|23505|1062",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Matches foreign-key wording or the listed numeric tokens, anywhere in the text.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxFk =
                new System.Text.RegularExpressions.Regex("foreign key|violates foreign key|547|23503",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// Runs after both constraint patterns. A message mentioning a duplicate key and "does
            /// not exist" is therefore ConstraintViolation.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxNotFound =
                new System.Text.RegularExpressions.Regex("does not exist|unknown table|invalid object name|1146|208|42P01|00942",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// The last test. A message that matches nothing up to and including this pattern
            /// leaves info null.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxType =
                new System.Text.RegularExpressions.Regex("type mismatch|cannot convert|invalid cast|22P02|245|1366",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        /// <summary>
        /// Classifies GraphQL HTTP request exceptions of two named types from the message first and
        /// the StatusCode property second.
        /// </summary>
        public sealed class GraphQlAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Keyword branches run in order, and the first hit decides; no hit falls to
            /// MapByHttpStatus. Any ClientError, whether from a keyword or from the status, is then
            /// recomputed from the status. Example: "variable $id required" with status 500 ends as
            /// ServerError, and with no status it also ends as ServerError.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "GraphQL.Client.Http.GraphQLHttpRequestException" ||
                    name == "GraphQL.Client.Abstractions.GraphQLHttpRequestException")
                {
                    System.Net.HttpStatusCode? code = null;
                    var codeProp = ex.GetType().GetProperty("StatusCode");
                    if (codeProp != null)
                    {
                        // The boxed enum is unboxed into HttpStatusCode?. A null value makes
                        // MapByHttpStatus return ServerError.
                        code = (System.Net.HttpStatusCode?)codeProp.GetValue(ex, null);
                    }

                    string msg = ex.Message ?? string.Empty;
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    string lowerMsg = msg.ToLowerInvariant();
                    // The first list contains the bare word "expected", which also occurs inside
                    // "unexpected". Any message with that word becomes Syntax before the later
                    // tests run.
                    if (lowerMsg.ContainsAny(new[] { "syntax error", "unexpected", "expected" })) cat = StiDbErrorCategory.Syntax;
                    else if (lowerMsg.Contains("field") && lowerMsg.Contains("doesn't exist")) cat = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.ContainsAny(new[] { "cannot query field", "unknown field" })) cat = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.ContainsAny(new[] { "cannot return null", "non-nullable field" })) cat = StiDbErrorCategory.ConstraintViolation;
                    else if (lowerMsg.Contains("variable") && (lowerMsg.Contains("not provided") || lowerMsg.Contains("required"))) cat = StiDbErrorCategory.ClientError;
                    else if (lowerMsg.Contains("type mismatch") || lowerMsg.Contains("invalid type")) cat = StiDbErrorCategory.TypeMismatch;
                    else if (lowerMsg.Contains("fragment") && (lowerMsg.Contains("not found") || lowerMsg.Contains("undefined"))) cat = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("directive") && lowerMsg.Contains("unknown")) cat = StiDbErrorCategory.ObjectNotFound;
                    else if (lowerMsg.Contains("introspection")) cat = StiDbErrorCategory.PermissionDenied;
                    else if (lowerMsg.Contains("depth") || lowerMsg.Contains("complexity") || lowerMsg.Contains("too complex")) cat = StiDbErrorCategory.ResourceExhausted;
                    else if (lowerMsg.Contains("timeout") || lowerMsg.Contains("timed out")) cat = StiDbErrorCategory.Timeout;
                    else if (lowerMsg.ContainsAny(new[] { "authentication", "unauthenticated" })) cat = StiDbErrorCategory.Authorization;
                    else if (lowerMsg.ContainsAny(new[] { "forbidden", "unauthorized", "access denied" })) cat = StiDbErrorCategory.PermissionDenied;
                    else if (lowerMsg.ContainsAny(new[] { "rate limit", "throttle" })) cat = StiDbErrorCategory.Throttled;
                    else if (lowerMsg.Contains("subscription") && lowerMsg.Contains("not supported")) cat = StiDbErrorCategory.ClientError;
                    else if (lowerMsg.Contains("batch") && lowerMsg.Contains("not supported")) cat = StiDbErrorCategory.ClientError;
                    else if (lowerMsg.Contains("persisted") && lowerMsg.Contains("not found")) cat = StiDbErrorCategory.ObjectNotFound;
                    else
                    {
                        // No keyword matched, so the status alone decides.
                        cat = MapByHttpStatus(code, msg);
                    }

                    // Second pass. Only ClientError is recomputed, and other keyword results stand
                    // even when the status points elsewhere.
                    if (cat == StiDbErrorCategory.ClientError)
                    {
                        cat = MapByHttpStatus(code, msg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// A null status gives ServerError. Named statuses map one to one: PaymentRequired is
            /// treated as PermissionDenied and GatewayTimeout as Timeout. Values not listed split
            /// at 500 into ServerError and ClientError.
            /// </summary>
            private static StiDbErrorCategory MapByHttpStatus(System.Net.HttpStatusCode? s, string msg)
            {
                if (!s.HasValue) return StiDbErrorCategory.ServerError;
                switch (s.Value)
                {
                    case System.Net.HttpStatusCode.BadRequest:
                        // For a 400, syntax or parse in the raw message gives Syntax. Every other
                        // 400 is ClientError, whether or not it mentions validation.
                        if (msg.IndexOf("syntax", System.StringComparison.OrdinalIgnoreCase) >= 0 || msg.IndexOf("parse", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.Syntax;
                        if (msg.IndexOf("validation", System.StringComparison.OrdinalIgnoreCase) >= 0) return StiDbErrorCategory.ClientError;
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.Unauthorized:
                        return StiDbErrorCategory.Authorization;
                    case System.Net.HttpStatusCode.PaymentRequired:
                        return StiDbErrorCategory.PermissionDenied;
                    case System.Net.HttpStatusCode.Forbidden:
                        return StiDbErrorCategory.PermissionDenied;
                    case System.Net.HttpStatusCode.NotFound:
                        return StiDbErrorCategory.ObjectNotFound;
                    case System.Net.HttpStatusCode.MethodNotAllowed:
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.NotAcceptable:
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.RequestTimeout:
                        return StiDbErrorCategory.Timeout;
                    case System.Net.HttpStatusCode.Conflict:
                        return StiDbErrorCategory.ConstraintViolation;
                    case System.Net.HttpStatusCode.Gone:
                        return StiDbErrorCategory.ObjectNotFound;
                    case System.Net.HttpStatusCode.LengthRequired:
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.PreconditionFailed:
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.RequestEntityTooLarge:
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.UnsupportedMediaType:
                        return StiDbErrorCategory.ClientError;
                    case (System.Net.HttpStatusCode)429:
                        return StiDbErrorCategory.Throttled;
                    case System.Net.HttpStatusCode.InternalServerError:
                        return StiDbErrorCategory.ServerError;
                    case System.Net.HttpStatusCode.NotImplemented:
                        return StiDbErrorCategory.ClientError;
                    case System.Net.HttpStatusCode.BadGateway:
                        return StiDbErrorCategory.ServerError;
                    case System.Net.HttpStatusCode.ServiceUnavailable:
                        return StiDbErrorCategory.ServerError;
                    case System.Net.HttpStatusCode.GatewayTimeout:
                        return StiDbErrorCategory.Timeout;
                    case System.Net.HttpStatusCode.HttpVersionNotSupported:
                        return StiDbErrorCategory.ClientError;
                    default:
                        if ((int)s.Value >= 500) return StiDbErrorCategory.ServerError;
                        return StiDbErrorCategory.ClientError;
                }
            }
        }

        /// <summary>
        /// Classifies Sap.Data.Hana.HanaException by a native code from ErrorCode or HanaErrorCode.
        /// Many codes are refined by message keywords, and a missing code falls back to keyword
        /// mapping.
        /// </summary>
        public sealed class HanaAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Several codes are split further by message text. Example: code 131 with duplicate →
            /// ConstraintViolation, with deadlock → Deadlock, otherwise TransactionAborted. A zero
            /// or unparsable code goes straight to MapByMessage.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "Sap.Data.Hana.HanaException")
                {
                    string nativeCode = null;
                    // ErrorCode is preferred, and HanaErrorCode is used only when ErrorCode does
                    // not exist.
                    var codeProp = ex.GetType().GetProperty("ErrorCode") ?? ex.GetType().GetProperty("HanaErrorCode");
                    if (codeProp != null) nativeCode = System.Convert.ToString(codeProp.GetValue(ex, null));

                    int code;
                    // A parse failure leaves code 0, which routes to MapByMessage.
                    int.TryParse(nativeCode, out code);

                    string msg = ex.Message ?? string.Empty;
                    // Lowercased once here and reused by every keyword split below and by
                    // MapByMessage, which expects lowercase input.
                    string lowerMsg = msg.ToLowerInvariant();

                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    if (code != 0)
                    {
                        switch (code)
                        {
                            case 1:
                            case 2:
                            case 17:
                            case 1002:
                            case 1034:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 7:
                                cat = lowerMsg.Contains("transaction") ? StiDbErrorCategory.TransactionAborted : StiDbErrorCategory.Connectivity;
                                break;
                            // Code 10 without any of the listed keywords keeps the ServerError
                            // default; MapByMessage is not used. The word "result" alone is enough
                            // for ResourceExhausted.
                            case 10:
                                if (lowerMsg.ContainsAny(new[] { "authentication", "login", "password" })) cat = StiDbErrorCategory.Authorization;
                                else if (lowerMsg.Contains("check constraint")) cat = StiDbErrorCategory.ConstraintViolation;
                                else if (lowerMsg.ContainsAny(new[] { "too many", "result" })) cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 129:
                            case 130:
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case 131:
                                if (lowerMsg.ContainsAny(new[] { "unique", "duplicate" })) cat = StiDbErrorCategory.ConstraintViolation;
                                else if (lowerMsg.Contains("deadlock")) cat = StiDbErrorCategory.Deadlock;
                                else cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case 133:
                            case 146:
                                cat = StiDbErrorCategory.Deadlock;
                                break;
                            case 256:
                            case 257:
                            case 261:
                            case 262:
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case 258:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 259:
                                // Code 259 is Syntax only when parse or syntax appears; otherwise
                                // it is ObjectNotFound.
                                cat = lowerMsg.ContainsAny(new[] { "parse", "syntax" }) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.ObjectNotFound;
                                break;
                            // Not-null wording is checked first, then column or table; anything
                            // else under code 260 is Syntax.
                            case 260:
                                if (lowerMsg.ContainsAny(new[] { "not null", "null value" })) cat = StiDbErrorCategory.ConstraintViolation;
                                else if (lowerMsg.ContainsAny(new[] { "column", "table" })) cat = StiDbErrorCategory.ObjectNotFound;
                                else cat = StiDbErrorCategory.Syntax;
                                break;
                            case 270:
                            case 321:
                            case 328:
                            case 1239:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 288:
                            case 289:
                                cat = lowerMsg.Contains("function") ? StiDbErrorCategory.Syntax : StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 301:
                                cat = lowerMsg.ContainsAny(new[] { "duplicate", "unique" }) ? StiDbErrorCategory.ConstraintViolation : StiDbErrorCategory.TypeMismatch;
                                break;
                            case 302:
                            case 304:
                            case 1281:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 362:
                            case 461:
                            case 462:
                            case 463:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 397:
                                cat = lowerMsg.ContainsAny(new[] { "privilege", "authorization" }) ? StiDbErrorCategory.PermissionDenied : StiDbErrorCategory.ObjectNotFound;
                                break;
                            // Code 414 is Connectivity for encryption, ssl or tls wording and
                            // Authorization otherwise.
                            case 414:
                                cat = lowerMsg.ContainsAny(new[] { "encryption", "ssl", "tls" }) ? StiDbErrorCategory.Connectivity : StiDbErrorCategory.Authorization;
                                break;
                            case 415:
                            case 416:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 423:
                                cat = lowerMsg.Contains("constraint") ? StiDbErrorCategory.ConstraintViolation : StiDbErrorCategory.Connectivity;
                                break;
                            case 1000:
                                cat = lowerMsg.ContainsAny(new[] { "connection", "memory" }) ? StiDbErrorCategory.ResourceExhausted : StiDbErrorCategory.ServerError;
                                break;
                            case 1001:
                            case 2048:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            // The timeout test comes first, so "connection timeout" is Timeout
                            // here. With none of the listed words, this code defaults to
                            // TypeMismatch, not ServerError.
                            case 1033:
                                if (lowerMsg.Contains("timeout")) cat = StiDbErrorCategory.Timeout;
                                else if (lowerMsg.ContainsAny(new[] { "connect", "host", "database", "unavailable", "session", "ssl", "tls", "encryption" })) cat = StiDbErrorCategory.Connectivity;
                                else if (lowerMsg.Contains("lob")) cat = StiDbErrorCategory.ClientError;
                                else if (lowerMsg.ContainsAny(new[] { "disk", "connection limit" })) cat = StiDbErrorCategory.ResourceExhausted;
                                else cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            // Nested conditional: lock outranks timeout, so "lock wait timeout" is
                            // Deadlock. With neither word the result is ResourceExhausted.
                            case 1205:
                                cat = lowerMsg.Contains("lock") ? StiDbErrorCategory.Deadlock : lowerMsg.Contains("timeout") ? StiDbErrorCategory.Timeout : StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 1299:
                                cat = lowerMsg.Contains("null") ? StiDbErrorCategory.ConstraintViolation : StiDbErrorCategory.TypeMismatch;
                                break;
                            case 2000:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 2033:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            case 10807:
                                cat = lowerMsg.Contains("statement") ? StiDbErrorCategory.Timeout : StiDbErrorCategory.Connectivity;
                                break;
                            // Codes missing from the table use the same keyword mapping as a
                            // missing code.
                            default:
                                cat = MapByMessage(lowerMsg);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByMessage(lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Expects lowercased text. The tests run authorization, permission, timeout,
            /// connectivity, syntax, object, type, constraint, deadlock, memory and transaction,
            /// and the first hit wins. Example: "deadlock detected, transaction rolled back" is
            /// Deadlock, because the deadlock list is checked before the transaction test.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.ContainsAny(new[] { "authentication", "invalid user", "user/password", "password expired", "user is locked" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "insufficient privilege", "not authorized", "authorization failed" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out", "lock wait timeout" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.ContainsAny(new[] { "could not connect", "host unknown", "connection refused", "network error", "communication error", "connection lost", "connection failed" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "syntax error", "invalid identifier", "parse error", "invalid sql" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "object not found", "table not found", "invalid table name", "unknown object", "schema not found", "column not found", "invalid column name" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.ContainsAny(new[] { "type mismatch", "data type", "conversion error", "invalid date" })) return StiDbErrorCategory.TypeMismatch;
                if (lowerMsg.ContainsAny(new[] { "unique constraint", "duplicate key", "foreign key", "referential integrity" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "deadlock", "lock conflict" })) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "out of memory", "insufficient memory" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.Contains("transaction") && lowerMsg.ContainsAny(new[] { "aborted", "rolled back" })) return StiDbErrorCategory.TransactionAborted;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Claims any exception type whose name starts with MongoDB.Driver. It classifies by a
        /// numeric code first, then by the exception's short type name and message.
        /// </summary>
        public sealed class MongoAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Captures digits after "code" followed by any mix of colons and whitespace, ignoring
            /// case and without a word boundary. Example: "failed with code 11000" captures 11000,
            /// and "errorCode:50" captures 50.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex CodePattern =
                new System.Text.RegularExpressions.Regex("code[:\\s]*(\\d+)",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            /// <summary>
            /// A Code property, when present and non-null, overrides any code scraped from the
            /// message. A code that is missing, non-numeric or 0 sends control to
            /// MapByExceptionName.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name != null && name.StartsWith("MongoDB.Driver"))
                {
                    // The short type name, without namespace, which MapByExceptionName searches
                    // for Authentication, Connection, Timeout and similar fragments.
                    string typeName = ex.GetType().Name;
                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    string code = null;
                    var match = CodePattern.Match(msg);
                    if (match.Success) code = match.Groups[1].Value;

                    var codeProp = ex.GetType().GetProperty("Code");
                    if (codeProp != null)
                    {
                        object v = codeProp.GetValue(ex, null);
                        // The value is converted to text, so both sources go through the same
                        // int.TryParse step below.
                        if (v != null) code = v.ToString();
                    }

                    int numCode;
                    // Null or non-numeric text fails TryParse, and numCode becomes 0, the "no
                    // code" marker.
                    if (!int.TryParse(code, out numCode))
                        numCode = 0;

                    if (numCode != 0)
                    {
                        switch (numCode)
                        {
                            case 9:
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case 2:
                            case 14:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 6:
                            case 89:
                            case 133:
                            case 134:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 11:
                            case 13:
                            case 18:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 50:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case 59:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            case 26:
                            case 27:
                            case 43:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 48:
                            case 11000:
                            case 11001:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 64:
                            case 79:
                            case 100:
                            case 244:
                            case 251:
                            case 256:
                            case 257:
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case 61:
                            case 72:
                            case 86:
                            case 150:
                            case 189:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 11601:
                            case 11602:
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            // Unlisted numeric codes use the same name-and-message mapping as a
                            // missing code.
                            default:
                                cat = MapByExceptionName(typeName, lowerMsg);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByExceptionName(typeName, lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Name tests use OrdinalIgnoreCase and alternate with message tests; the earliest
            /// matching category wins. Example: a type named with Connection whose message says
            /// "timed out" is Connectivity, because the connection test runs before the timeout
            /// test. Any message containing "connection" becomes Connectivity for the same reason.
            /// </summary>
            private static StiDbErrorCategory MapByExceptionName(string name, string lowerMsg)
            {
                if (name.IndexOf("Authentication", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    lowerMsg.ContainsAny(new[] { "authentication failed", "auth failed", "bad auth" })) return StiDbErrorCategory.Authorization;
                if (name.IndexOf("Connection", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    lowerMsg.ContainsAny(new[] { "connection", "no server", "host unreachable", "network error" })) return StiDbErrorCategory.Connectivity;
                if (name.IndexOf("Timeout", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    lowerMsg.ContainsAny(new[] { "timeout", "timed out", "exceeded time limit" })) return StiDbErrorCategory.Timeout;
                if (name.IndexOf("WriteConcern", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    lowerMsg.ContainsAny(new[] { "write concern", "waiting for replication" })) return StiDbErrorCategory.TransactionAborted;
                // Bulk-write types give ConstraintViolation only when the message carries a
                // duplicate-key marker, and TransactionAborted otherwise.
                if (name.IndexOf("BulkWrite", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    name.IndexOf("MongoBulk", System.StringComparison.OrdinalIgnoreCase) >= 0) return lowerMsg.ContainsAny(new[] { "duplicate key", "e11000" }) ? StiDbErrorCategory.ConstraintViolation : StiDbErrorCategory.TransactionAborted;
                // Type names containing Command get their own sub-mapping. Every path inside
                // returns, so the generic message tests below are never applied to them.
                if (name.IndexOf("Command", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    name.IndexOf("MongoCommand", System.StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    if (lowerMsg.Contains("namespace") && lowerMsg.Contains("not found")) return StiDbErrorCategory.ObjectNotFound;
                    if (lowerMsg.Contains("index") && lowerMsg.Contains("not found")) return StiDbErrorCategory.ObjectNotFound;
                    if (lowerMsg.ContainsAny(new[] { "unauthorized", "not authorized" })) return StiDbErrorCategory.PermissionDenied;
                    if (lowerMsg.ContainsAny(new[] { "duplicate key", "e11000" })) return StiDbErrorCategory.ConstraintViolation;
                    return StiDbErrorCategory.ServerError;
                }
                // Query or cursor type names end here: "cursor not found" gives ObjectNotFound,
                // and everything else gives ClientError.
                if (name.IndexOf("Query", System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    name.IndexOf("Cursor", System.StringComparison.OrdinalIgnoreCase) >= 0) return lowerMsg.Contains("cursor not found") ? StiDbErrorCategory.ObjectNotFound : StiDbErrorCategory.ClientError;
                if (lowerMsg.ContainsAny(new[] { "duplicate key", "e11000", "e11001" })) return StiDbErrorCategory.ConstraintViolation;
                // Every not-found or does-not-exist message returns ObjectNotFound. The inner
                // collection and index tests lead to the same result as the final return.
                if (lowerMsg.ContainsAny(new[] { "not found", "does not exist" }))
                {
                    if (lowerMsg.ContainsAny(new[] { "collection", "database", "namespace" })) return StiDbErrorCategory.ObjectNotFound;
                    if (lowerMsg.Contains("index")) return StiDbErrorCategory.ObjectNotFound;
                    return StiDbErrorCategory.ObjectNotFound;
                }
                if (lowerMsg.ContainsAny(new[] { "unauthorized", "not authorized", "permission denied" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "parse error", "failed to parse", "syntax error", "invalid query" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "type mismatch", "bad value", "wrong type" })) return StiDbErrorCategory.TypeMismatch;
                if (lowerMsg.Contains("transaction") && lowerMsg.ContainsAny(new[] { "aborted", "expired", "failed" })) return StiDbErrorCategory.TransactionAborted;
                if (lowerMsg.ContainsAny(new[] { "shutdown", "interrupted" })) return StiDbErrorCategory.Canceled;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies MySql.Data.MySqlClient.MySqlException by its integer Number. Message keywords
        /// are used only for numbers outside the table.
        /// </summary>
        public sealed class MySqlAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "MySql.Data.MySqlClient.MySqlException")
                {
                    var numberProp = ex.GetType().GetProperty("Number");
                    // Without a Number property the exception is not claimed: false is returned
                    // even though the type name matched.
                    if (numberProp == null) return false;
                    // Convert.ToInt32 of a null value gives 0, which matches no case and goes to
                    // the keyword default.
                    int number = System.Convert.ToInt32(numberProp.GetValue(ex, null));
                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    switch (number)
                    {
                        case 1021:
                        case 1030:
                        case 1040:
                        case 1041:
                        case 1114:
                            cat = StiDbErrorCategory.ResourceExhausted;
                            break;
                        case 1053:
                        case 1317:
                            cat = StiDbErrorCategory.Canceled;
                            break;
                        case 1180:
                        case 1568:
                            cat = StiDbErrorCategory.TransactionAborted;
                            break;
                        case 1042:
                        case 2002:
                        case 2003:
                        case 2005:
                        case 2006:
                        case 2013:
                        case 2024:
                            cat = StiDbErrorCategory.Connectivity;
                            break;
                        case 1044:
                        case 1045:
                            cat = StiDbErrorCategory.Authorization;
                            break;
                        case 1142:
                        case 1143:
                        case 1227:
                        case 1370:
                            cat = StiDbErrorCategory.PermissionDenied;
                            break;
                        case 1022:
                        case 1048:
                        case 1050:
                        case 1062:
                        case 1216:
                        case 1217:
                        case 1451:
                        case 1452:
                            cat = StiDbErrorCategory.ConstraintViolation;
                            break;
                        case 1049:
                        case 1051:
                        case 1054:
                        case 1091:
                        case 1146:
                        case 1305:
                        case 1449:
                            cat = StiDbErrorCategory.ObjectNotFound;
                            break;
                        case 1064:
                        case 1065:
                        case 1149:
                            cat = StiDbErrorCategory.Syntax;
                            break;
                        case 1241:
                        case 1242:
                        case 1264:
                        case 1265:
                        case 1292:
                        case 1366:
                        case 1406:
                        case 1411:
                            cat = StiDbErrorCategory.TypeMismatch;
                            break;
                        case 1213:
                            cat = StiDbErrorCategory.Deadlock;
                            break;
                        case 1205:
                        case 1969:
                        case 3024:
                            cat = StiDbErrorCategory.Timeout;
                            break;
                        case 1115:
                        case 1210:
                        case 1243:
                        case 1253:
                        case 1273:
                        case 1318:
                        case 1582:
                            cat = StiDbErrorCategory.ClientError;
                            break;
                        // Keyword order is timeout, deadlock, connection, syntax. With none of
                        // them the category stays ServerError. The "connect" test also matches
                        // "connection", so both spellings land in Connectivity.
                        default:
                            if (lowerMsg.Contains("timeout")) cat = StiDbErrorCategory.Timeout;
                            else if (lowerMsg.Contains("deadlock")) cat = StiDbErrorCategory.Deadlock;
                            else if (lowerMsg.Contains("connection") || lowerMsg.Contains("connect")) cat = StiDbErrorCategory.Connectivity;
                            else if (lowerMsg.Contains("syntax")) cat = StiDbErrorCategory.Syntax;
                            break;
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Claims SocketException and its subclasses through an "is" test and reports Connectivity
        /// without reading any error code.
        /// </summary>
        public sealed class NetworkAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex is System.Net.Sockets.SocketException)
                {
                    info = new StiDbErrorInfo(StiDbErrorCategory.Connectivity, ex);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Classifies OData client exceptions of four named types by an integer StatusCode
        /// property, falling back to message keywords.
        /// </summary>
        public sealed class ODataAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// When a status is present, known codes map directly and a 400 is refined by message.
            /// Other codes split at 500 and 400, and a value below 400 such as 302 keeps
            /// ServerError. Without a status, the message mapper decides, and its fallback is
            /// ClientError.
            /// </summary>
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "System.Data.Services.Client.DataServiceQueryException" ||
                    name == "System.Data.Services.Client.DataServiceClientException" ||
                    name == "Microsoft.OData.Client.DataServiceQueryException" ||
                    name == "Microsoft.OData.Client.DataServiceClientException")
                {
                    int? code = null;
                    var codeProp = ex.GetType().GetProperty("StatusCode");
                    // Convert.ChangeType converts the boxed value to int. The cast to int? lets
                    // HasValue tell an absent property apart from a real status.
                    if (codeProp != null) code = (int?)System.Convert.ChangeType(codeProp.GetValue(ex, null), typeof(int));

                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    if (code.HasValue)
                    {
                        switch (code.Value)
                        {
                            case 400:
                                cat = StiDbErrorCategory.ClientError;
                                // Syntax outranks property wording, which outranks type wording.
                                // The bare word "type" is broad, so any 400 message containing it
                                // without the earlier words becomes TypeMismatch.
                                if (lowerMsg.ContainsAny(new[] { "syntax", "parse" })) cat = StiDbErrorCategory.Syntax;
                                else if (lowerMsg.ContainsAny(new[] { "invalid property", "unknown property" })) cat = StiDbErrorCategory.ObjectNotFound;
                                else if (lowerMsg.ContainsAny(new[] { "type", "cast" })) cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 401:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 403:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 404:
                            case 410:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 405:
                            case 406:
                            case 413:
                            case 415:
                            case 501:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            case 408:
                            case 504:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case 409:
                            case 412:
                            case 422:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 429:
                                cat = StiDbErrorCategory.Throttled;
                                break;
                            case 500:
                            case 502:
                            case 503:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            // Codes of 500 and above give ServerError, unlisted 4xx codes give
                            // ClientError, and anything lower keeps the initial ServerError.
                            default:
                                if (code.Value >= 500) cat = StiDbErrorCategory.ServerError;
                                else if (code.Value >= 400) cat = StiDbErrorCategory.ClientError;
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByMessage(lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Used only when no status was read. Authentication and access wording come before
            /// not-found and syntax wording. When no keyword appears, the result is ClientError
            /// rather than ServerError.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.ContainsAny(new[] { "authentication", "unauthorized" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "forbidden", "access denied" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "not found", "does not exist" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.ContainsAny(new[] { "syntax", "parse", "invalid query" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "type mismatch", "cannot cast", "type conversion" })) return StiDbErrorCategory.TypeMismatch;
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.ContainsAny(new[] { "throttle", "rate limit" })) return StiDbErrorCategory.Throttled;
                if (lowerMsg.ContainsAny(new[] { "conflict", "etag", "validation", "constraint" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "connection", "network" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "server error", "internal error", "service unavailable" })) return StiDbErrorCategory.ServerError;
                return StiDbErrorCategory.ClientError;
            }
        }
        /// <summary>
        /// Classifies OdbcException and OleDbException by the SQLSTATE of the first entry in
        /// Errors, or by message keywords when no SQLSTATE is available.
        /// </summary>
        public sealed class OdbcOleDbAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "System.Data.Odbc.OdbcException" || name == "System.Data.OleDb.OleDbException")
                {
                    string sqlState = null;
                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();

                    var errorsProp = ex.GetType().GetProperty("Errors");
                    // The "as" cast gives null for a missing property or a non-enumerable value,
                    // which skips the loop.
                    var errors = errorsProp != null ? errorsProp.GetValue(ex, null) as System.Collections.IEnumerable : null;
                    if (errors != null)
                    {
                        // The loop reads at most one entry. If that first entry lacks both
                        // property spellings, the loop ends with sqlState still null.
                        foreach (var e in errors)
                        {
                            var sqlStateProp = e.GetType().GetProperty("SQLState") ?? e.GetType().GetProperty("SqlState");
                            if (sqlStateProp == null) break;
                            sqlState = System.Convert.ToString(sqlStateProp.GetValue(e, null));
                            break;
                        }
                    }

                    // A non-empty SQLSTATE goes to MapSqlState, with the message for tie-breaks. A
                    // null or empty one uses MapByMessage.
                    StiDbErrorCategory cat = !string.IsNullOrEmpty(sqlState) ? MapSqlState(sqlState, lowerMsg) : MapByMessage(lowerMsg);
                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Works in two stages: the full state is compared with a few exact values, then its
            /// two-character class is looked up. Example: "42501" → PermissionDenied from the exact
            /// table. "42S02" → class 42 → Syntax if the message says syntax or parse, else
            /// PermissionDenied. "HYT00" → Timeout, while "HY000" → ClientError.
            /// </summary>
            private static StiDbErrorCategory MapSqlState(string sqlState, string lowerMsg)
            {
                if (string.IsNullOrEmpty(sqlState)) return StiDbErrorCategory.ServerError;
                // A state shorter than two characters is used whole, so it can reach only the
                // default case.
                string state = sqlState.Length >= 2 ? sqlState.Substring(0, 2) : sqlState;
                switch (sqlState)
                {
                    case "42P01":
                    case "42703":
                    case "42704":
                    case "42883":
                        return StiDbErrorCategory.ObjectNotFound;
                    case "42P02":
                    case "22012":
                        return StiDbErrorCategory.ClientError;
                    case "40P01":
                        return StiDbErrorCategory.Deadlock;
                    case "42501":
                        return StiDbErrorCategory.PermissionDenied;
                    case "42601":
                        return StiDbErrorCategory.Syntax;
                    case "42000":
                        // 42000 is Syntax only when the message says syntax; otherwise it is
                        // PermissionDenied.
                        return lowerMsg.Contains("syntax") ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "08004":
                        return StiDbErrorCategory.Authorization;
                    case "08007":
                        return StiDbErrorCategory.TransactionAborted;
                }
                switch (state)
                {
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "22":
                    case "21":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                    case "27":
                    case "44":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "HY":
                        // Within class HY, only states starting with HYT give Timeout.
                        return sqlState.StartsWith("HYT") ? StiDbErrorCategory.Timeout : StiDbErrorCategory.ClientError;
                    case "25":
                    case "2D":
                    case "40":
                        return StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "42":
                        return (lowerMsg.Contains("syntax") || lowerMsg.Contains("parse")) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "54":
                    case "53":
                        return StiDbErrorCategory.ResourceExhausted;
                    case "57":
                        return StiDbErrorCategory.Canceled;
                    case "02":
                    case "3D":
                    case "3F":
                        return StiDbErrorCategory.ObjectNotFound;
                    case "07":
                    case "26":
                        return StiDbErrorCategory.Syntax;
                    case "0A":
                    case "24":
                    case "34":
                    case "3C":
                    case "IM":
                        return StiDbErrorCategory.ClientError;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }

            /// <summary>
            /// Ordered keyword tests on lowercased text. Timeout is tested before connection, so
            /// "connection timed out" is Timeout. The object test needs table or column, the word
            /// "not", and found or exist together. The broad type/conversion test runs last.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.ContainsAny(new[] { "connection", "connect" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "authentication", "login", "password" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "permission", "privilege", "access denied" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "syntax", "parse" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "table", "column" }) && lowerMsg.Contains("not") && lowerMsg.ContainsAny(new[] { "found", "exist" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("deadlock")) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "duplicate", "unique", "foreign key", "referential" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "type", "conversion" })) return StiDbErrorCategory.TypeMismatch;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies the managed and unmanaged OracleException types by the first ORA- code in the
        /// message.
        /// </summary>
        public sealed class OracleAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Captures exactly five digits after "ORA-". No IgnoreCase option is set, so a
            /// lowercase "ora-" prefix does not match. Example: "ORA-00942: ..." captures 00942.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex Ora =
                new System.Text.RegularExpressions.Regex("ORA-(\\d{5})", System.Text.RegularExpressions.RegexOptions.Compiled);

            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "Oracle.ManagedDataAccess.Client.OracleException" ||
                    name == "Oracle.DataAccess.Client.OracleException")
                {
                    string code = null;
                    // Only the first match counts. When several ORA codes appear, the earliest one
                    // in the message decides.
                    var match = Ora.Match(ex.Message);
                    if (match.Success) code = match.Groups[1].Value;

                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    // A null code matches no case label and takes the default, which keeps
                    // ServerError; an unlisted code is treated the same way.
                    switch (code)
                    {
                        case "01017":
                        case "01031":
                        case "28000":
                        case "28001":
                            cat = StiDbErrorCategory.Authorization;
                            break;
                        case "01045":
                            cat = StiDbErrorCategory.PermissionDenied;
                            break;
                        case "00942":
                        case "00904":
                        case "02289":
                        case "04043":
                            cat = StiDbErrorCategory.ObjectNotFound;
                            break;
                        case "01950":
                            cat = StiDbErrorCategory.PermissionDenied;
                            break;
                        case "00900":
                        case "00901":
                        case "00902":
                        case "00903":
                        case "00905":
                        case "00906":
                        case "00907":
                        case "00911":
                        case "00933":
                        case "00936":
                            cat = StiDbErrorCategory.Syntax;
                            break;
                        case "01722":
                        case "01858":
                        case "01861":
                        case "06502":
                            cat = StiDbErrorCategory.TypeMismatch;
                            break;
                        case "00001":
                        case "02291":
                        case "02292":
                        case "01400":
                        case "02290":
                            cat = StiDbErrorCategory.ConstraintViolation;
                            break;
                        case "00060":
                        case "00054":
                        case "04020":
                            cat = StiDbErrorCategory.Deadlock;
                            break;
                        case "01555":
                        case "08006":
                            cat = StiDbErrorCategory.TransactionAborted;
                            break;
                        case "12170":
                        case "01013":
                        case "30006":
                            cat = StiDbErrorCategory.Timeout;
                            break;
                        case "12541":
                        case "12514":
                        case "12505":
                        case "12545":
                        case "12154":
                        case "03113":
                        case "03114":
                        case "01089":
                            cat = StiDbErrorCategory.Connectivity;
                            break;
                        case "01652":
                        case "01653":
                        case "00018":
                        case "00020":
                        case "01654":
                        case "04031":
                            cat = StiDbErrorCategory.ResourceExhausted;
                            break;
                        default:
                            break;
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Classifies Npgsql.PostgresException by its SqlState, using exact values first and the
        /// two-character class as fallback.
        /// </summary>
        public sealed class PostgresAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "Npgsql.PostgresException")
                {
                    var stateProp = ex.GetType().GetProperty("SqlState");
                    // Without a SqlState property the exception is not claimed, and false is
                    // returned.
                    if (stateProp == null) return false;
                    // The "as" cast yields null for a non-string value, which then takes the
                    // message path.
                    string sqlState = stateProp.GetValue(ex, null) as string;
                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    if (!string.IsNullOrEmpty(sqlState))
                    {
                        // Exact states are listed first, and any unlisted state reaches
                        // MapByClass. Example: "22P06" is not in the TypeMismatch list, but its
                        // class 22 still gives TypeMismatch. "42P23" reaches class 42 and becomes
                        // Syntax or PermissionDenied depending on the message.
                        switch (sqlState)
                        {
                            case "08000":
                            case "08003":
                            case "08006":
                            case "08001":
                            case "08004":
                            case "08007":
                            case "08P01":
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case "0B000":
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case "0A000":
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            case "22000":
                            case "22001":
                            case "22003":
                            case "22004":
                            case "22007":
                            case "22008":
                            case "22012":
                            case "22015":
                            case "22018":
                            case "22019":
                            case "22021":
                            case "22022":
                            case "22023":
                            case "22025":
                            case "22026":
                            case "22027":
                            case "22P01":
                            case "22P02":
                            case "22P03":
                            case "22P04":
                            case "22P05":
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case "23000":
                            case "23001":
                            case "23502":
                            case "23503":
                            case "23505":
                            case "23514":
                            case "23P01":
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case "25000":
                            case "25001":
                            case "25002":
                            case "25003":
                            case "25004":
                            case "25005":
                            case "25006":
                            case "25007":
                            case "25008":
                            case "25P01":
                            case "25P02":
                            case "25P03":
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case "28000":
                            case "28P01":
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case "40000":
                            case "40001":
                            case "40002":
                            case "40003":
                            case "40P01":
                                // The 40 family shares one case label. Only 40P01 becomes
                                // Deadlock; the rest become TransactionAborted.
                                cat = sqlState == "40P01" ? StiDbErrorCategory.Deadlock : StiDbErrorCategory.TransactionAborted;
                                break;
                            // 42000 is Syntax when syntax or parse appears in the message, and
                            // PermissionDenied otherwise.
                            case "42000":
                                cat = lowerMsg.ContainsAny(new[] { "syntax", "parse" }) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                                break;
                            case "42501":
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case "42601":
                            case "42602":
                            case "42611":
                            case "42622":
                            case "42703":
                            case "42704":
                            case "42710":
                            case "42712":
                            case "42723":
                            case "42725":
                            case "42803":
                            case "42804":
                            case "42809":
                            case "42830":
                            case "42846":
                            case "42883":
                            case "42939":
                            case "42P01":
                            case "42P02":
                            case "42P03":
                            case "42P04":
                            case "42P05":
                            case "42P06":
                            case "42P07":
                            case "42P08":
                            case "42P09":
                            case "42P10":
                            case "42P11":
                            case "42P12":
                            case "42P13":
                            case "42P14":
                            case "42P15":
                            case "42P16":
                            case "42P17":
                            case "42P18":
                            case "42P19":
                            case "42P20":
                            case "42P21":
                            case "42P22":
                                // The shared 42 case is split again: 42703, 42704, 42P01 and 42883
                                // give ObjectNotFound, 42804 TypeMismatch, 42P04 to 42P07
                                // ConstraintViolation, and every other state in the list Syntax.
                                if (sqlState == "42703" || sqlState == "42704" || sqlState == "42P01" || sqlState == "42883") cat = StiDbErrorCategory.ObjectNotFound;
                                else if (sqlState == "42804") cat = StiDbErrorCategory.TypeMismatch;
                                else if (sqlState == "42P04" || sqlState == "42P05" || sqlState == "42P06" || sqlState == "42P07") cat = StiDbErrorCategory.ConstraintViolation;
                                else cat = StiDbErrorCategory.Syntax;
                                break;
                            case "53000":
                            case "53100":
                            case "53200":
                            case "53300":
                            case "53400":
                            case "54000":
                            case "54001":
                            case "54011":
                            case "54023":
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case "57000":
                            case "57014":
                            case "57P01":
                            case "57P02":
                            case "57P03":
                            case "57P04":
                            case "57P05":
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case "55000":
                            case "55006":
                            case "55P02":
                            case "55P03":
                            case "55P04":
                            case "58000":
                            case "58030":
                            case "58P01":
                            case "58P02":
                            case "F0000":
                            case "F0001":
                            case "P0000":
                            case "P0001":
                            case "P0002":
                            case "P0003":
                            case "P0004":
                            case "XX000":
                            case "XX001":
                            case "XX002":
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            default:
                                cat = MapByClass(sqlState, lowerMsg);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByMessage(lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Class-level fallback for unlisted states. A string shorter than two characters
            /// returns ServerError before Substring is called.
            /// </summary>
            private static StiDbErrorCategory MapByClass(string sqlState, string lowerMsg)
            {
                if (sqlState.Length < 2) return StiDbErrorCategory.ServerError;
                switch (sqlState.Substring(0, 2))
                {
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "25":
                        return StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "40":
                        return StiDbErrorCategory.TransactionAborted;
                    case "42":
                        return lowerMsg.ContainsAny(new[] { "syntax", "parse" }) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "53":
                    case "54":
                        return StiDbErrorCategory.ResourceExhausted;
                    case "57":
                        return StiDbErrorCategory.Canceled;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }

            /// <summary>
            /// Used only when SqlState is null or empty. Authentication and password come first,
            /// then connection wording. Example: "password authentication failed for connection" is
            /// Authorization.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.ContainsAny(new[] { "authentication", "password" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "connection", "connect" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.Contains("syntax")) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "table", "column" }) && lowerMsg.Contains("not exist")) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("deadlock")) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "duplicate", "unique", "foreign key" })) return StiDbErrorCategory.ConstraintViolation;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Handles Npgsql.PostgresException only when the message or Source mentions Redshift.
        /// PostgresAnalyzer accepts the same type name, and this analyzer differs only by that
        /// extra check.
        /// </summary>
        public sealed class RedshiftAnalyzer : IStiDbAnalyzer
        {
            /// <summary>
            /// Matches redshift anywhere in the message, ignoring case; the second alternative
            /// contains the first.
            /// </summary>
            private static readonly System.Text.RegularExpressions.Regex RxRedshift =
                new System.Text.RegularExpressions.Regex("redshift|amazon redshift",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                // Message and Source are read before the type check, for every exception passed
                // in.
                string msg = ex.Message ?? string.Empty;
                string lowerMsg = msg.ToLowerInvariant();

                // The regex ignores case, and Source is searched with OrdinalIgnoreCase. A null
                // Source is treated as empty.
                bool isRedshift = RxRedshift.IsMatch(msg) ||
                                   (ex.Source ?? string.Empty).IndexOf("Redshift", System.StringComparison.OrdinalIgnoreCase) >= 0;

                if (name == "Npgsql.PostgresException" && isRedshift)
                {
                    string sqlState = null;
                    var stateProp = ex.GetType().GetProperty("SqlState");
                    // Convert.ToString returns an empty string for a null value, which selects
                    // MapByMessage below.
                    if (stateProp != null) sqlState = System.Convert.ToString(stateProp.GetValue(ex, null));

                    // A class-level or message result is computed first, then the few exact states
                    // below override it. Example: "42601" → Syntax; "42000" → Syntax here even
                    // without syntax in the message; "23505" keeps the class result,
                    // ConstraintViolation.
                    StiDbErrorCategory cat = string.IsNullOrEmpty(sqlState) ? MapByMessage(lowerMsg) : MapByClass(sqlState, lowerMsg);

                    if (!string.IsNullOrEmpty(sqlState))
                    {
                        switch (sqlState)
                        {
                            case "42P01":
                            case "42703":
                            case "42883":
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case "42501":
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case "42601":
                            case "42000":
                                cat = StiDbErrorCategory.Syntax;
                                break;
                        }
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Class fallback used whenever a SqlState exists. Classes 25 and 40 share a branch in
            /// which only 40P01 gives Deadlock.
            /// </summary>
            private static StiDbErrorCategory MapByClass(string sqlState, string lowerMsg)
            {
                if (sqlState.Length < 2) return StiDbErrorCategory.ServerError;
                switch (sqlState.Substring(0, 2))
                {
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "25":
                    case "40":
                        return sqlState == "40P01" ? StiDbErrorCategory.Deadlock : StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "42":
                        return lowerMsg.Contains("syntax") || lowerMsg.Contains("parse") ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "53":
                    case "54":
                        return StiDbErrorCategory.ResourceExhausted;
                    case "57":
                        return StiDbErrorCategory.Canceled;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }

            /// <summary>
            /// Redshift-specific wording is tested before generic wording. Example: "copy failed:
            /// connection reset" hits the copy-and-failed test and is ClientError before the
            /// connection test runs. "cluster does not exist" is Connectivity rather than
            /// ObjectNotFound.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.Contains("cluster") && (lowerMsg.Contains("not found") || lowerMsg.Contains("does not exist"))) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "iam", "authentication" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "security group", "vpc" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "wlm", "workload management" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.Contains("dist") && lowerMsg.Contains("key")) return StiDbErrorCategory.ClientError;
                if ((lowerMsg.Contains("copy") || lowerMsg.Contains("unload")) && lowerMsg.Contains("failed")) return StiDbErrorCategory.ClientError;
                if (lowerMsg.Contains("spectrum") || lowerMsg.Contains("vacuum") || lowerMsg.Contains("analyze") || lowerMsg.Contains("resize") || lowerMsg.Contains("maintenance")) return StiDbErrorCategory.ServerError;
                if (lowerMsg.ContainsAny(new[] { "connection", "connect" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.Contains("syntax")) return StiDbErrorCategory.Syntax;
                if ((lowerMsg.Contains("table") || lowerMsg.Contains("column")) && lowerMsg.Contains("not") && (lowerMsg.Contains("exist") || lowerMsg.Contains("found"))) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("deadlock")) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "duplicate", "unique", "foreign key" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "out of memory", "insufficient memory" }) || (lowerMsg.Contains("disk") && lowerMsg.Contains("full"))) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.ContainsAny(new[] { "permission", "privilege" })) return StiDbErrorCategory.PermissionDenied;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies SnowflakeDbException by its numeric ErrorCode, then by the SQLSTATE class,
        /// then by message keywords.
        /// </summary>
        public sealed class SnowflakeAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "Snowflake.Data.Core.SnowflakeDbException")
                {
                    string sqlState = null;
                    var stateProp = ex.GetType().GetProperty("SqlState");
                    if (stateProp != null) sqlState = System.Convert.ToString(stateProp.GetValue(ex, null));
                    string nativeCode = null;
                    var codeProp = ex.GetType().GetProperty("ErrorCode");
                    // Convert.ToString turns a null ErrorCode into an empty string, which TryParse
                    // below rejects.
                    if (codeProp != null) nativeCode = System.Convert.ToString(codeProp.GetValue(ex, null));

                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    int code;
                    // A parse failure or missing property leaves code 0, and the native table is
                    // skipped.
                    int.TryParse(nativeCode, out code);

                    if (code != 0)
                    {
                        switch (code)
                        {
                            case 390100:
                            case 390101:
                            case 390144:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 390114:
                            case 393003:
                            case 250001:
                            case 260001:
                            case 260008:
                            case 260009:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 390189:
                            case 390201:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 1003:
                            case 1044:
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case 2003:
                            case 2024:
                            case 2043:
                            case 252002:
                            case 252003:
                            case 601:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 100038:
                            case 100040:
                            case 100050:
                            case 100058:
                            case 100096:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 2001:
                            case 100070:
                            case 100071:
                            case 100072:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 3001:
                            case 3003:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case 3037:
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case 604:
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case 606:
                            case 90001:
                            case 90015:
                            case 90109:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 90098:
                            case 90099:
                                cat = StiDbErrorCategory.Deadlock;
                                break;
                            case 90009:
                            case 92:
                            case 1:
                            case 603:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            // An unlisted code uses the SQLSTATE class when one exists, and
                            // otherwise keywords.
                            default:
                                cat = !string.IsNullOrEmpty(sqlState) ? MapBySqlState(sqlState, lowerMsg) : MapByMessage(lowerMsg);
                                break;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(sqlState)) cat = MapBySqlState(sqlState, lowerMsg);
                        else cat = MapByMessage(lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Class table with no entries for 25, 53 or 54, which therefore give ServerError here.
            /// Class 42 is split by syntax or parse wording.
            /// </summary>
            private static StiDbErrorCategory MapBySqlState(string sqlState, string lowerMsg)
            {
                if (sqlState.Length < 2) return StiDbErrorCategory.ServerError;
                switch (sqlState.Substring(0, 2))
                {
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "40":
                        return StiDbErrorCategory.TransactionAborted;
                    case "42":
                        return lowerMsg.ContainsAny(new[] { "syntax", "parse" }) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "57":
                        return StiDbErrorCategory.Canceled;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }

            /// <summary>
            /// Ordered tests, and the first hit wins. Warehouse and account wording run first.
            /// Example: "lock timeout" is Timeout, because the timeout test runs before the lock
            /// test. Any message containing "aborted" becomes Canceled before the lock, constraint
            /// and type tests.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.Contains("warehouse") && lowerMsg.ContainsAny(new[] { "suspended", "not running" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.ContainsAny(new[] { "account", "session" }) && lowerMsg.ContainsAny(new[] { "not found", "expired" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "authentication", "login" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "network policy", "ip address" })) return StiDbErrorCategory.Connectivity;
                // && binds tighter than ||, so the test is true for "stage" plus "not", or for
                // table, column, database or schema plus "not" plus exist or found. Example:
                // "stage does not exist" → ObjectNotFound.
                if (lowerMsg.Contains("stage") && lowerMsg.Contains("not") || lowerMsg.ContainsAny(new[] { "table", "column", "database", "schema" }) && lowerMsg.Contains("not") && lowerMsg.ContainsAny(new[] { "exist", "found" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.ContainsAny(new[] { "external table", "share", "data sharing" })) return StiDbErrorCategory.ServerError;
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.ContainsAny(new[] { "canceled", "aborted" })) return StiDbErrorCategory.Canceled;
                if (lowerMsg.ContainsAny(new[] { "connection", "connect" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "syntax", "parse" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "lock", "deadlock" })) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "duplicate", "unique", "foreign key" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "insufficient", "resource" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.ContainsAny(new[] { "permission", "privilege" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "type", "conversion" })) return StiDbErrorCategory.TypeMismatch;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies the Microsoft.Data.Sqlite and System.Data.SQLite exception types by their
        /// integer result code, which is first reduced to its low byte.
        /// </summary>
        public sealed class SqliteAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "Microsoft.Data.Sqlite.SqliteException" || name == "System.Data.SQLite.SQLiteException")
                {
                    int? code = null;
                    var codeProp = ex.GetType().GetProperty("SqliteErrorCode");
                    var codeProp2 = ex.GetType().GetProperty("ErrorCode");
                    // SqliteErrorCode is preferred when both properties exist. Either value is
                    // unboxed to int?, so a null value leaves code null and sends control to the
                    // message mapper.
                    if (codeProp != null) code = (int?)codeProp.GetValue(ex, null);
                    else if (codeProp2 != null) code = (int?)codeProp2.GetValue(ex, null);

                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    if (code.HasValue)
                    {
                        // Masking with 0xff keeps the low byte, so an extended code is mapped
                        // through its base code. Example: 2067 & 0xff = 19 → ConstraintViolation.
                        // A base code of 1 gives Syntax unless the message mentions no such table
                        // or no such column.
                        int baseCode = code.Value & 0xff;
                        switch (baseCode)
                        {
                            case 1:
                                cat = lowerMsg.ContainsAny(new[] { "no such table", "no such column" }) ? StiDbErrorCategory.ObjectNotFound : StiDbErrorCategory.Syntax;
                                break;
                            case 2:
                            case 10:
                            case 11:
                            case 15:
                            case 16:
                            case 17:
                            case 24:
                            case 26:
                            case 27:
                            case 28:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 3:
                            case 8:
                            case 23:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 4:
                            case 9:
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case 5:
                            case 6:
                                cat = StiDbErrorCategory.Deadlock;
                                break;
                            case 7:
                            case 13:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 12:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 14:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 18:
                            case 20:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 19:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 21:
                            case 25:
                            case 22:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            // Reached only when the low byte is 0 or above 28, since every value
                            // from 1 to 28 has a case. The full code is then looked up in
                            // MapExtendedCode before the keywords.
                            default:
                                cat = MapExtendedCode(code.Value, lowerMsg);
                                break;
                        }
                    }
                    else
                    {
                        cat = MapByMessage(lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Looks up the full code value. Anything not listed defers to MapByMessage.
            /// </summary>
            private static StiDbErrorCategory MapExtendedCode(int code, string lowerMsg)
            {
                switch (code)
                {
                    case 266:
                    case 267:
                    case 778:
                    case 1034:
                    case 1290:
                    case 1546:
                    case 1802:
                        return StiDbErrorCategory.ServerError;
                    case 261:
                    case 262:
                    case 517:
                    case 2058:
                    case 2314:
                    case 2570:
                    case 2826:
                        return StiDbErrorCategory.Deadlock;
                    case 270:
                    case 526:
                    case 782:
                        return StiDbErrorCategory.Connectivity;
                    case 264:
                    case 520:
                    case 776:
                    case 1032:
                        return StiDbErrorCategory.PermissionDenied;
                    case 275:
                    case 531:
                    case 787:
                    case 1043:
                    case 1299:
                    case 1555:
                    case 1811:
                    case 2067:
                    case 2323:
                    case 2579:
                        return StiDbErrorCategory.ConstraintViolation;
                    default:
                        return MapByMessage(lowerMsg);
                }
            }

            /// <summary>
            /// Ordered substring tests on lowercased text. "locked" and "busy" are classed as
            /// Deadlock, and the readonly test precedes the constraint words. Example: "database is
            /// locked" → Deadlock. "cannot open database file" becomes Connectivity only because
            /// none of the earlier words, including disk or i/o, appear in it.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.Contains("syntax")) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "no such table", "no such column" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("locked") || lowerMsg.Contains("busy")) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "readonly", "read-only", "permission", "access denied" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "corrupt", "malformed", "disk", "i/o" })) return StiDbErrorCategory.ServerError;
                if (lowerMsg.ContainsAny(new[] { "unique", "foreign key", "not null", "check constraint" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.Contains("type") || lowerMsg.Contains("mismatch")) return StiDbErrorCategory.TypeMismatch;
                if (lowerMsg.Contains("memory") || lowerMsg.Contains("out of")) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.Contains("interrupt") || lowerMsg.Contains("abort")) return StiDbErrorCategory.Canceled;
                if (lowerMsg.Contains("cannot open")) return StiDbErrorCategory.Connectivity;
                return StiDbErrorCategory.ServerError;
            }
        }

        /// <summary>
        /// Classifies System.Data.SqlClient and Microsoft.Data.SqlClient SqlException by the Number
        /// property, using two tables split at 2812.
        /// </summary>
        public sealed class SqlServerAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                var type = ex.GetType();
                if (type.FullName == "System.Data.SqlClient.SqlException" ||
                    type.FullName == "Microsoft.Data.SqlClient.SqlException")
                {
                    // Without a Number property, false is returned and the exception is not
                    // claimed.
                    var numberProp = type.GetProperty("Number");
                    if (numberProp == null) return false;
                    object rawNumber = numberProp.GetValue(ex, null);
                    // A null value becomes 0, which lands in the first table's default branch and
                    // uses keywords.
                    int number = rawNumber != null ? System.Convert.ToInt32(rawNumber) : 0;

                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();

                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    // Numbers up to and including 2812, negative ones among them, use the first
                    // table, and larger ones use the second. Example: -2 → first table →
                    // ObjectNotFound; 18456 → second table → Authorization.
                    if (number <= 2812)
                    {
                        switch (number)
                        {
                            case 2:
                            case 53:
                            case 64:
                            case 233:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 156:
                            case 102:
                            case 105:
                            case 170:
                            case 193:
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case -2:
                            case 207:
                            case 208:
                            case 1911:
                            case 2812:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            // 976 becomes Connectivity only when the message mentions availability
                            // or failover. Otherwise it keeps ServerError and, unlike the default
                            // branch, skips the keyword tests.
                            case 976:
                                if (lowerMsg.Contains("availability") || lowerMsg.Contains("failover")) cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 229:
                            case 297:
                            case 300:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 515:
                            case 544:
                            case 547:
                            case 1505:
                            case 2601:
                            case 2627:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 220:
                            case 245:
                            case 257:
                            case 529:
                            case 2628:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 1205:
                                cat = StiDbErrorCategory.Deadlock;
                                break;
                            case 1222:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case 644:
                            case 924:
                            case 926:
                            case 927:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 701:
                            case 802:
                            case 1101:
                            case 1105:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            // Unlisted numbers check timeout, then deadlock, then connection or
                            // network, and otherwise stay ServerError. The second table's default
                            // repeats the same steps.
                            default:
                                cat = StiDbErrorCategory.ServerError;
                                if (lowerMsg.Contains("timeout")) cat = StiDbErrorCategory.Timeout;
                                else if (lowerMsg.Contains("deadlock")) cat = StiDbErrorCategory.Deadlock;
                                else if (lowerMsg.Contains("connection") || lowerMsg.Contains("network")) cat = StiDbErrorCategory.Connectivity;
                                break;
                        }
                    }
                    else
                    {
                        switch (number)
                        {
                            case 18452:
                            case 18456:
                            case 18470:
                            case 18486:
                            case 18487:
                            case 18488:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 8621:
                            case 8632:
                            case 49919:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 40197:
                            case 40501:
                            case 40544:
                            case 10928:
                            case 10929:
                            case 10930:
                                cat = StiDbErrorCategory.Throttled;
                                break;
                            case 10054:
                            case 10060:
                            case 10061:
                            case 11001:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 3701:
                            case 4060:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 8114:
                            case 8115:
                            case 8152:
                            case 8169:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 15007:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 8642:
                            case 8645:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case 15247:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 3960:
                            case 3961:
                            case 3988:
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case 3959:
                            case 8628:
                            case 49918:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 3013:
                            case 3201:
                            case 5069:
                            case 8921:
                            case 20050:
                            case 20598:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 40540:
                            case 40613:
                            case 40615:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            default:
                                cat = StiDbErrorCategory.ServerError;
                                if (lowerMsg.Contains("timeout")) cat = StiDbErrorCategory.Timeout;
                                else if (lowerMsg.Contains("deadlock")) cat = StiDbErrorCategory.Deadlock;
                                else if (lowerMsg.Contains("connection") || lowerMsg.Contains("network")) cat = StiDbErrorCategory.Connectivity;
                                break;
                        }
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Classifies TeraException by its native Code or ErrorCode, then by the SQLSTATE class,
        /// then by message keywords.
        /// </summary>
        public sealed class TeradataAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                string name = ex.GetType().FullName;
                if (name == "Teradata.Client.Provider.TeraException")
                {
                    string sqlState = null;
                    // SqlState is tried before SQLState, and Code before ErrorCode, because
                    // properties are looked up by exact, case-sensitive name.
                    var stateProp = ex.GetType().GetProperty("SqlState") ?? ex.GetType().GetProperty("SQLState");
                    if (stateProp != null) sqlState = System.Convert.ToString(stateProp.GetValue(ex, null));

                    string nativeCode = null;
                    var codeProp = ex.GetType().GetProperty("Code") ?? ex.GetType().GetProperty("ErrorCode");
                    if (codeProp != null) nativeCode = System.Convert.ToString(codeProp.GetValue(ex, null));

                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();
                    StiDbErrorCategory cat = StiDbErrorCategory.ServerError;

                    int code;
                    // A missing or non-numeric code leaves 0 and skips the native table.
                    int.TryParse(nativeCode, out code);

                    if (code != 0)
                    {
                        switch (code)
                        {
                            case 3706:
                            case 3707:
                            case 3802:
                                cat = StiDbErrorCategory.PermissionDenied;
                                break;
                            case 2522:
                            case 2523:
                            case 3524:
                            case 3525:
                            case 3621:
                            case 8017:
                                cat = StiDbErrorCategory.Authorization;
                                break;
                            case 8001:
                            case 8002:
                                cat = StiDbErrorCategory.Connectivity;
                                break;
                            case 3807:
                            case 5495:
                            case 5564:
                            case 3913:
                            case 3824:
                                cat = StiDbErrorCategory.ObjectNotFound;
                                break;
                            case 3716:
                            case 3751:
                            case 3780:
                                cat = StiDbErrorCategory.Syntax;
                                break;
                            case 2620:
                            case 2621:
                            case 2622:
                            case 2664:
                            case 2665:
                            case 2666:
                            case 2673:
                                cat = StiDbErrorCategory.TypeMismatch;
                                break;
                            case 2583:
                            case 2801:
                            case 2802:
                            case 3810:
                            case 5523:
                            case 5526:
                            case 5612:
                            case 5613:
                            case 5615:
                                cat = StiDbErrorCategory.ConstraintViolation;
                                break;
                            case 2631:
                                cat = StiDbErrorCategory.Deadlock;
                                break;
                            case 3402:
                            case 3403:
                                cat = StiDbErrorCategory.Timeout;
                                break;
                            case 2638:
                            case 2641:
                                cat = StiDbErrorCategory.TransactionAborted;
                                break;
                            case 2646:
                            case 2647:
                            case 3128:
                            case 6706:
                            case 7583:
                            case 9804:
                                cat = StiDbErrorCategory.ResourceExhausted;
                                break;
                            case 3853:
                            case 3854:
                            case 3860:
                            case 3870:
                            case 9999:
                                cat = StiDbErrorCategory.ServerError;
                                break;
                            case 6808:
                                cat = StiDbErrorCategory.Canceled;
                                break;
                            case 2652:
                            case 2658:
                            case 3932:
                                cat = StiDbErrorCategory.ClientError;
                                break;
                            default:
                                // Unlisted native codes fall back the same way as a zero code.
                                cat = !string.IsNullOrEmpty(sqlState) ? MapBySqlState(sqlState, lowerMsg) : MapByMessage(lowerMsg);
                                break;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(sqlState)) cat = MapBySqlState(sqlState, lowerMsg);
                        else cat = MapByMessage(lowerMsg);
                    }

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Class 40 splits on deadlock in the message, and class 42 on syntax or parse. Class
            /// 58 and unknown classes give ServerError. Example: "40001" with deadlock in the
            /// message → Deadlock, and without it → TransactionAborted.
            /// </summary>
            private static StiDbErrorCategory MapBySqlState(string sqlState, string lowerMsg)
            {
                if (string.IsNullOrEmpty(sqlState)) return StiDbErrorCategory.ServerError;
                string key = sqlState.Substring(0, System.Math.Min(2, sqlState.Length));
                switch (key)
                {
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "25":
                        return StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "40":
                        return lowerMsg.Contains("deadlock") ? StiDbErrorCategory.Deadlock : StiDbErrorCategory.TransactionAborted;
                    case "42":
                        return lowerMsg.ContainsAny(new[] { "syntax", "parse" }) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "53":
                        return StiDbErrorCategory.ResourceExhausted;
                    case "54":
                        return StiDbErrorCategory.ResourceExhausted;
                    case "57":
                        return StiDbErrorCategory.Canceled;
                    case "58":
                        return StiDbErrorCategory.ServerError;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }

            /// <summary>
            /// Spool and AMP wording is checked first, so "no more spool space" wins over any later
            /// keyword. Deadlock is tested before timeout, and the bare lock test comes after
            /// timeout. Example: "lock wait timed out" is Timeout, while "table is locked" is
            /// Deadlock.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.ContainsAny(new[] { "spool space", "out of spool" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.Contains("amp") && lowerMsg.Contains("limit")) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.ContainsAny(new[] { "logon", "authentication" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "privilege", "permission" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "connection", "network" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "syntax", "parse" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.Contains("table") && lowerMsg.Contains("not") && lowerMsg.ContainsAny(new[] { "exist", "found" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("column") && lowerMsg.Contains("not") && lowerMsg.ContainsAny(new[] { "exist", "found" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("database") && lowerMsg.Contains("not") && lowerMsg.ContainsAny(new[] { "exist", "found" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.Contains("deadlock")) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.Contains("lock")) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "unique", "duplicate" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "foreign key", "referential" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "not null", "null value" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "conversion", "overflow", "truncat" })) return StiDbErrorCategory.TypeMismatch;
                if (lowerMsg.ContainsAny(new[] { "memory", "out of" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.ContainsAny(new[] { "cancel", "abort" })) return StiDbErrorCategory.Canceled;
                if (lowerMsg.Contains("transaction")) return StiDbErrorCategory.TransactionAborted;
                return StiDbErrorCategory.ServerError;
            }
        }
        /// <summary>
        /// Claims System.TimeoutException and its subclasses through an "is" test and reports
        /// Timeout. Unlike the other analyzers, this class is not sealed.
        /// </summary>
        public class TimeoutAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex is System.TimeoutException)
                {
                    info = new StiDbErrorInfo(StiDbErrorCategory.Timeout, ex);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Classifies VerticaException by its SQLSTATE class when one is present, and otherwise by
        /// message keywords; no native code is read.
        /// </summary>
        public sealed class VerticaAnalyzer : IStiDbAnalyzer
        {
            public bool TryAnalyze(System.Exception ex, out StiDbErrorInfo info)
            {
                info = null;
                if (ex.GetType().FullName == "Vertica.Data.VerticaClient.VerticaException")
                {
                    string sqlState = null;
                    var stateProp = ex.GetType().GetProperty("SqlState") ?? ex.GetType().GetProperty("SQLState");
                    if (stateProp != null) sqlState = System.Convert.ToString(stateProp.GetValue(ex, null));

                    string msg = ex.Message ?? string.Empty;
                    string lowerMsg = msg.ToLowerInvariant();

                    // Convert.ToString turns a null property value into an empty string, which
                    // selects MapByMessage.
                    StiDbErrorCategory cat = !string.IsNullOrEmpty(sqlState) ? MapByClass(sqlState, lowerMsg) : MapByMessage(lowerMsg);

                    info = new StiDbErrorInfo(cat, ex);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Two-character class switch, with exact-state refinements inside classes 40 and 42.
            /// Example: "42P01" → ObjectNotFound, "42601" → Syntax, and "42502" without syntax or
            /// parse in the message → PermissionDenied. "40001" is Deadlock only when the message
            /// says deadlock.
            /// </summary>
            private static StiDbErrorCategory MapByClass(string sqlState, string lowerMsg)
            {
                if (sqlState.Length < 2) return StiDbErrorCategory.ServerError;
                switch (sqlState.Substring(0, 2))
                {
                    case "08":
                        return StiDbErrorCategory.Connectivity;
                    case "22":
                        return StiDbErrorCategory.TypeMismatch;
                    case "23":
                        return StiDbErrorCategory.ConstraintViolation;
                    case "25":
                        return StiDbErrorCategory.TransactionAborted;
                    case "28":
                        return StiDbErrorCategory.Authorization;
                    case "40":
                        return (sqlState == "40P01" || lowerMsg.Contains("deadlock")) ? StiDbErrorCategory.Deadlock : StiDbErrorCategory.TransactionAborted;
                    case "42":
                        if (sqlState == "42501") return StiDbErrorCategory.PermissionDenied;
                        if (sqlState == "42703" || sqlState == "42P01" || sqlState == "42883") return StiDbErrorCategory.ObjectNotFound;
                        if (sqlState == "42P07") return StiDbErrorCategory.ConstraintViolation;
                        return (sqlState == "42000" || sqlState == "42601" || lowerMsg.ContainsAny(new[] { "syntax", "parse" })) ? StiDbErrorCategory.Syntax : StiDbErrorCategory.PermissionDenied;
                    case "53":
                    case "54":
                        return StiDbErrorCategory.ResourceExhausted;
                    case "57":
                        return StiDbErrorCategory.Canceled;
                    default:
                        return StiDbErrorCategory.ServerError;
                }
            }

            /// <summary>
            /// Ordered substring tests, where object-not-found and resource wording run first. The
            /// entries are plain substrings, so short ones such as tm, ros and wos also match
            /// inside longer words. Example: a message mentioning memory and password is
            /// ResourceExhausted, because the resource test runs before the authentication test.
            /// </summary>
            private static StiDbErrorCategory MapByMessage(string lowerMsg)
            {
                if (lowerMsg.ContainsAny(new[] { "projection", "table", "column", "schema" }) && lowerMsg.ContainsAny(new[] { "not found", "does not exist" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.ContainsAny(new[] { "table", "column", "schema" }) && lowerMsg.Contains("not") && lowerMsg.ContainsAny(new[] { "exist", "found" })) return StiDbErrorCategory.ObjectNotFound;
                if (lowerMsg.ContainsAny(new[] { "resource pool", "resource limit", "memory", "out of" })) return StiDbErrorCategory.ResourceExhausted;
                if (lowerMsg.ContainsAny(new[] { "ksafe", "k-safe", "wos", "ros", "tuple mover", "tm" })) return StiDbErrorCategory.ServerError;
                if (lowerMsg.ContainsAny(new[] { "authentication", "password" })) return StiDbErrorCategory.Authorization;
                if (lowerMsg.ContainsAny(new[] { "connection", "network" })) return StiDbErrorCategory.Connectivity;
                if (lowerMsg.ContainsAny(new[] { "syntax", "parse" })) return StiDbErrorCategory.Syntax;
                if (lowerMsg.ContainsAny(new[] { "deadlock", "lock" })) return StiDbErrorCategory.Deadlock;
                if (lowerMsg.ContainsAny(new[] { "timeout", "timed out" })) return StiDbErrorCategory.Timeout;
                if (lowerMsg.ContainsAny(new[] { "unique", "duplicate", "foreign key", "referential", "not null", "check constraint" })) return StiDbErrorCategory.ConstraintViolation;
                if (lowerMsg.ContainsAny(new[] { "conversion", "cast", "type" })) return StiDbErrorCategory.TypeMismatch;
                if (lowerMsg.ContainsAny(new[] { "permission", "privilege" })) return StiDbErrorCategory.PermissionDenied;
                if (lowerMsg.ContainsAny(new[] { "cancel", "abort" })) return StiDbErrorCategory.Canceled;
                if (lowerMsg.Contains("transaction")) return StiDbErrorCategory.TransactionAborted;
                return StiDbErrorCategory.ServerError;
            }
        }
    }
}
