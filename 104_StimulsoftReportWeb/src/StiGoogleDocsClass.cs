/*
 * Bridges an XML request protocol to a Google Docs provider: each public method parses a request
 * string, signs in, performs one document operation and returns an XML reply or an error string.
 * Every method reads its parameters from the children of the request document's last top-level
 * node, with the password carried as Base64 of UTF-8 text and URL fields passed through
 * XmlConvert.DecodeName. Each call creates its own StiGoogleDocsProvider, calls Login, checks
 * IsLogged, runs the operation and then Logout, so no provider or session state is shared between
 * calls. Success yields an XML document rooted at a GoogleDocs element, while a failed login or
 * any exception yields "ServerError:" followed by the message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Stimulsoft.Cloud.GoogleDocs;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Holds only static methods and no fields, so each request is handled on its own and the
    /// methods can be called in any order.
    /// </summary>
    internal class StiGoogleDocsClass
    {
        /// <summary>
        /// Returns a GoogleDocs element with one Value child per string from GetDocsForSilverlight,
        /// or a ServerError string when login fails or the provider throws.
        /// </summary>
        public static string GetDocs(string stringData)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the request
            // names.
            xml.XmlResolver = null;
            xml.LoadXml(stringData);

            string login = string.Empty;
            string password = string.Empty;
            // LastChild is the root element when nothing follows it in the request; unknown child
            // names are ignored, and a repeated name keeps its last value.
            foreach (XmlNode node in xml.LastChild.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        login = node.InnerText;
                        break;

                    case "Password":
                        // The password arrives Base64-encoded, so a value that is not valid Base64
                        // throws FormatException here, before the try block, and the caller gets
                        // an exception instead of a ServerError reply.
                        password = Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;
                }
            }

            StiGoogleDocsProvider provider = new StiGoogleDocsProvider();
            List<string> li = null;
            string error = null;
            try
            {
                // Login does not throw on bad credentials in every case, so IsLogged is checked
                // afterwards to tell a rejected login apart from a completed one.
                provider.Login(login, password);
                if (provider.IsLogged)
                {
                    li = provider.GetDocsForSilverlight();
                    // Logout runs only on the success path; if GetDocsForSilverlight throws,
                    // control jumps to the catch and Logout is not called.
                    provider.Logout();
                }
                else
                {
                    error = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                // Any provider exception is turned into the error text, so callers see it only as
                // the ServerError reply.
                error = ex.Message;
            }

            if (error == null)
            {
                xml = new XmlDocument();
                XmlDeclaration xmlDeclaration = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmlDeclaration);

                XmlElement googleDocs = xml.CreateElement("GoogleDocs");
                xml.AppendChild(googleDocs);
                foreach (string value in li)
                {
                    XmlElement val = xml.CreateElement("Value");
                    // Each string is set as InnerXml, so it is parsed as markup and its elements
                    // become children of Value rather than escaped text.
                    val.InnerXml = value;
                    googleDocs.AppendChild(val);
                }

                return xml.OuterXml;
            }
            // The "ServerError:" prefix lets the client tell failures apart from the XML replies,
            // which start with an XML declaration.
            return "ServerError:" + error;
        }

        /// <summary>
        /// Creates a collection under an optional parent and returns its ResourceId inside a
        /// GoogleDocs element.
        /// </summary>
        public static string CreateCollection(string stringData)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(stringData);

            string login = string.Empty;
            string password = string.Empty;
            string title = string.Empty;
            string contentUrl = string.Empty;
            foreach (XmlNode node in xml.LastChild.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        login = node.InnerText;
                        break;

                    case "Password":
                        password = Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;

                    case "Title":
                        title = node.InnerText;
                        break;

                    case "ContentURL":
                        // DecodeName reverses XML name escaping, so for example "_x0020_" in the
                        // text becomes a space in the URL.
                        contentUrl = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;
                }
            }

            StiGoogleDocsProvider provider = new StiGoogleDocsProvider();
            StiDocumentEntry obj = null;
            string error = null;
            try
            {
                provider.Login(login, password);
                if (provider.IsLogged)
                {
                    StiDocumentEntry parent = null;
                    // Without a ContentURL the parent stays null and Create receives null as its
                    // parent argument.
                    if (!string.IsNullOrEmpty(contentUrl))
                    {
                        parent = new StiDocumentEntry();
                        parent.ContentURL = contentUrl;
                    }
                    obj = provider.Create(parent, title, true);
                    provider.Logout();
                }
                else
                {
                    error = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            if (error == null)
            {
                xml = new XmlDocument();
                XmlDeclaration xmlDeclaration = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmlDeclaration);

                XmlElement googleDocs = xml.CreateElement("GoogleDocs");
                xml.AppendChild(googleDocs);

                XmlElement resourceId = xml.CreateElement("ResourceId");
                // obj is non-null here, since error stays null only when Create returned without
                // throwing.
                resourceId.InnerText = obj.ResourceId;
                googleDocs.AppendChild(resourceId);

                return xml.OuterXml;
            }
            return "ServerError:" + error;
        }

        /// <summary>
        /// Deletes the entry identified by the Title, EditURL and SelfURL fields of the request.
        /// </summary>
        public static string Delete(string stringData)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(stringData);

            string login = string.Empty;
            string password = string.Empty;
            // The entry is built only from request fields, without a lookup, so any field the
            // request omits keeps the entry's default value.
            StiDocumentEntry obj = new StiDocumentEntry();
            foreach (XmlNode node in xml.LastChild.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        login = node.InnerText;
                        break;

                    case "Password":
                        password = Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;

                    case "Title":
                        obj.Title = node.InnerText;
                        break;

                    case "EditURL":
                        obj.EditURL = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;

                    case "SelfURL":
                        obj.SelfURL = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;
                }
            }

            StiGoogleDocsProvider provider = new StiGoogleDocsProvider();
            string error = null;
            try
            {
                provider.Login(login, password);
                if (provider.IsLogged)
                {
                    // Delete returns nothing here; reaching Logout without an exception is what
                    // counts as success.
                    provider.Delete(obj);
                    provider.Logout();
                }
                else
                {
                    error = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            if (error == null)
            {
                xml = new XmlDocument();
                XmlDeclaration xmlDeclaration = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmlDeclaration);

                XmlElement googleDocs = xml.CreateElement("GoogleDocs");
                xml.AppendChild(googleDocs);

                // Success is an empty GoogleDocs element, since there is no data to send back.
                return xml.OuterXml;
            }
            return "ServerError:" + error;
        }

        /// <summary>
        /// Downloads the entry described by Title, ContentType and ContentURL and returns its
        /// content as the children of the GoogleDocs element.
        /// </summary>
        public static string Download(string stringData)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(stringData);

            string login = string.Empty;
            string password = string.Empty;
            // ContentType is stored as given, while ContentURL is name-decoded like the other
            // URLs.
            StiDocumentEntry obj = new StiDocumentEntry();
            foreach (XmlNode node in xml.LastChild.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        login = node.InnerText;
                        break;

                    case "Password":
                        password = Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;

                    case "Title":
                        obj.Title = node.InnerText;
                        break;

                    case "ContentType":
                        obj.ContentType = node.InnerText;
                        break;

                    case "ContentURL":
                        obj.ContentURL = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;
                }
            }

            StiGoogleDocsProvider provider = new StiGoogleDocsProvider();
            string error = null;
            string doc = null;
            try
            {
                provider.Login(login, password);
                if (provider.IsLogged)
                {
                    doc = provider.Download(obj);
                    provider.Logout();
                }
                else
                {
                    error = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            if (error == null)
            {
                xml = new XmlDocument();
                XmlDeclaration xmlDeclaration = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmlDeclaration);

                XmlElement element = xml.CreateElement("GoogleDocs");
                // doc is parsed as markup through InnerXml; the element is filled before it is
                // appended as the document's root.
                element.InnerXml = doc;
                xml.AppendChild(element);

                return xml.OuterXml;
            }
            return "ServerError:" + error;
        }

        /// <summary>
        /// Uploads content under a title into an optional parent, optionally naming an existing
        /// entry through the DocTitle group of fields, and returns an empty GoogleDocs element on
        /// success.
        /// </summary>
        public static string Upload(string stringData)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(stringData);

            string login = string.Empty;
            string password = string.Empty;
            string title = string.Empty;
            string content = string.Empty;
            string contentUrl = string.Empty;
            string removeDocTitle = string.Empty;
            string removeResourceId = string.Empty;
            string removeEditUrl = string.Empty;
            string removeSelfUrl = string.Empty;
            string removeEditMediaUrl = string.Empty;
            // Unlike the other methods, this request carries two entries: ContentURL names the
            // parent, while DocTitle, ResourceId, EditURL, SelfURL and EditMediaURL describe a
            // separate existing entry.
            foreach (XmlNode node in xml.LastChild.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        login = node.InnerText;
                        break;

                    case "Password":
                        password = Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;

                    case "Title":
                        title = node.InnerText;
                        break;

                    case "Content":
                        content = node.InnerText;
                        break;

                    case "ContentURL":
                        contentUrl = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;

                    case "DocTitle":
                        removeDocTitle = node.InnerText;
                        break;

                    case "ResourceId":
                        removeResourceId = node.InnerText;
                        break;

                    case "EditURL":
                        removeEditUrl = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;

                    case "SelfURL":
                        removeSelfUrl = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;

                    case "EditMediaURL":
                        removeEditMediaUrl = System.Xml.XmlConvert.DecodeName(node.InnerText);
                        break;
                }
            }

            StiDocumentEntry parent = null;
            // An empty or absent ContentURL leaves parent null, the same rule CreateCollection
            // applies with IsNullOrEmpty.
            if (contentUrl.Length > 0)
            {
                parent = new StiDocumentEntry();
                parent.ContentURL = contentUrl;
            }

            StiDocumentEntry remove = null;
            // DocTitle decides whether the second entry exists at all: with an empty DocTitle,
            // ResourceId and the three URLs are read but never used, and null is passed to Upload.
            if (removeDocTitle.Length > 0)
            {
                remove = new StiDocumentEntry();
                remove.Title = removeDocTitle;
                remove.ResourceId = removeResourceId;
                remove.EditURL = removeEditUrl;
                remove.SelfURL = removeSelfUrl;
                remove.EditMediaURL = removeEditMediaUrl;
            }

            StiGoogleDocsProvider provider = new StiGoogleDocsProvider();
            string error = null;
            try
            {
                provider.Login(login, password);
                if (provider.IsLogged)
                {
                    // Upload receives the optional existing entry first, then the parent, the
                    // content text and the title.
                    remove = provider.Upload(remove, parent, content, title);
                    provider.Logout();
                }
                else
                {
                    error = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            if (error == null)
            {
                xml = new XmlDocument();
                XmlDeclaration xmlDeclaration = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmlDeclaration);

                XmlElement googleDocs = xml.CreateElement("GoogleDocs");
                xml.AppendChild(googleDocs);

                // The reply carries only an empty GoogleDocs element, whichever entry the provider
                // returned.
                return xml.OuterXml;
            }
            return "ServerError:" + error;
        }
    }
}
