/*
 * Receives JSON requests from the designer page through the single script-callable Action method
 * and answers with JSON text. Requests named Initialize, GetLocalization, GetFonts and
 * InterfaceEvent are handled here; InterfaceEvent raises one of the internal events that the
 * control core forwards to its subscribers. All other actions go to DorlaRelForm.ProcessRequest.
 * Most answers are wrapped by Json into an object with data and contentType fields, and any
 * exception becomes a text/plain answer instead of reaching the page. The properties are filled by
 * the control core and read during Initialize.
 */
namespace Stimulsoft.Form.Designer
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Stimulsoft.Base;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;
    using Stimulsoft.Base.Server;
    using Stimulsoft.Form.Helpers;
    using Stimulsoft.Form.Web;

    #endregion Using

    /// <summary>
    /// ComVisible so that WebView2 can expose the instance to page script as a host object; its
    /// public members form the interface the page can call.
    /// </summary>
    [ComVisible(true)]
    public class StiFormDesignerHost
    {
        #region Constructors

        internal StiFormDesignerHost()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The request's action field is the dispatch key; a missing field throws and comes back as
        /// the error answer. GetFonts and InterfaceEvent return the bare text {} rather than a
        /// wrapped answer, and an unknown interface event is ignored with the same result.
        /// </summary>
        public string Action(string json)
        {
            try
            {
                JObject requestData = JObject.Parse(json);
                string action = requestData["action"].ToString();

                string result;
                if (action == "Initialize")
                    result = Initialize(requestData);
                else if (action == "GetLocalization")
                {
                    string? localizationIdentifier = requestData["localization"].Value<string>();
                    string localization = LocalizationTextRequested?.Invoke(localizationIdentifier);

                    // The localization key is added only when text is present, so an absent or
                    // empty text yields data as an empty object.
                    Hashtable retValue = new Hashtable();
                    if (string.IsNullOrEmpty(localization) == false)
                        retValue["localization"] = localization;

                    result = Json(retValue);
                }
                else if (action == "GetFonts")
                {
                    // Answers only when the first requested font has one specific family name. Its
                    // TTF file is read relative to the current directory and embedded as a base64
                    // data URI, and a missing file becomes the error answer.
                    if (requestData["fonts"] != null && requestData["fonts"].Count() > 0 && requestData["fonts"][0][@"fontFamily"].ToString() == "Mrs. Monster")
                    {
                        List<Hashtable> fonts = new List<Hashtable>();

                        var mrsMonster = new Hashtable();
                        var bytes = File.ReadAllBytes("Fonts/mrsmonster.ttf");
                        mrsMonster["contentForCss"] = "data:application/x-font-ttf;base64," + Convert.ToBase64String(bytes);
                        mrsMonster["originalFontFamily"] = "Mrs. Monster";

                        fonts.Add(mrsMonster);

                        result = Json(fonts);
                    }
                    else
                        result = "{}";
                }
                else if (action == "InterfaceEvent")
                {
                    string interfaceEvent = requestData["event"].ToString();
                    switch (interfaceEvent)
                    {
                        case "RibbonFileClick":
                            FileTabClicked?.Invoke();
                            break;

                        case "DefaultLocalizationButtonClick":
                        // Both localization buttons report the chosen locale in the same way.
                        case "LocalizationButtonClick":
                            string? selectedLocale = requestData["localization"].Value<string>();
                            LocaleSelected?.Invoke(selectedLocale);
                            break;

                        case "ExpiredTrialButtonClick":
                            ExpiredTrialButtonClicked?.Invoke();
                            break;

                        case "LogoutButtonClick":
                            LogoutButtonClicked?.Invoke();
                            break;

                        case "ExportButtonClick":
                            ExportButtonClicked?.Invoke();
                            break;

                        case "AccountButtonClick":
                            AccountButtonClicked?.Invoke();
                            break;

                        case "PublishButtonClick":
                            PublishButtonClicked?.Invoke();
                            break;

                        case "CloudButtonClick":
                            CloudButtonClicked?.Invoke();
                            break;

                        case "ShareButtonClick":
                            ShareButtonClicked?.Invoke();
                            break;

                        case "SaveToCloudButtonClickForDesigner":
                            SavingToCloudInvoked?.Invoke();
                            break;

                        case "SaveButtonClick":
                            SaveButtonClicked?.Invoke();
                            break;

                    }
                    result = "{}";
                }
                else
                {
                    // PDF content is passed as a byte array, which Json.NET writes as a base64
                    // string. Every other result is labelled application/json, whatever its own
                    // content type.
                    DorlaRelFormResult formResult = DorlaRelForm.ProcessRequest(requestData);
                    result = formResult.ContentType == "application/pdf"
                        ? Json(formResult.Content as byte[], formResult.ContentType)
                        : Json(formResult.Content, "application/json");
                }

                return result;
            }
            catch (Exception e)
            {
                // The message and stack trace are joined by a line break and returned as data with
                // the text/plain content type.
                string data = e.Message + "\r\n" + e.StackTrace;
                string result = Json(data, "text/plain");
                return result;
            }
        }

        /// <summary>
        /// Wraps any value as an object with data and contentType fields. EscapeHtml writes
        /// HTML-significant characters as unicode escapes, and the contract resolver camel-cases
        /// the property names of serialized objects such as the account user.
        /// </summary>
        private static string Json(object data, string type = "application/json")
        {
            Hashtable variables = new Hashtable
            {
                ["data"] = data,
                ["contentType"] = type
            };

            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                StringEscapeHandling = StringEscapeHandling.EscapeHtml,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };
            var result = JsonConvert.SerializeObject(variables, settings);
            return result;
        }
        /// <summary>
        /// Each locale becomes a table holding its name plus .xml as the file name, along with its
        /// language, description and culture name. Initialize calls this only when locales have
        /// been set.
        /// </summary>
        private static List<Hashtable> GetLocalizationsList(IEnumerable<StiLocaleInfo> localeInfos)
        {
            static Hashtable CreateLocalizationEntry(StiLocaleInfo localeInfo) => new Hashtable
            {
                ["FileName"] = localeInfo.Name + ".xml",
                ["Language"] = localeInfo.Language,
                ["Description"] = localeInfo.Description,
                ["CultureName"] = localeInfo.CultureName
            };

            return localeInfos.Select(CreateLocalizationEntry).ToList();
        }

        /// <summary>
        /// Collects everything the page needs at start. Text set through InitialLocalizationText
        /// wins; only when it is null or empty is LocalizationTextRequested asked for the page's
        /// currentLocalization. A missing or unparsable scaleFactor throws, making Action return
        /// the error answer.
        /// </summary>
        private string Initialize(JObject data)
        {
            Hashtable retValue = new Hashtable();

            string? localization = InitialLocalizationText;
            if (string.IsNullOrEmpty(localization))
            {
                string? localizationName = data[@"currentLocalization"].Value<string>();
                localization = LocalizationTextRequested?.Invoke(localizationName);
            }
            if (string.IsNullOrEmpty(localization) == false)
                retValue["localization"] = localization;

            retValue["fontFamilies"] = DorlaRelFormHelper.GetSystemFontFamilies();

            if (InitialUser != null)
                retValue["accountUserProperties"] = InitialUser;

            retValue["licenseProducts"] = StiLicenseHelper.LicenseKey()?.Products;

            // The creation date is formatted with a fixed en-US culture so the text does not vary
            // with the machine's culture.
            retValue["creationDate"] = StiVersion.Created.ToString(CultureInfo.CreateSpecificCulture("en-US"));
            retValue["version"] = "2024.2.3.0";

            if(AvailableLocales != null)
                retValue["localizationList"] = GetLocalizationsList(AvailableLocales);

            retValue["imagesArray"] = DorlaRelForm.GetImagesArray(double.Parse(data["scaleFactor"].ToString()), true);

            retValue["assemblyInfo"] = StiLicenseHelper.GetAssemblyInfo();

            // A template is loaded only for a non-blank formName, and only through
            // GetTemplatePath.
            if (data["properties"] != null && data["properties"]["formName"] != null && !string.IsNullOrWhiteSpace(data["properties"]["formName"].ToString()))
                retValue["form"] = File.ReadAllText(GetTemplatePath(data["properties"]["formName"].ToString()), Encoding.UTF8);

            string result = Json(retValue);
            return result;
        }

        /// <summary>
        /// Resolves formName inside the Templates folder under the current directory. The trailing
        /// separator stops a sibling folder such as Templates2 from passing the prefix check. Names
        /// that climb out, such as ../a.json, or absolute paths elsewhere resolve outside the
        /// folder and throw.
        /// </summary>
        private static string GetTemplatePath(string formName)
        {
            string templatesFolder = Path.GetFullPath("Templates");
            if (!templatesFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                templatesFolder += Path.DirectorySeparatorChar;

            string templatePath = Path.GetFullPath(Path.Combine(templatesFolder, formName));
            if (!templatePath.StartsWith(templatesFolder, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The form name does not refer to a file in the Templates folder.");

            return templatePath;
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// The control core sets these, and only Initialize reads them.
        /// </summary>
        internal string InitialLocalizationText { private get; set; }

        internal IEnumerable<StiLocaleInfo> AvailableLocales { private get; set; }

        internal IStiAccountUser InitialUser { get; set; }

        #endregion Properties

        #region Events

        /// <summary>
        /// Raised from Action, each under a page request or interface event name; a missing
        /// subscriber is skipped through the null-conditional invoke.
        /// </summary>
        internal event Func<string?, string>? LocalizationTextRequested;
        internal event Action? FileTabClicked;
        internal event Action? LogoutButtonClicked;
        internal event Action? AccountButtonClicked;
        internal event Action? CloudButtonClicked;
        internal event Action? ShareButtonClicked;
        internal event Action? ExportButtonClicked;
        internal event Action? PublishButtonClicked;
        internal event Action<string>? LocaleSelected;
        internal event Action? ExpiredTrialButtonClicked;
        internal event Action? SavingToCloudInvoked;
        internal event Action? SaveButtonClicked;
        #endregion Events
    }
}
