/*
 * Runs client requests against Google Docs: listing documents, creating a collection, deleting,
 * downloading and uploading. ParseClientRequest loads the request XML without an external resolver
 * and dispatches on the "type" attribute of the document's last top-level node. Each handler reads
 * its fields from that node's children and logs in with Login and a Base64 UTF-8 Password. It then
 * makes one provider call, logs out and wraps the result in XML with a GoogleDocs root. Failed
 * logins and exceptions raised inside the provider block return "ServerError:" strings. Every
 * handler creates its own provider instance, so nothing is shared between requests.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Stimulsoft.Cloud.GoogleDocs;

namespace Stimulsoft.Report.Mvc
{
    internal class StiGoogleDocsClass
    {
        #region Methods.ParseClientRequest
        public static string ParseClientRequest(string stringData)
        {
            XmlDocument xmlData = new XmlDocument();
            // With XmlResolver set to null, DTDs and external entities referenced by the request
            // are not fetched.
            xmlData.XmlResolver = null;
            xmlData.LoadXml(stringData);

            // Matching on the type value is case-sensitive, and an unknown value falls through to
            // the error string. A missing "type" attribute, or a last node that is not an element,
            // makes this line throw NullReferenceException instead.
            switch (xmlData.LastChild.Attributes["type"].Value)
            {
                case "GetDocs":
                    {
                        return GetDocs(xmlData.LastChild);
                    }
                case "CreateCollection":
                    {
                        return CreateCollection(xmlData.LastChild);
                    }
                case "Delete":
                    {
                        return Delete(xmlData.LastChild);
                    }
                case "Download":
                    {
                        return Download(xmlData.LastChild);
                    }
                case "Upload":
                    {
                        return Upload(xmlData.LastChild);
                    }
            }

            return "ServerError:" + "Wrong GoogleDocs request.";
        }
        #endregion

        #region Methods.GoogleDocs
        #region Methods.GetDocs
        /// <summary>
        /// Lists documents for the given account. Each string from the provider is inserted as
        /// markup through InnerXml, not as escaped text, so each must be well-formed XML content.
        /// </summary>
        private static string GetDocs(XmlNode dataNode)
        {
            string login = string.Empty;
            string password = string.Empty;

            // Child names other than Login and Password are ignored, and a repeated name
            // overwrites the earlier value; the other handlers parse their fields the same way.
            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        {
                            login = node.InnerText;
                            break;
                        }
                    case "Password":
                        {
                            // A malformed Base64 password throws FormatException here, before the
                            // try block, so the exception reaches the caller instead of becoming a
                            // ServerError string.
                            password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            break;
                        }
                }
            }

            StiGoogleDocsProvider googleDocs = new StiGoogleDocsProvider();

            List<string> docs = null;
            string exception = null;

            try
            {
                googleDocs.Login(login, password);

                // A failed login can leave IsLogged false without throwing, so it is checked and
                // turned into a fixed error message.
                if (googleDocs.IsLogged)
                {
                    docs = googleDocs.GetDocsForSilverlight();
                    googleDocs.Logout();
                }
                else
                {
                    exception = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }

            // exception is still null only when the login succeeded and nothing threw, so docs has
            // been assigned by this point.
            if (exception == null)
            {
                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement xmlGoogleDocs = doc.CreateElement("GoogleDocs");
                doc.AppendChild(xmlGoogleDocs);

                foreach (string doc1 in docs)
                {
                    XmlElement value = doc.CreateElement("Value");
                    value.InnerXml = doc1;
                    xmlGoogleDocs.AppendChild(value);
                }

                return doc.OuterXml;
            }
            else
            {
                return "ServerError:" + exception;
            }
        }
        #endregion

        #region Methods.CreateCollection
        /// <summary>
        /// Creates a collection named Title. A non-empty ContentURL is wrapped in an entry and
        /// passed to Create as its first argument; otherwise null is passed. Only the new entry's
        /// ResourceId is returned to the client.
        /// </summary>
        private static string CreateCollection(XmlNode dataNode)
        {
            string login = string.Empty;
            string password = string.Empty;
            string title = string.Empty;
            string contentURL = string.Empty;

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        {
                            login = node.InnerText;
                            break;

                        }
                    case "Password":
                        {
                            password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            break;
                        }
                    case "Title":
                        {
                            title = node.InnerText;
                            break;
                        }
                    case "ContentURL":
                        {
                            // URL fields are passed through XmlConvert.DecodeName, which turns
                            // _xHHHH_ sequences back into characters; for example, "_x003A_"
                            // becomes ":".
                            contentURL = System.Xml.XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                }
            }

            StiGoogleDocsProvider googleDocs = new StiGoogleDocsProvider();

            StiDocumentEntry entry = null;

            string exception = null;

            try
            {
                googleDocs.Login(login, password);

                if (googleDocs.IsLogged)
                {
                    StiDocumentEntry oldEntry = null;

                    if (!string.IsNullOrEmpty(contentURL))
                    {
                        oldEntry = new StiDocumentEntry();
                        oldEntry.ContentURL = contentURL;
                    }

                    entry = googleDocs.Create(oldEntry, title, true);

                    googleDocs.Logout();
                }
                else
                {
                    exception = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }

            if (exception == null)
            {
                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement xmlGoogleDocs = doc.CreateElement("GoogleDocs");
                doc.AppendChild(xmlGoogleDocs);

                XmlElement resourceId = doc.CreateElement("ResourceId");
                // InnerText escapes the ResourceId, unlike the document strings in GetDocs, which
                // are inserted as markup.
                resourceId.InnerText = entry.ResourceId;
                xmlGoogleDocs.AppendChild(resourceId);

                return doc.OuterXml;
            }
            else
            {
                return "ServerError:" + exception;
            }
        }
        #endregion

        #region Methods.Delete
        /// <summary>
        /// The entry to delete is built only from the Title, EditURL and SelfURL fields of the
        /// request. On success an empty GoogleDocs element is returned.
        /// </summary>
        private static string Delete(XmlNode dataNode)
        {
            string login = string.Empty;
            string password = string.Empty;

            StiDocumentEntry entry = new StiDocumentEntry();

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        {
                            login = node.InnerText;
                            break;

                        }
                    case "Password":
                        {
                            password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            break;
                        }
                    case "Title":
                        {
                            entry.Title = node.InnerText;
                            break;
                        }
                    case "EditURL":
                        {
                            entry.EditURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                    case "SelfURL":
                        {
                            entry.SelfURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                }
            }

            StiGoogleDocsProvider googleDocs = new StiGoogleDocsProvider();

            string exception = null;

            try
            {
                googleDocs.Login(login, password);

                if (googleDocs.IsLogged)
                {
                    googleDocs.Delete(entry);
                    googleDocs.Logout();
                }
                else
                {
                    exception = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }

            if (exception == null)
            {
                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement xmlGoogleDocs = doc.CreateElement("GoogleDocs");
                doc.AppendChild(xmlGoogleDocs);

                return doc.OuterXml;
            }
            else
            {
                return "ServerError:" + exception;
            }

        }
        #endregion

        #region Methods.Download
        /// <summary>
        /// The entry to download is built from Title, ContentType and ContentURL. The provider's
        /// returned string is set as the inner XML of GoogleDocs, so the client receives that
        /// markup directly, and it must be well-formed XML content.
        /// </summary>
        private static string Download(XmlNode dataNode)
        {
            string login = string.Empty;
            string password = string.Empty;

            StiDocumentEntry entry = new StiDocumentEntry();

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        {
                            login = node.InnerText;
                            break;

                        }
                    case "Password":
                        {
                            password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            break;
                        }
                    case "Title":
                        {
                            entry.Title = node.InnerText;
                            break;
                        }
                    case "ContentType":
                        {
                            entry.ContentType = node.InnerText;
                            break;
                        }
                    case "ContentURL":
                        {
                            entry.ContentURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                }
            }

            StiGoogleDocsProvider googleDocs = new StiGoogleDocsProvider();
            string exception = null;
            string redb = null;

            try
            {
                googleDocs.Login(login, password);

                if (googleDocs.IsLogged)
                {
                    redb = googleDocs.Download(entry);
                    googleDocs.Logout();
                }
                else
                {
                    exception = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }

            if (exception == null)
            {
                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement xmlGoogleDocs = doc.CreateElement("GoogleDocs");
                xmlGoogleDocs.InnerXml = redb;
                doc.AppendChild(xmlGoogleDocs);

                return doc.OuterXml;
            }
            else
            {
                return "ServerError:" + exception;
            }

        }
        #endregion

        #region Methods.Upload
        /// <summary>
        /// Uploads Content under Title. Two optional entries are built from the request: an
        /// existing collection from ContentURL, and an existing document from DocTitle with its
        /// ResourceId and URLs. Whichever is absent is passed to the provider as null. On success
        /// an empty GoogleDocs element is returned.
        /// </summary>
        private static string Upload(XmlNode dataNode)
        {
            string login = string.Empty;
            string password = string.Empty;
            string title = string.Empty;
            string content = string.Empty;
            string contentURL = string.Empty;
            string docTitle = string.Empty;
            string resourceId = string.Empty;
            string editURL = string.Empty;
            string selfURL = string.Empty;
            string editMediaURL = string.Empty;

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "Login":
                        {
                            login = node.InnerText;
                            break;

                        }
                    case "Password":
                        {
                            password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            break;
                        }
                    case "Title":
                        {
                            title = node.InnerText;
                            break;
                        }
                    case "Content":
                        {
                            content = node.InnerText;
                            break;
                        }
                    case "ContentURL":
                        {
                            contentURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                    case "DocTitle":
                        {
                            docTitle = node.InnerText;
                            break;
                        }
                    case "ResourceId":
                        {
                            resourceId = node.InnerText;
                            break;
                        }
                    case "EditURL":
                        {
                            editURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                    case "SelfURL":
                        {
                            selfURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                    case "EditMediaURL":
                        {
                            editMediaURL = XmlConvert.DecodeName(node.InnerText);
                            break;
                        }
                }
            }

            StiDocumentEntry entryOldCollection = null;

            if (contentURL.Length > 0)
            {
                entryOldCollection = new StiDocumentEntry();
                entryOldCollection.ContentURL = contentURL;
            }

            StiDocumentEntry entryNewDoc = null;
            // Only DocTitle decides whether an existing document is passed. When DocTitle is
            // empty, any ResourceId, EditURL, SelfURL or EditMediaURL in the request is ignored.
            if (docTitle.Length > 0)
            {
                entryNewDoc = new StiDocumentEntry();
                entryNewDoc.Title = docTitle;
                entryNewDoc.ResourceId = resourceId;
                entryNewDoc.EditURL = editURL;
                entryNewDoc.SelfURL = selfURL;
                entryNewDoc.EditMediaURL = editMediaURL;
            }

            StiGoogleDocsProvider googleDocs = new StiGoogleDocsProvider();
            string exception = null;

            try
            {
                googleDocs.Login(login, password);

                if (googleDocs.IsLogged)
                {
                    // The arguments are passed in this order: existing document entry, existing
                    // collection entry, content, title. Either entry may be null.
                    entryNewDoc = googleDocs.Upload(entryNewDoc, entryOldCollection, content, title);
                    googleDocs.Logout();
                }
                else
                {
                    exception = "GoogleDocs login failed.";
                }
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }

            if (exception == null)
            {
                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement xmlGoogleDocs = doc.CreateElement("GoogleDocs");
                doc.AppendChild(xmlGoogleDocs);

                return doc.OuterXml;
            }
            else
            {
                return "ServerError:" + exception;
            }
        }
        #endregion

        #endregion
    }
}
