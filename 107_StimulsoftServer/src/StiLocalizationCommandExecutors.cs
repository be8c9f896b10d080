/*
 * Serves localization resources to server commands. It finds a Localization folder, either under
 * the web application root or under a server-configured folder, and treats the XML files there as
 * language resources. A language's strings for one set are built by loading an embedded English
 * default and then the language's own file into one buffer. Get checks the requested name against
 * the folder's list, falling back to "en", loads each set flagged in the command as packed XML or
 * Base64 JSON, and stores the results on the command. GetList returns the resource descriptors,
 * and every helper rereads the folder on each call with nothing cached.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Helper;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiLocalizationCommandExecutors
    {
        #region Methods

        /// <summary>
        /// Builds the list returned by GetList. When there are no usable files, the built-in
        /// StiLocResource.Default entries are returned. When files exist but none yields a name and
        /// culture, the result is an empty list, not the defaults. Valid entries are sorted by
        /// LocalizedName.
        /// </summary>
        private static List<StiLocResource> GetLocResources()
        {
            var files = GetLocFiles();

            if (files.Count == 0)
                return StiLocResource.Default.ToList();

            return files
                .Select(GetLocResourceFromFile)
                .Where(f => f != null)
                .OrderBy(r => r.LocalizedName)
                .ToList();
        }

        /// <summary>
        /// Looks up a descriptor by file key, ignoring case because both the name and the
        /// enumerated paths are lowercased; for example "DE" matches ".../de.xml". Returns null
        /// when no file matches or when the file lacks a name or culture.
        /// </summary>
        private static StiLocResource GetLocResource(string name)
        {
            name = name.ToLowerInvariant();

            var file = GetLocFiles().FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);

            if (file == null)
                return null;

            return GetLocResourceFromFile(file);
        }

        /// <summary>
        /// Returns the lowercased full paths of the folder's main language files. An absent folder
        /// gives an empty list, which callers treat as no languages available.
        /// </summary>
        private static List<string> GetLocFiles()
        {
            var folder = GetLocFolder();

            if (folder == null)
                return new List<string>();

            return Directory.EnumerateFiles(folder)
                .Select(f => f.ToLowerInvariant())
                .Where(IsAllowedLocFile)
                .ToList();
        }

        /// <summary>
        /// Gives keys such as "de" or "fr"; Get compares a requested name against these.
        /// </summary>
        private static List<string> GetLocNames()
        {
            return GetLocFiles().Select(Path.GetFileNameWithoutExtension).ToList();
        }

        /// <summary>
        /// Keeps only main language files. "fr.xml" passes, "fr.ext.xml" fails because its name
        /// without extension, "fr.ext", ends with "ext", and "server-fr.xml" fails because it
        /// contains "server". Those two kinds are read directly by the Extended and Server loaders
        /// instead. The paths arrive lowercased, so these checks ignore case.
        /// </summary>
        private static bool IsAllowedLocFile(string file)
        {
            return
                Path.GetExtension(file).EndsWith("xml") &&
                !Path.GetFileNameWithoutExtension(file).EndsWith("ext") &&
                !Path.GetFileNameWithoutExtension(file).Contains("server");
        }

        /// <summary>
        /// Tries the web application root first, then the folder reported by
        /// StiServerFile.Localizations, appending "Localization" to each and returning the first
        /// that exists. Any exception ends the search with null, so if HttpContext.Current is
        /// unavailable the second location is never tried.
        /// </summary>
        private static string GetLocFolder()
        {
            try
            {
                var folder = HttpContext.Current.Server.MapPath("~");

                folder = string.IsNullOrWhiteSpace(folder) ? null : Path.Combine(folder, "Localization");

                if (folder != null && Directory.Exists(folder))
                    return folder;

                folder = StiServerFile.Localizations.GetFolder();

                folder = string.IsNullOrWhiteSpace(folder) ? null : Path.Combine(folder, "Localization");

                if (folder != null && Directory.Exists(folder))
                    return folder;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// GetParam reads the language name, display name and culture from the file. A file without
        /// a name or a culture is skipped by returning null, and a missing display name falls back
        /// to the name. Key is the lowercase file name without extension, the same form GetLocNames
        /// produces.
        /// </summary>
        private static StiLocResource GetLocResourceFromFile(string file)
        {
            if (!File.Exists(file))
                return null;

            string name;
            string localizedName;
            string culture;

            Stimulsoft.Base.Localization.StiLocalization.GetParam(file, out name, out localizedName, out culture);

            if (string.IsNullOrWhiteSpace(name))
                return null;

            if (string.IsNullOrWhiteSpace(localizedName))
                localizedName = name;

            if (string.IsNullOrWhiteSpace(culture))
                return null;

            culture = culture.ToLowerInvariant();

            return new StiLocResource
            {
                Key = Path.GetFileNameWithoutExtension(file),
                Name = name,
                LocalizedName = localizedName,
                Culture = culture
            };
        }

        private static byte[] LoadXml(string name, StiLocalizationSet set)
        {
            return Load(name, StiLocalizationFormatType.Xml, set);
        }

        /// <summary>
        /// JSON results travel as a Base64 string of the UTF-8 JSON text. An empty or failed load
        /// gives null, so Get can tell that nothing was found.
        /// </summary>
        private static string LoadJson(string name, StiLocalizationSet set)
        {
            var data = Load(name, StiLocalizationFormatType.Json, set);

            if (data == null || data.Length == 0)
                return null;

            return System.Convert.ToBase64String(data);
        }

        /// <summary>
        /// Merges two layers for one set: the embedded English default, then the requested language
        /// loaded into the same buffer after it, and rebuilds one XElement from that buffer. XML
        /// output gets an XML declaration line and goes through CydeRoer.Pack, while JSON output is
        /// plain UTF-8. Returns null when the buffer yields no element.
        /// </summary>
        private static byte[] Load(string name, StiLocalizationFormatType type, StiLocalizationSet set)
        {
            // Only used for the Reports set, where it equals the plain name, so the descriptor
            // lookup in SetLocalizationParameters finds the main file.
            var locName = GetCultureLocalizationName(name, set);

            var buffer = StiXmlHashtableConverter.Load(GetDefaultLocalization(set));

            StiXmlHashtableConverter.Load(GetLocalization(set, name), buffer);

            var element = StiXmlHashtableConverter.Load(buffer);

            if (element != null)
            {
                if (type == StiLocalizationFormatType.Xml)
                {
                    // The root's language, description and cultureName attributes are copied from
                    // the file's descriptor; the other sets are returned without them.
                    if (set == StiLocalizationSet.Reports)
                        SetLocalizationParameters(locName, element);

                    var xml = string.Format("{0}\r\n{1}", "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>", element);

                    return CydeRoer.Pack(Encoding.UTF8.GetBytes(xml));
                }

                var json = JsonConvert.SerializeXNode(element, Formatting.Indented);

                return Encoding.UTF8.GetBytes(json);
            }

            return null;
        }

        /// <summary>
        /// Sets no attributes when the descriptor cannot be found, for example for a name that is
        /// absent from the folder.
        /// </summary>
        private static void SetLocalizationParameters(string origFile, XElement element)
        {
            var resource = GetLocResource(origFile);

            if (resource == null)
                return;

            element.SetAttributeValue(XName.Get("language"), resource.Name);
            element.SetAttributeValue(XName.Get("description"), resource.LocalizedName);
            element.SetAttributeValue(XName.Get("cultureName"), resource.Culture);
        }

        /// <summary>
        /// Maps for example "de" to "server-de" for Server, to "de.ext" for Extended, and to "de"
        /// for Reports or any other set.
        /// </summary>
        private static string GetCultureLocalizationName(string name, StiLocalizationSet set)
        {
            if (set == StiLocalizationSet.Server)
                return string.Format("server-{0}", name);

            if (set == StiLocalizationSet.Extended)
                return string.Format("{0}.ext", name);

            return name;
        }

        /// <summary>
        /// Returns null for any value other than exactly one of the three flags; Get passes one
        /// flag at a time.
        /// </summary>
        private static XElement GetLocalization(StiLocalizationSet set, string name)
        {
            if (set == StiLocalizationSet.Server)
                return GetServerLocalization(name);

            if (set == StiLocalizationSet.Reports)
                return GetReportsLocalization(name);

            if (set == StiLocalizationSet.Extended)
                return GetExtendedLocalization(name);

            return null;
        }

        /// <summary>
        /// Reads server-&lt;name&gt;.xml from the localization folder, and "be" is served the
        /// Russian file. Returns null if the folder or the file is missing.
        /// </summary>
        private static XElement GetServerLocalization(string name)
        {
            if (name == "be")
                return GetServerLocalization("ru");

            var folder = GetLocFolder();

            if (folder == null)
                return null;

            var file = Path.Combine(folder, string.Format("server-{0}.xml", name));

            if (!File.Exists(file))
                return null;

            using (var stream = File.OpenRead(file))
            {
                return XElement.Load(stream);
            }
        }

        /// <summary>
        /// Opens &lt;name&gt;.xml without checking that it exists, so a missing file throws. Get
        /// only asks for names found in the folder or for "en", and it catches that exception and
        /// records it on the command.
        /// </summary>
        private static XElement GetReportsLocalization(string name)
        {
            var folder = GetLocFolder();

            if (folder == null)
                return null;

            using (var stream = File.OpenRead(Path.Combine(folder, string.Format("{0}.xml", name))))
            {
                return XElement.Load(stream);
            }
        }

        /// <summary>
        /// Prefers &lt;name&gt;.ext.xml in the localization folder; File.Exists returns false for
        /// the null path used when there is no folder. Otherwise "be" and "ua" fall back to "ru",
        /// and only en, de, fr and ru have embedded copies. Any other name gives null.
        /// </summary>
        private static XElement GetExtendedLocalization(string name)
        {
            var folder = GetLocFolder();
            var file = folder == null ? null : Path.Combine(folder, string.Format("{0}.ext.xml", name));

            if (File.Exists(file))
            {
                using (var stream = File.OpenRead(file))
                {
                    return XElement.Load(stream);
                }
            }

            if (name == "be" || name == "ua")
                return GetExtendedLocalization("ru");

            if (name != "en" && name != "de" && name != "fr" && name != "ru")
                return null;

            using (var stream = typeof(StiLocalizationExt).Assembly.GetManifestResourceStream(string.Format("Stimulsoft.Report.Helper.{0}.ext.xml", name)))
            {
                return XElement.Load(stream);
            }
        }

        /// <summary>
        /// Picks the embedded English resource from the assembly that owns each set; these form the
        /// base layer in Load.
        /// </summary>
        private static XElement GetDefaultLocalization(StiLocalizationSet set)
        {
            if (set == StiLocalizationSet.Server)
                return GetDefaultServerLocalization();

            if (set == StiLocalizationSet.Reports)
                return GetDefaultReportsLocalization();

            if (set == StiLocalizationSet.Extended)
                return GetDefaultExtendedLocalization();

            return null;
        }

        private static XElement GetDefaultServerLocalization()
        {
            using (var stream = typeof(ResourceAccess).Assembly.GetManifestResourceStream("Stimulsoft.Server.Objects.Resources.Localizations.server-en.xml"))
            {
                return XElement.Load(stream);
            }
        }

        private static XElement GetDefaultExtendedLocalization()
        {
            using (var stream = typeof(StiLocalizationExt).Assembly.GetManifestResourceStream("Stimulsoft.Report.Helper.en.ext.xml"))
            {
                return XElement.Load(stream);
            }
        }

        private static XElement GetDefaultReportsLocalization()
        {
            using (var stream = typeof(StiLocalization).Assembly.GetManifestResourceStream("Stimulsoft.Base.Localization.en.xml"))
            {
                return XElement.Load(stream);
            }
        }
        #endregion

        #region Executors

        /// <summary>
        /// Executes StiLocalizationCommands.Get: it checks Name, resolves it to a known language,
        /// and fills the result fields for each set flagged in Set.
        /// </summary>
        internal class Get : StiCommandExecutor
        {
            #region Methods

            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiLocalizationCommands.Get;

                // Marks the command fine before work starts. Failing paths below replace this
                // through MakeWrong, and success marks it fine again at the end.
                command.MakeFine(true);

                try
                {
                    // Returns early when this check chain on Name returns true, before Name is
                    // dereferenced below.
                    if (command.MakeWrong().IsNullOrEmpty(command.Name).IsNotSpecified("Name"))
                        return;

                    command.Name = command.Name.ToLowerInvariant();

                    // Holds true when none of the folder's names equals the request, and in that
                    // case the request falls back to "en". With no localization folder the list is
                    // empty, so every request becomes "en".
                    var isExist = StiLocalizationCommandExecutors.GetLocNames().All(f => f != command.Name);

                    if (isExist)
                        command.Name = "en";

                    if (command.Type == StiLocalizationFormatType.Xml)
                    {
                        // Set is a flag combination, so one call can fill several results. Each
                        // set is loaded separately with the same name.
                        if ((command.Set & StiLocalizationSet.Extended) > 0)
                            command.ResultExtendedResource = StiLocalizationCommandExecutors.LoadXml(command.Name, StiLocalizationSet.Extended);

                        if ((command.Set & StiLocalizationSet.Reports) > 0)
                            command.ResultReportsResource = StiLocalizationCommandExecutors.LoadXml(command.Name, StiLocalizationSet.Reports);

                        if ((command.Set & StiLocalizationSet.Server) > 0)
                            command.ResultServerResource = StiLocalizationCommandExecutors.LoadXml(command.Name, StiLocalizationSet.Server);

                        // Reports not found only if every result is null, which also happens when
                        // Set has none of the three flags. One successful set is enough.
                        if (command.ResultExtendedResource == null && command.ResultReportsResource == null && command.ResultServerResource == null)
                        {
                            command.MakeWrong(StiNotice.IsNotFound(command.Name), true);
                            return;
                        }
                    }
                    else
                    {
                        if ((command.Set & StiLocalizationSet.Extended) > 0)
                            command.ResultExtendedJson = StiLocalizationCommandExecutors.LoadJson(command.Name, StiLocalizationSet.Extended);

                        if ((command.Set & StiLocalizationSet.Reports) > 0)
                            command.ResultReportsJson = StiLocalizationCommandExecutors.LoadJson(command.Name, StiLocalizationSet.Reports);

                        if ((command.Set & StiLocalizationSet.Server) > 0)
                            command.ResultServerJson = StiLocalizationCommandExecutors.LoadJson(command.Name, StiLocalizationSet.Server);

                        if (command.ResultExtendedJson == null && command.ResultReportsJson == null && command.ResultServerJson == null)
                        {
                            command.MakeWrong(StiNotice.IsNotFound(command.Name), true);
                            return;
                        }
                    }

                    // ResultName tells the caller which language was actually served, for example
                    // "en" after a fallback.
                    command.ResultName = command.Name;
                }
                catch (System.Exception ex)
                {
                    // Any failure, including a missing reports file, leaves the command marked
                    // wrong with the exception. Results already filled are not cleared.
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
            #endregion
        }

        /// <summary>
        /// Lists the available languages; the catch turns folder or file read errors into a failed
        /// command.
        /// </summary>
        internal class GetList : StiCommandExecutor
        {
            #region Methods

            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiLocalizationCommands.GetList;

                try
                {
                    command.ResultResources = StiLocalizationCommandExecutors.GetLocResources();
                }
                catch (System.Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
            #endregion
        }
        #endregion
    }
}
