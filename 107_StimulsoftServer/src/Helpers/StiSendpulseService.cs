/*
 * Wraps the remote mail service's HTTP API for user registration: email verification, adding users
 * to address books, removing them, and sending a templated welcome mail. Every call goes through
 * SendRequest, which form-encodes a dictionary, adds the bearer token that GetToken fetches in the
 * constructor, and returns a dictionary with "http_code" and "data" entries. The token and the
 * retry flag are instance state shared by every call on one instance, including calls started on
 * thread-pool tasks by the Run methods. Most methods swallow failures, so callers get empty or
 * null results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using System.Web;

namespace Stimulsoft.Server.Helpers
{
    internal class StiSendpulseService
    {
        /// <summary>
        /// Bearer token sent by SendRequest; GetToken first sets it to a hash value, so it is never
        /// null after construction even when the token request fails.
        /// </summary>
        private string tokenName;
        /// <summary>
        /// Re-authentication guard read by SendRequest: 0 allows one token refresh on a 401, and
        /// any other value makes a 401 go back to the caller.
        /// </summary>
        private int refreshToken;

        /// <summary>
        /// Callers pass the output of CheckLocalization, so only "ru", "de" and "en" arrive here;
        /// every value other than "ru" and "de" gets the last id.
        /// </summary>
        private string GetTemplateId(string localization)
        {
            if (localization.ToLower() == "ru") return "493041";
            if (localization.ToLower() == "de") return "493050"; 
            // for English language
            return "489743";
        }

        private string GetMailingListsId(string localization)
        {
            if (localization.ToLower() == "ru") return "1142995";
            if (localization.ToLower() == "de") return "1142994";
            // for English language
            return "1142189";
        }

        /// <summary>
        /// Matches case-insensitively and falls back to "en" for null, empty or any other code, for
        /// example "DE" gives "de" and "fr" gives "en".
        /// </summary>
        private string CheckLocalization(string localization)
        {
            if (!string.IsNullOrEmpty(localization))
            {
                if (localization.ToLower() == "ru") return "ru";
                if (localization.ToLower() == "de") return "de";
            }

            // defatul is English
            return "en";
        }

        /// <summary>
        /// Returns an empty dictionary when the request fails before a status is read; otherwise
        /// "http_code" holds the status and "data" holds parsed JSON (success) or the raw body text
        /// (error).
        /// </summary>
        private Dictionary<string, object> SendRequest(string path, string method, Dictionary<string, object> data, bool useToken = true)
        {
            // Keeps the path without the query string so the retry after a 401 does not append the
            // GET parameters a second time.
            string pathError = path;
            string responseString = null;
            var response = new Dictionary<string, object>();
            try
            {
                string requestString = "";
                if (data != null && data.Count > 0)
                {
                    requestString = MakeRequestString(data);
                }

                method = method.ToUpper();
                
                if (method == "GET" && requestString.Length > 0)
                {
                    path =  path + "?" + requestString;
                }

                // ServicePointManager is static, so this setting applies to every later web
                // request in the process, not just this one.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

                var request = (HttpWebRequest)WebRequest.Create("https://api.sendpulse.com/" + path);
                request.Method = method;
                // GetToken passes useToken false so the token request itself carries no
                // Authorization header.
                if (useToken && tokenName != null)
                    request.Headers.Add("Authorization", "Bearer " + this.tokenName);

                if (method != "GET")
                {
                    // ASCII is enough because MakeRequestString URL-encodes every key and value.
                    byte[] dataStream = Encoding.ASCII.GetBytes(requestString);

                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = dataStream.Length;
                    Stream newStream = request.GetRequestStream();
                    newStream.Write(dataStream, 0, dataStream.Length);
                    newStream.Close();
                }

                try
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                    var code = httpResponse.StatusCode;
                    response.Add("http_code", (int)code);
                    responseString = new StreamReader(httpResponse.GetResponseStream()).ReadToEnd();

                    if (responseString.Length > 0)
                    {
                        object jsonResponse = null;
                        try
                        {
                            jsonResponse = JsonConvert.DeserializeObject<object>(responseString.Trim());
                            if (jsonResponse.GetType() == typeof(JObject))
                            {
                                jsonResponse = (JObject)jsonResponse;
                            }
                            else if (jsonResponse.GetType() == typeof(JArray))
                            {
                                jsonResponse = (JArray)jsonResponse;
                            }
                        }
                        catch { }
                        response.Add("data", jsonResponse);
                    }
                }
                catch (WebException exception)
                {
                    // Only one re-authentication per token is allowed. refreshToken stays 1 while
                    // the retry runs and goes back to 0 after it, so a second 401 is returned to
                    // the caller instead of recursing without end.
                    var code = ((HttpWebResponse)exception.Response).StatusCode;

                    if (code == HttpStatusCode.Unauthorized && this.refreshToken == 0)
                    {
                        // GetToken resets refreshToken to 0 when it succeeds, which is why the
                        // flag is set back to 1 before the retry.
                        this.refreshToken++;
                        this.GetToken();
                        this.refreshToken = 1;
                        response = this.SendRequest(pathError, method, data, useToken);
                        this.refreshToken = 0;
                    }
                    else
                    {
                        // Reached for any error status other than a first 401, including a 401
                        // during the retry; "data" holds the raw body string here, not parsed
                        // JSON.
                        response.Add("http_code", (int)code);
                        responseString = new StreamReader(exception.Response.GetResponseStream()).ReadToEnd();
                        response.Add("data", responseString);
                    }
                }
            }
            catch { }

            return response;
        }

        /// <summary>
        /// Builds key=value pairs joined by '&amp;', with keys and values URL-encoded as UTF-8, for
        /// example {"grant_type":"client_credentials","id":"7"} gives
        /// "grant_type=client_credentials&amp;id=7". A JObject or JArray is not a .NET array, so it
        /// goes through ToString and is sent as JSON text in one field.
        /// </summary>
        private string MakeRequestString(Dictionary<string, object> data)
        {
            var sb = new StringBuilder(64);
            foreach (KeyValuePair<string, object> parameter in data)
            {
                if (sb.Length != 0)
                    sb.Append('&');

                string key = HttpUtility.UrlEncode(parameter.Key, Encoding.UTF8);

                // generate name[]=value1&name[]=value2 for array values
                if (parameter.Value.GetType().IsArray)
                {
                    foreach (object value in (Array)parameter.Value)
                    {
                        sb.Append(key);
                        sb.Append("[]=");
                        sb.Append(HttpUtility.UrlEncode(value.ToString(), Encoding.UTF8));
                    }
                    continue;
                }

                sb.Append(key);
                sb.Append('=');
                sb.Append(HttpUtility.UrlEncode(parameter.Value.ToString(), Encoding.UTF8));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Hashes the ASCII bytes of the input and writes each of the 16 hash bytes as two
        /// uppercase hex digits, giving a 32-character string.
        /// </summary>
        private static string GetMD5(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Sends the client credentials without a token; on any status other than 200 the hash
        /// value set first stays in tokenName and is sent as the bearer.
        /// </summary>
        private void GetToken()
        {
            this.tokenName = GetMD5(":" + ":");
            var data = new Dictionary<string, object>
            {
                {"grant_type", "client_credentials"},
                {"client_id", "YOUR_CLIENT_ID"},
                {"client_secret", "YOUR_CLIENT_SECRET"}
            };

            Dictionary<string, object> response = null;
            try
            {
                response = this.SendRequest("oauth/access_token", "POST", data, false);
            }
            catch { }

            if (response == null || !response.ContainsKey("http_code") || (int)response["http_code"] != 200)
            {
                return;
            }

            // Clears the retry guard so a later 401 may trigger one more refresh.
            this.refreshToken = 0;

            var result = (JObject)response["data"];
            if (result.GetType() == typeof(JObject))
            {
                this.tokenName = result["access_token"].ToString();
            }
        }

        /// <summary>
        /// Each instance makes a network token request while it is constructed.
        /// </summary>
        public static StiSendpulseService New() => new StiSendpulseService();

        public StiSendpulseService()
        {
            this.GetToken();
        }
        
        internal void RunStartRegistrationUser(StiUser user, string localization)
        {
            // Fire-and-forget: the caller does not wait, and the async void method cannot report
            // errors back.
            Task.Run(() => this.StartRegistrationUserAsync(user, localization));
        }

        /// <summary>
        /// Guests are skipped. When verification starts, the method polls every 10 seconds up to 6
        /// times, about one minute, and the first result without an error decides the outcome. If
        /// verification cannot start or every poll errors, checkVerify stays true and the user is
        /// subscribed anyway.
        /// </summary>
        internal async void StartRegistrationUserAsync(StiUser user, string localization)
        {
            if (user.IsGuest) return;

            var email = user.UserName;
            var checkVerify = true;

            // start verify email
            var result = this.SendSingleToVerify(email);

            if (result != null && !result.IsError && result.IsTrue)
            {
                int refreshCount = 6;
                while (refreshCount > 0)
                {
                    await Task.Delay(TimeSpan.FromSeconds(10));
                    refreshCount--;

                    result = this.GetVerifySingleResult(email);
                    if (result != null && (result == null || !result.IsError))
                    {
                        checkVerify = result.IsTrue;
                        break;
                    }
                }
            }

            try
            {
                this.ProcessVerifyUser(checkVerify, user, localization);
            }
            catch { }
        }

        /// <summary>
        /// A verified address is subscribed to the localized list; otherwise the stored user is
        /// reloaded by key and saved with Activated and Newsletters cleared, so the save starts
        /// from the stored record and not from the object passed in.
        /// </summary>
        private void ProcessVerifyUser(bool verify, StiUser user, string localization)
        {
            if (verify)
            {
                this.RunAddUserSingleOptIn(user, localization);
            }
            else
            {
                user = StiUsers.Table.GetByKey(user.Key, false, false);
                user.Activated = false;
                user.Newsletters = false;
                StiUsers.Table.Save(user);
            }
        }

        internal void RunAddUserSingleOptIn(StiUser user, string localization)
        {
            Task.Run(() => this.AddUserSingleOptIn(user, localization));
        }

        /// <summary>
        /// Uses the same fixed address book as RunAddUserDoubleOptIn instead of the localized one.
        /// </summary>
        internal void AddUserSingleOptInToAllUsers(StiUser user, string localization)
        {
            localization = this.CheckLocalization(localization);
            this.AddUserToMailingLists(user, localization, "1143003");
        }

        internal void AddUserSingleOptIn(StiUser user, string localization)
        {
            localization = this.CheckLocalization(localization);
            var mailListsId = this.GetMailingListsId(localization);
            this.AddUserToMailingLists(user, localization, mailListsId);
        }

        /// <summary>
        /// Sends one recipient with name and localization variables; the emails array reaches the
        /// request as JSON text, and the response and any error are ignored.
        /// </summary>
        private void AddUserToMailingLists(StiUser user, string localization, string mailListsId)
        {
            try
            {
                var data = new Dictionary<string, object>
                {
                    {"id", mailListsId},
                };

                var recipient = new JObject();
                recipient.Add("email", user.UserName);

                var variables = new JObject();
                variables.Add("First Name", user.FirstName);
                variables.Add("Last Name", user.LastName);
                variables.Add("Localization", localization);
                recipient.Add("variables", variables);

                var emails = new JArray();
                emails.Add(recipient);

                data.Add("emails", emails);

                this.SendRequest($"addressbooks/{mailListsId}/emails", "POST", data);
            }
            catch { }
        }

        /// <summary>
        /// Despite its name this runs on the caller's thread. Without a localization it reads the
        /// user's stored settings, then adds sender_email and confirmation fields that the single
        /// opt-in path does not send.
        /// </summary>
        internal void RunAddUserDoubleOptIn(StiUser user, string localization = null)
        {
            try
            {
                if (string.IsNullOrEmpty(localization))
                {
                    localization = StiUserCommandExecutors.Login.GetUserSettings(false, user.Key).Localization;
                }
                localization = this.CheckLocalization(localization);

                var data = new Dictionary<string, object>
                {
                    {"id", "1143003"},
                };

                var recipient = new JObject();
                recipient.Add("email", user.UserName);

                var variables = new JObject();
                variables.Add("First Name", user.FirstName);
                variables.Add("Last Name", user.LastName);
                variables.Add("Localization", localization);
                recipient.Add("variables", variables);

                var emails = new JArray();
                emails.Add(recipient);

                data.Add("emails", emails);
                data.Add("sender_email", "hello@newsletter.example");
                data.Add("confirmation", "force");

                this.SendRequest("addressbooks/1143003/emails", "POST", data);
            }
            catch { }
        }

        /// <summary>
        /// Returns null only if building the request or the result throws; a failed HTTP call still
        /// yields a result built from the response dictionary.
        /// </summary>
        internal StiSendpulseResult SendSingleToVerify(string email)
        {
            try
            {
                var data = new Dictionary<string, object>
                {
                    {"email", email},
                };

                var response = this.SendRequest("verifier-service/send-single-to-verify", "POST", data);
                return new StiSendpulseResult(response);
            }
            catch { }

            return null;
        }

        internal StiSendpulseResult GetVerifySingleResult(string email)
        {
            try
            {
                // The query is written into the path and data is null, so SendRequest appends
                // nothing further.
                var response = this.SendRequest($"verifier-service/get-single-result/?email={HttpUtility.UrlEncode(email, Encoding.UTF8)}", "GET", null);
                return new StiSendpulseVerifyResult(response);
            }
            catch { }

            return null;
        }

        internal void RunDeleteUserFromAllBooks(string email)
        {
            Task.Run(() => this.DeleteUserFromAllBooks(email));
        }

        private void DeleteUserFromAllBooks(string email)
        {
            if (string.IsNullOrEmpty(email)) return;

            // An empty or null email returns before any request, so the path never ends in a bare
            // "emails/".
            this.SendRequest($"emails/{email}", "DELETE", null);
        }

        internal void RunSendWelcomeMail(string name, string email, string localization = null)
        {
            Task.Run(() => this.SendWelcomeMail(name, email, localization));
        }

        /// <summary>
        /// Builds the service's send-mail payload: the sender, a single recipient, the template
        /// chosen by localization with the name as its variable, and a subject that drops the name
        /// when it is empty.
        /// </summary>
        private void SendWelcomeMail(string name, string email, string localization = null)
        {
            if (string.IsNullOrEmpty(email)) return;

            var from = new Dictionary<string, object>
            {
                {"name", "Stimulsoft"},
                {"email", "hello@newsletter.example"}
            };

            var recipients = new System.Collections.ArrayList();
            var recipient1 = new Dictionary<string, object>
            {
                {"name", name},
                {"email", email}
            };
            recipients.Add(recipient1);

            var template = new Dictionary<string, object>
            {
                {"id", this.GetTemplateId(this.CheckLocalization(localization))}
            };

            var variables = new Dictionary<string, object>
            {
                {"имя", name},
            };
            template.Add("variables", variables);

            var emaildata = new Dictionary<string, object>
            {
                {"subject", string.IsNullOrEmpty(name) ? "Hello ✌️" : "Hello, " + name + " ✌️"},
                {"template", template},
                {"from", from},
                {"to", recipients}
            };

            this.SmtpSendMail(emaildata);
        }

        /// <summary>
        /// The whole payload is serialized to JSON and sent as the single form field "email";
        /// errors are swallowed.
        /// </summary>
        internal void SmtpSendMail(Dictionary<string, object> emaildata)
        {
            try
            {
                var data = new Dictionary<string, object>
                {
                    {"email", JsonConvert.SerializeObject(emaildata)}
                };

                this.SendRequest("smtp/emails", "POST", data);
            }
            catch { }
        }
    }
}
