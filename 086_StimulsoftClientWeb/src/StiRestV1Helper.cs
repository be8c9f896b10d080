/*
 * Routes a REST request to a command object and serializes the outcome to a string. ProcessRequest
 * splits the raw URL into up to three lower-cased segments: command, key and action. It joins
 * "business" and "developers" prefixes into the first segment. It collects allowed query-string
 * and "x-sti-" header values into one JSON object and reads the body as text. ProcessCommand then
 * chooses a command by segment, HTTP method and action. Any exception thrown along the way becomes
 * an exception command, so the caller always gets a serialized result unless a command comes back
 * null.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Server.Objects;
using Newtonsoft.Json.Linq;
using Stimulsoft.Server;
using Stimulsoft.Client.Web.RestV1;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Client.Web
{
    public static class StiRestV1Helper
    {
        /// <summary>
        /// binaryResult is set to null here and nothing later in this method assigns it.
        /// </summary>
        public static void ProcessRequest(HttpContext context, out string stringResult, out byte[] binaryResult)
        {
            StiCommand command = null;
            stringResult = null;
            binaryResult = null;

            // Everything that can throw is inside this block: a raw URL shorter than three
            // characters, an unknown HTTP method or a failing command. Each of these ends as a
            // serialized exception command, not an unhandled error.
            try
            {
                // Drops the first three characters of the raw URL, assumed to be a fixed
                // three-character prefix, so "/1/users/abc" becomes "users/abc". The query string
                // stays attached to the last segment.
                string url = context.Request.RawUrl.Remove(0, 3);
                // Turns a two-word resource into one segment, so "workspaces/exists" lands in
                // parts[0] as "workspaces-exists". The check is case-sensitive, and Replace
                // rewrites every occurrence in the URL, not only the prefix.
                if (url.StartsWith("workspaces/exists"))
                {
                    url = url.Replace("workspaces/exists", "workspaces-exists");
                }
                if (url.StartsWith("workspaces/logs"))
                {
                    url = url.Replace("workspaces/logs", "workspaces-logs");
                }

                // An empty URL gives no segments, so the command reaches ProcessCommand as null.
                // Split keeps empty pieces, so "users/" gives ["users", ""].
                var parts = !string.IsNullOrEmpty(url) ? url.Split('/') : new string[0];

                // Folds the prefix into the first segment and shifts the rest down by one, keeping
                // at most three. Example: ["business","orders","k","a","x"] becomes
                // ["business/orders","k","a"]. An empty third piece cuts the array to one element
                // even if later pieces exist.
                if (parts.Length > 0 && !string.IsNullOrEmpty(parts[0]) && parts[0].ToLowerInvariant() == "business" && parts.Length > 1 && !string.IsNullOrEmpty(parts[1]))
                {
                    // parts[1] is copied before any lower-casing; it is lower-cased later with the
                    // rest of the segment.
                    parts[0] = string.Format("business/{0}", parts[1]);

                    if (parts.Length > 2 && !string.IsNullOrEmpty(parts[2]))
                    {
                        parts[1] = parts[2];

                        if (parts.Length > 3 && !string.IsNullOrEmpty(parts[3]))
                        {
                            parts[2] = parts[3];
                            Array.Resize(ref parts, 3);
                        }
                        else
                        {
                            Array.Resize(ref parts, 2);
                        }
                    }
                    else
                    {
                        Array.Resize(ref parts, 1);
                    }
                }

                // Same folding as for "business". Example: "developers/files/abc" gives
                // ["developers/files","abc"], which matches the "developers/files" case with key
                // "abc".
                if (parts.Length > 0 && !string.IsNullOrEmpty(parts[0]) && parts[0].ToLowerInvariant() == "developers" && parts.Length > 1 && !string.IsNullOrEmpty(parts[1]))
                {
                    parts[0] = string.Format("developers/{0}", parts[1]);

                    if (parts.Length > 2 && !string.IsNullOrEmpty(parts[2]))
                    {
                        parts[1] = parts[2];

                        if (parts.Length > 3 && !string.IsNullOrEmpty(parts[3]))
                        {
                            parts[2] = parts[3];
                            Array.Resize(ref parts, 3);
                        }
                        else
                        {
                            Array.Resize(ref parts, 2);
                        }
                    }
                    else
                    {
                        Array.Resize(ref parts, 1);
                    }
                }

                // Enum.Parse is case-sensitive and throws on a verb that HttpMethod does not
                // define. The general catch below turns that into an exception command.
                var method = (HttpMethod)Enum.Parse(typeof(HttpMethod), context.Request.HttpMethod);

                // Holds the request parameters passed to every handler as one JSON string. Keys
                // are stored lower-cased.
                var headerData = new JObject();
                // Only these names are copied; any other query or header name is ignored. The
                // lookup is an exact, case-sensitive match, so incoming names are lower-cased
                // before they are checked.
                var headerDataKeys = new[] {
                    "sessionkey",
                    "workspacekey",
                    "workspacename",
                    "version",
                    "versionkey",
                    "username",
                    "password",
                    "newpassword",
                    "currentpassword",
                    "index",
                    "count",
                    "onlydeleted",
                    "allowdeleted",
                    "itemkey",
                    "filterident",
                    "status",
                    "allowmovetorecyclebin",
                    "allowfetchstatuses",
                    "onlyregistered",
                    "destinationitemkey",
                    "module",
                    "value",
                    "adminlogin",
                    "includeentities",

                    "docformat",
                    "doctype",
                    "stylekey",
                    "allowdisabled",
                    "orderby",
                    "productkey",
                    "invoicekey",
                    "filekey",
                    "filterbytype",
                    "filterbylastversion",
                    "includetrials"
                };

                // Query-string values go in first. For a repeated name, NameValueCollection
                // returns the values joined with commas.
                foreach (var key in context.Request.QueryString.AllKeys)
                {
                    var lKey = key.ToLowerInvariant();
                    if (headerDataKeys.Contains(lKey))
                    {
                        headerData[lKey] = context.Request.QueryString[key];
                    }
                }

                // Headers are applied after the query string, so an "x-sti-" header replaces a
                // query value with the same name.
                foreach (var key in context.Request.Headers.AllKeys)
                {
                    var lKey = key.ToLowerInvariant();
                    // "x-sti-" is six characters long, so "X-Sti-SessionKey" becomes
                    // "x-sti-sessionkey" and then "sessionkey".
                    if (lKey.StartsWith("x-sti-") && headerDataKeys.Contains(lKey.Substring(6)))
                    {
                        headerData[lKey.Substring(6)] = context.Request.Headers[key];
                    }
                }

                // Reads exactly ContentLength bytes and decodes them with the request's own
                // encoding. An empty body gives an empty string, not null.
                var data = context.Request.BinaryRead(context.Request.ContentLength);
                var postData = context.Request.ContentEncoding.GetString(data);

                // Missing segments become null rather than empty strings. Handlers test them with
                // IsNullOrEmpty or IsNullOrWhiteSpace.
                var command0 = parts.Length > 0 ? parts[0] : null;
                var command1 = parts.Length > 1 ? parts[1] : null;
                var command2 = parts.Length > 2 ? parts[2] : null;
                // JObject.ToString writes indented JSON. Handlers receive this text, not the
                // object itself.
                var headerDataString = headerData.ToString();

                command = ProcessCommand(
                    method,
                    command0 != null ? command0.ToLowerInvariant() : null,
                    command1 != null ? command1.ToLowerInvariant() : null,
                    command2 != null ? command2.ToLowerInvariant() : null,
                    headerDataString,
                    postData
                    );
            }
            catch (JsonException)
            {
                // Any Newtonsoft JsonException from building or running the command maps to one
                // fixed notice, whatever its message.
                command = new StiSystemCommands.Exception(StiNotice.Create(StiNoticeIdent.Id099));
            }
            catch (StiServerException ex)
            {
                // Server exceptions already carry a notice, and it is passed through unchanged.
                command = new StiSystemCommands.Exception(ex.Notice);
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped into a notice by StiNotice.Create.
                command = new StiSystemCommands.Exception(StiNotice.Create(ex));
            }

            // command is null only when a handler returned null. In that case stringResult also
            // stays null.
            if (command != null)
            {
                stringResult = command.SaveToString();
            }
        }

        /// <summary>
        /// command is the first URL segment, key the second and action the third. For most
        /// resources a GET with a blank key lists everything and a GET with a key fetches one item.
        /// DELETE removes, and any other method falls through to Save. Cases return directly. A
        /// break or an unmatched value ends in the "not recognized" result below.
        /// </summary>
        private static StiCommand ProcessCommand(HttpMethod method, string command, string key, string action, string headerData, string postData)
        {
            switch (command)
            {
                #region runcommand/type

                case "runcommand":
                    // The body alone carries the command. The HTTP method and header data are not
                    // used here.
                    return StiCommandToServer.RunCommand(StiCommandParserHelper.Load(postData));

                #endregion

                #region signup/login/logout

                case "signup": return StiRestUserCommands.SignUp(method, headerData, postData);
                case "login": return StiRestUserCommands.Login(method, headerData);
                case "logout": return StiRestUserCommands.Logout(method, headerData);
                    #endregion

                    #region users

                // For users, the action segment is checked first. Only "invite" and "settings" can
                // break out of it, and a break falls to the notice after the switch.
                case "users":
                    switch (action)
                    {
                        case "changepassword": return StiRestUserCommands.ChangePassword(method, key, headerData, postData);
                        case "resetpassword": return StiRestUserCommands.ResetPassword(method, key, headerData);
                        case "activate": return StiRestUserCommands.Activate(method, key, headerData);
                        case "invite":
                            if (method == HttpMethod.PUT && !string.IsNullOrEmpty(key)) return StiRestUserCommands.Invite(method, key, headerData);
                            if (method == HttpMethod.DELETE && !string.IsNullOrEmpty(key)) return StiRestUserCommands.DeleteInvite(method, key, headerData);
                            // Reached by a method other than PUT or DELETE, or by an empty key.
                            break;

                        case "settings":
                            if (method == HttpMethod.GET && !string.IsNullOrEmpty(key)) return StiRestUserCommands.GetSettings(key, headerData);
                            if (method == HttpMethod.PUT && !string.IsNullOrEmpty(key)) return StiRestUserCommands.SaveSettings(key, headerData, postData);
                            break;

                        default:
                            // subscribe and unsubscribe are handled in the default branch because
                            // they have no case of their own.
                            if (action == "subscribe" && method == HttpMethod.PUT && !string.IsNullOrEmpty(key)) return StiRestUserCommands.Subscribe(key, headerData, postData);
                            if (action == "unsubscribe" && method == HttpMethod.PUT && !string.IsNullOrEmpty(key)) return StiRestUserCommands.Unsubscribe(key, headerData, postData);
                            if (method == HttpMethod.GET)
                            {
                                // Whitespace-only keys list all users, so the IsNullOrEmpty check
                                // below only ever sees a real key.
                                if (string.IsNullOrWhiteSpace(key)) return StiRestUserCommands.FetchAll(headerData);
                                // "current" and "invitations" are reserved key values and are
                                // checked before the generic lookup. A user whose key equals one
                                // of them cannot be fetched through Get.
                                if (key == "current") return StiRestUserCommands.Current(headerData);
                                if (key == "invitations") return StiRestUserCommands.FetchAllInvite(headerData);
                                if (!string.IsNullOrEmpty(key)) return StiRestUserCommands.Get(key, headerData);
                            }
                            // Restore also needs a non-empty key. PUT with any other action, for
                            // example "users/k/foo", reaches Save.
                            if (method == HttpMethod.PUT && !string.IsNullOrEmpty(key) && action == "restore") return StiRestUserCommands.Restore(key, headerData);
                            // DELETE reaches Delete with any action and even with a null key.
                            if (method == HttpMethod.DELETE) return StiRestUserCommands.Delete(key, headerData);
                            return StiRestUserCommands.Save(method, key, headerData, postData);
                    }
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));

                #endregion

                // These top-level names complete flows that start under "users"; the second
                // segment is passed as the key.
                case "resetpassword": return StiRestUserCommands.ResetPasswordComplete(method, key, headerData);
                case "activate": return StiRestUserCommands.ActivationComplete(method, key);
                case "invite": return StiRestUserCommands.InviteComplete(method, key, headerData);

                #region notifications

                case "notifications":
                    // GET ignores the key and always lists every notification.
                    if (method == HttpMethod.GET) return StiRestNotificationCommands.FetchAll(headerData);
                    if (method == HttpMethod.DELETE)
                    {
                        // A DELETE without a key clears all notifications; a DELETE with a key
                        // removes one.
                        if (string.IsNullOrWhiteSpace(key)) return StiRestNotificationCommands.DeleteAll(headerData);
                        return StiRestNotificationCommands.Delete(key, headerData);
                    }
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                #endregion

                #region license

                case "license":
                    // Here the key position holds a sub-command, and "activate" is the only one
                    // accepted.
                    switch (key)
                    {
                        case "activate": return StiRestLicenseCommands.Activate(method, headerData, postData);
                    }
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));

                #endregion

                #region orders

                case "orders":
                    if (method == HttpMethod.GET)
                    {
                        // A whitespace-only key counts as blank, so it lists all orders.
                        if (string.IsNullOrWhiteSpace(key)) return StiRestOrderCommands.FetchAll(headerData);
                        return StiRestOrderCommands.Get(key, headerData);
                    }
                    if (method == HttpMethod.DELETE) return StiRestOrderCommands.Delete(key, headerData);
                    // Every method other than GET and DELETE saves, POST and PUT alike.
                    return StiRestOrderCommands.Save(method, key, headerData, postData);

                #endregion

                #region quotetraining

                case "quotetraining":
                    // Every method goes to Save here, with no branching on method or key.
                    return StiRestQuoteTainingCommands.Save(method, key, headerData, postData);

                #endregion

                #region workspaces

                case "workspaces":
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestWorkspaceCommands.FetchAll(headerData);
                        // "newname" is a reserved key and is checked before the action.
                        // "workspaces/sales/name" calls GetByName with "sales" as the name.
                        if (key == "newname") return StiRestWorkspaceCommands.NewName(headerData);

                        if (action == "name") return StiRestWorkspaceCommands.GetByName(key, headerData);

                        return StiRestWorkspaceCommands.Get(key, headerData);
                    }
                    if (method == HttpMethod.DELETE) return StiRestWorkspaceCommands.Delete(key, headerData);
                    // Restore applies only to PUT with the "restore" action. Other PUTs and POSTs
                    // go to Save.
                    if (method == HttpMethod.PUT && action == "restore") return StiRestWorkspaceCommands.Restore(key, headerData);
                    return StiRestWorkspaceCommands.Save(method, key, headerData, postData);

                // Reached only through the URL rewrite in ProcessRequest, since a literal "/"
                // would split the name.
                case "workspaces-exists":
                    if (method == HttpMethod.GET) return StiRestWorkspaceCommands.Exists(headerData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));

                #endregion

                #region workspaces-logs

                // Also produced only by the URL rewrite, and routed with the same
                // list/get/delete/save pattern.
                case "workspaces-logs":
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestWorkspaceLogCommands.FetchAll(headerData);
                        return StiRestWorkspaceLogCommands.Get(key, headerData);
                    }
                    if (method == HttpMethod.DELETE) return StiRestWorkspaceLogCommands.Delete(key, headerData);
                    return StiRestWorkspaceLogCommands.Save(method, key, headerData, postData);
                    #endregion

                    #region roles

                case "roles":
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestRoleCommands.FetchAll(headerData);
                        return StiRestRoleCommands.Get(key, headerData);
                    }
                    // The key must be non-empty for restore; otherwise the PUT falls to Delete or
                    // Save.
                    if (method == HttpMethod.PUT && !string.IsNullOrEmpty(key) && action == "restore") return StiRestRoleCommands.Restore(key, headerData);
                    if (method == HttpMethod.DELETE) return StiRestRoleCommands.Delete(key, headerData);
                    return StiRestRoleCommands.Save(method, key, headerData, postData);
                    #endregion

                    #region localizations

                // Read-only: any method but GET is rejected.
                case "localizations":
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestLocalizationCommands.FetchAll(headerData);
                        return StiRestLocalizationCommands.Get(key, headerData);
                    }
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                #endregion

                #region email

                case "email":
                    if (method == HttpMethod.POST)
                    {
                        // An empty or whitespace body is rejected with its own notice before Send
                        // is called.
                        if (!string.IsNullOrWhiteSpace(postData)) return StiRestEmailCommands.Send(headerData, postData);
                        return new StiSystemCommands.Exception(StiNotice.IsNotCorrect("POST data"));
                    }
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                #endregion

                #region developers:search

                case "developers/search":
                    // The second segment is passed through unchanged as the key argument.
                    if (method == HttpMethod.GET) return StiRestDeveloperSearchCommand.Search(key, headerData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    #endregion

                    #region developers:builds

                case "developers/builds":
                    // The key and action are ignored; only the header data is passed.
                    if (method == HttpMethod.GET) return StiRestDeveloperBuildCommands.Get(headerData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    #endregion

                    #region developers::products

                case "developers/products":
                    // Only "whitelabel" is handled as an action. Any other action falls out of the
                    // switch into the usual method routing below.
                    switch (action)
                    {
                        case "whitelabel":
                            if (method == HttpMethod.PUT) return StiRestDevelopersProductCommands.SaveWhiteLabel(method, key, headerData, postData);
                            return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    }
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestDevelopersProductCommands.FetchAll(headerData);
                        return StiRestDevelopersProductCommands.Get(key, headerData);
                    }
                    if (method == HttpMethod.DELETE) return StiRestDevelopersProductCommands.Delete(key, headerData);
                    return StiRestDevelopersProductCommands.Save(method, key, headerData, postData);

                    #endregion

                    #region developers::files

                case "developers/files":
                    // POST saves the file. Get by key receives no header data, unlike the other
                    // calls in this case.
                    if (method == HttpMethod.POST) return StiRestDevelopersFileCommands.Save(key, headerData, postData);
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestDevelopersFileCommands.FetchAll(headerData);
                        return StiRestDevelopersFileCommands.Get(key);
                    }
                    if (method == HttpMethod.DELETE) return StiRestDevelopersFileCommands.Delete(key, headerData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));

                    #endregion

                    #region developers::fileresource

                case "developers/fileresource":
                    // POST creates and PUT saves; every other method is rejected.
                    if (method == HttpMethod.POST) return StiRestDeveloperFileResourceCommands.Create(key, headerData, postData);
                    if (method == HttpMethod.PUT) return StiRestDeveloperFileResourceCommands.Save(key, headerData, postData);

                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    #endregion

                    #region items

                case "items":
                    switch (action)
                    {
                        case "share":
                            if (method == HttpMethod.GET) return StiRestItemCommands.GetShareInfo(key, headerData);
                            // Every method other than GET is treated as setting share info.
                            return StiRestItemCommands.SetShareInfo(method, key, headerData, postData);

                        // A method other than POST breaks out of the switch and gets the notice
                        // after it.
                        case "refreshshareurl": if (method == HttpMethod.POST) return StiRestItemCommands.RefreshShareUrl(key, headerData); break;

                        // attach and detach accept any method and leave method checks to the
                        // handler.
                        case "attach": return StiRestItemCommands.Attach(method, key, headerData, postData);
                        case "detach": return StiRestItemCommands.Detach(method, key, headerData, postData);

                        default:
                            if (method == HttpMethod.GET)
                            {
                                if (string.IsNullOrWhiteSpace(key)) return StiRestItemCommands.FetchAll(headerData);
                                return StiRestItemCommands.Get(key, headerData);
                            }
                            if (method == HttpMethod.DELETE) return StiRestItemCommands.Delete(key, headerData);
                            return StiRestItemCommands.Save(method, key, headerData, postData);
                    }
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));

                #endregion

                    #region schedulers

                // Schedulers reuse the generic item commands. Only the list call is narrowed by
                // item type; single-item calls go through by key. Every branch returns, so the
                // section cannot fall into the next case, and a branch that breaks would not
                // compile.
                case "schedulers":
                    switch (action)
                    {
                        case "status":
                            if (method == HttpMethod.GET) return StiRestSchedulerCommands.GetStatus(key, headerData);
                            return StiRestSchedulerCommands.SetStatus(method, key, headerData, postData);

                        case "run": return StiRestSchedulerCommands.Run(method, key, headerData, postData);

                        default:
                            if (method == HttpMethod.GET)
                            {
                                // The list is filtered to scheduler items.
                                if (string.IsNullOrWhiteSpace(key)) return StiRestItemCommands.FetchAll(headerData, StiItemIdent.SchedulerItem);
                                return StiRestItemCommands.Get(key, headerData);
                            }
                            if (method == HttpMethod.DELETE) return StiRestItemCommands.Delete(key, headerData);
                            return StiRestItemCommands.Save(method, key, headerData, postData);
                    }
                    #endregion

                    #region reporttemplates

                // Uses the same item-command reuse as schedulers. The list is limited to report
                // templates, and every branch returns.
                case "reporttemplates":
                    switch (action)
                    {
                        case "run": return StiRestReportTemplateCommands.Run(method, key, headerData, postData);
                        case "duplicate": return StiRestReportTemplateCommands.Duplicate(key, headerData);
                        default:
                            if (method == HttpMethod.GET)
                            {
                                if (string.IsNullOrWhiteSpace(key)) return StiRestItemCommands.FetchAll(headerData, StiItemIdent.ReportTemplateItem);
                                return StiRestItemCommands.Get(key, headerData);
                            }
                            if (method == HttpMethod.DELETE) return StiRestItemCommands.Delete(key, headerData);
                            return StiRestItemCommands.Save(method, key, headerData, postData);
                    }
                #endregion

                #region reportsnapshots

                case "reportsnapshots":
                    // The export action is checked before the method, so it accepts any HTTP
                    // method.
                    if (action == "export") return StiRestReportSnapshotCommands.Export(method, key, headerData, postData);

                    if (method == HttpMethod.GET)
                    {
                        // The list is limited to report snapshots; get, delete and save are not
                        // filtered by type.
                        if (string.IsNullOrWhiteSpace(key)) return StiRestItemCommands.FetchAll(headerData, StiItemIdent.ReportSnapshotItem);
                        return StiRestItemCommands.Get(key, headerData);
                    }
                    if (method == HttpMethod.DELETE) return StiRestItemCommands.Delete(key, headerData);
                    return StiRestItemCommands.Save(method, key, headerData, postData);
                #endregion

                #region files

                // Uses a separate file command set, not the generic item commands.
                case "files":
                    if (method == HttpMethod.GET)
                    {
                        if (string.IsNullOrWhiteSpace(key)) return StiRestFilesCommands.FetchAll(headerData);
                        return StiRestFilesCommands.Get(key, headerData);
                    }
                    if (method == HttpMethod.DELETE) return StiRestFilesCommands.Delete(key, headerData);
                    return StiRestFilesCommands.Save(method, key, headerData, postData);
                #endregion

                #region forms

                case "forms":
                    // The "submissions" action only answers GET.
                    if (action == "submissions")
                    {
                        if (method == HttpMethod.GET) return StiRestFormCommands.GetSubmissionsInfo(key, headerData);
                        return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    }
                    // POST saves a response for the form key and passes only the body, not the
                    // header data.
                    if (method == HttpMethod.POST) return StiRestFormCommands.SaveResponse(key, postData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                #endregion

                #region tinykeys

                case "tinykeys":
                    // GET only; the key names the object to look up.
                    if (method == HttpMethod.GET) return StiRestTinyKeyCommands.GetObject(key, headerData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    #endregion

                    #region task

                case "task":
                    // Every method is passed to one handler, which receives the method itself.
                    return StiRestTaskCommands.Get(method, key, headerData, postData);

                    #endregion

                    #region unsubscribe-2003

                case "unsubscribe-2003":
                    // POST only, with the key, header data and body passed on.
                    if (method == HttpMethod.POST) return StiRestUserCommands.UnsubscribeSendPulse(key, headerData, postData);
                    return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
                    #endregion
            }

            // A null command from an empty URL matches no case in a C# string switch and ends
            // here, as does any unknown name.
            return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command"));
        }
    }
}
