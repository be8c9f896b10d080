/*
 * Reads an OData service through HTTP requests: the connection string supplies the service
 * address, credentials and request method, the service's $metadata is fetched once and cached as
 * an EDM model, and query results are copied into a DataTable. GetTableNames, GetColumnsInfo and
 * GetRelationsInfo take the model as an untyped object, so callers pass the result of GetEdmModel
 * to them, and any other object yields empty lists. FillDataTable loads the model itself before it
 * reads results. StiODataResponseMessage wraps each WebResponse so that ODataMessageReader can
 * read its headers and body.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.OData;
using Microsoft.OData.Edm;

namespace Stimulsoft.Data.OData
{
    public class StiODataProvider
    {
        #region Properties
        /// <summary>
        /// When false, FillDataTable swallows every error, and the table keeps whatever rows were
        /// added before the failure.
        /// </summary>
        public bool AllowException
        {
            get; private set;
        }

        /// <summary>
        /// Extra headers copied onto both the metadata request and each query request, after any
        /// Authorization header.
        /// </summary>
        public NameValueCollection Headers
        {
            get; private set;
        }

        public string ConnectionString
        {
            get; private set;
        }

        public string Address
        {
            get
            {
                var address = GetConnectionStringKey("Address=") ?? GetConnectionStringKey();
                return address ?? ConnectionString;
            }
        }

        /// <summary>
        /// The lookup matches this text as a case-insensitive prefix of a segment, so no '=' is
        /// part of the match.
        /// </summary>
        public string BearerAccessToken
        {
            get
            {
                string _bearerAccessToken = GetConnectionStringKey("BearerAccessToken");
                return _bearerAccessToken;
            }
        }

        public string UserName
        {
            get
            {
                string _userName = GetConnectionStringKey("UserName");
                return _userName;
            }
        }

        public string Password
        {
            get
            {
                string _password = GetConnectionStringKey("Password");
                return _password;
            }
        }

        public string RequestMethod
        {
            get
            {
                var requestMethod = GetConnectionStringKey("RequestMethod");
                // "post" in any letter case gives POST, and any other value or a missing key gives
                // GET.
                return requestMethod != null && requestMethod.ToLower() == "post" ? "POST" : "GET";
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Set only after a metadata document is read successfully, and never cleared, so later
        /// calls reuse it without any request.
        /// </summary>
        private IEdmModel model;
        /// <summary>
        /// Null when the constructor received anything other than a CookieContainer, and then no
        /// cookies are attached.
        /// </summary>
        private CookieContainer cookieContainer;

        public IEdmModel GetEdmModel()
        {
            if (model != null) return model;

            WebRequest request = WebRequest.Create(Address + "/$metadata");
            HttpWebRequest req = (HttpWebRequest)request;
            req.Method = RequestMethod;

            // A bearer token takes precedence, and Basic credentials are sent only when there is
            // no token and either the user name or the password is non-empty.
            if (!string.IsNullOrEmpty(BearerAccessToken))
            {
                req.PreAuthenticate = true;
                req.Headers.Add("Authorization", "Bearer " + BearerAccessToken);
                req.Accept = "application/json";
            }
            else if (!string.IsNullOrEmpty(UserName) || !string.IsNullOrEmpty(Password))
            {
                // UserName "a" and Password "b" give the Base64 form of "a:b", and a missing user
                // name concatenates as empty, giving ":b".
                string code = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(UserName + ":" + Password));
                req.Headers.Add("Authorization", "Basic " + code);
            }

            if (Headers != null)
            {
                req.Headers.Add(Headers);
            }

            if (cookieContainer != null)
            {
                req.CookieContainer = cookieContainer;
            }

            // GetResponse throws for failed HTTP requests, and nothing here catches that, so the
            // model stays null and the next call tries again.
            var response = new StiODataResponseMessage(request.GetResponse());

            var settings = new ODataMessageReaderSettings();
            // Lifts the reader's default size quota so that large metadata documents and result
            // sets are read in full.
            settings.MessageQuotas.MaxReceivedMessageSize = long.MaxValue;

            using (var messageReader = new ODataMessageReader(response, settings))
            {
                model = messageReader.ReadMetadataDocument();
            }
            return model;
        }

        /// <summary>
        /// Lists the name of every entity container element, whatever its kind, and returns an
        /// empty list when obj is not an IEdmModel.
        /// </summary>
        public List<string> GetTableNames(object obj)
        {
            var tableNames = new List<string>();
            var edm = obj as IEdmModel;

            if (edm != null)
            {
                foreach (IEdmEntityContainerElement table in edm.EntityContainer.Elements)
                {
                    tableNames.Add(table.Name);
                }
            }
            return tableNames;
        }

        /// <summary>
        /// Returns name and full type name pairs for the declared, non-navigation properties of the
        /// set's element type, so properties inherited from a base type are not listed, and the
        /// result is empty when tableName is not a declared entity set.
        /// </summary>
        public List<KeyValuePair<string, string>> GetColumnsInfo(object objModel, string tableName)
        {
            var retval = new List<KeyValuePair<string, string>>();
            var edm = objModel as IEdmModel;

            if (edm != null)
            {
                var entitySetFound = edm.FindDeclaredEntitySet(tableName);
                if (entitySetFound != null)
                {
                    var enityType = entitySetFound.Type as IEdmCollectionType;
                    if (enityType != null)
                    {
                        var type = enityType.ElementType.Definition as IEdmStructuredType;
                        if (type != null)
                        {
                            foreach (IEdmProperty structuralProperty in type.DeclaredProperties)
                            {
                                if (structuralProperty.PropertyKind != EdmPropertyKind.Navigation)
                                {
                                    retval.Add(new KeyValuePair<string, string>(structuralProperty.Name, structuralProperty.Type.Definition.FullTypeName()));
                                }
                            }
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Each inner list holds five strings: navigation property name, principal entity set,
        /// dependent entity set, principal property and dependent property. A composite constraint
        /// yields one list per property pair.
        /// </summary>
        public List<List<string>> GetRelationsInfo(object objModel)
        {
            var retval = new List<List<string>>();
            var edm = objModel as IEdmModel;

            if (edm != null)
            {
                foreach (IEdmEntityContainerElement element in edm.EntityContainer.Elements)
                {
                    string tableName = element.Name;
                    var entitySetFound = edm.FindDeclaredEntitySet(tableName);

                    if (entitySetFound != null && entitySetFound.Type is IEdmCollectionType enityType && enityType.ElementType.Definition is IEdmStructuredType type)
                    {
                        foreach (IEdmProperty structuralProperty in type.DeclaredProperties)
                        {
                            if (structuralProperty is IEdmNavigationProperty navigationTest && navigationTest.ReferentialConstraint != null)
                            {
                                IEdmReferentialConstraint referentialConstraint = navigationTest.ReferentialConstraint;
                                foreach (var rcpp in referentialConstraint.PropertyPairs)
                                {
                                    string entityName = navigationTest.Name;
                                    string tableNametable1 = GetEntitySetName(edm.EntityContainer.Elements, rcpp.PrincipalProperty.DeclaringType.FullTypeName());
                                    string tableNametable2 = GetEntitySetName(edm.EntityContainer.Elements, rcpp.DependentProperty.DeclaringType.FullTypeName());

                                    string valuePrinc = rcpp.PrincipalProperty.Name;
                                    string valueDependent = rcpp.DependentProperty.Name;

                                    // Pairs whose principal and dependent resolve to the same set
                                    // are dropped, including self-relations and pairs where both
                                    // names resolve to the empty string.
                                    if (tableNametable1 != tableNametable2)
                                    {
                                        List<string> list = new List<string>();
                                        list.Add(entityName);
                                        list.Add(tableNametable1);
                                        list.Add(tableNametable2);
                                        list.Add(valuePrinc);
                                        list.Add(valueDependent);

                                        retval.Add(list);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the first entity set whose element type's full name equals typeName, or an empty
        /// string. Singletons have no collection type and are never matched.
        /// </summary>
        private static string GetEntitySetName(IEnumerable<IEdmEntityContainerElement> elements, string typeName)
        {
            var setElements = elements.ToList().OfType<IEdmNavigationSource>().ToList();

            foreach (var setElement in setElements)
            {
                var elementType = setElement.Type as IEdmCollectionType;
                if (elementType != null)
                {
                    var elementTypeReference = elementType.ElementType;
                    if (elementTypeReference != null)
                    {
                        var fullTypeDefinition = elementTypeReference.Definition as IEdmFullNamedElement;
                        if (fullTypeDefinition != null && fullTypeDefinition.FullName == typeName)
                        {
                            return setElement.Name;
                        }
                    }
                }
            }
            return string.Empty;
        }

        public void FillDataTable(DataTable table, string query, Func<object, Type, object> changeType)
        {
            try
            {
                // Loading the model first lets the reader type property values from the service's
                // schema.
                var model = GetEdmModel();

                WebRequest request = WebRequest.Create(Address + "/" + query);
                HttpWebRequest req = (HttpWebRequest)request;
                req.Method = RequestMethod;

                if (!string.IsNullOrEmpty(BearerAccessToken))
                {
                    req.PreAuthenticate = true;
                    req.Headers.Add("Authorization", "Bearer " + BearerAccessToken);
                    req.Accept = "application/json";
                }
                else if (!string.IsNullOrEmpty(UserName) || !string.IsNullOrEmpty(Password))
                {
                    var code = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(UserName + ":" + Password));
                    req.Headers.Add("Authorization", "Basic " + code);
                }

                if (cookieContainer != null)
                {
                    req.CookieContainer = cookieContainer;
                }

                if (Headers != null)
                {
                    req.Headers.Add(Headers);
                }

                var response = new StiODataResponseMessage(request.GetResponse());

                // BaseUri is the full request address, which relative links in the payload resolve
                // against.
                var settings = new ODataMessageReaderSettings()
                {
                    BaseUri = new Uri($"{Address}/{query}")
                };
                settings.MessageQuotas.MaxReceivedMessageSize = long.MaxValue;

                using (var messageReader = new ODataMessageReader(response, settings, model))
                {
                    var reader = messageReader.CreateODataResourceSetReader();
                    while (reader.Read())
                    {
                        // A row is built when a resource finishes, so all of its properties have
                        // been read by then.
                        if (reader.State == ODataReaderState.ResourceEnd)
                        {
                            var item = reader.Item as ODataResource;
                            if (item == null) continue;
                            var newRow = table.NewRow();
                            foreach (var property in item.Properties)
                            {
                                // Properties with no matching column are ignored, and columns with
                                // no matching property keep their default values.
                                var column = table.Columns[property.Name];
                                if (column != null)
                                {
                                    // A null property value, or a null returned by changeType, is
                                    // stored as DBNull.
                                    var value = property.Value == null ? null : changeType(property.Value, column.DataType);
                                    newRow[property.Name] = value ?? DBNull.Value;
                                }
                            }
                            table.Rows.Add(newRow);
                        }
                    }
                }
            }
            catch
            {
                if (AllowException) throw;
            }
        }

        /// <summary>
        /// Returns the first segment, split on ';' or ',', that contains no '=', which lets a bare
        /// address stand at any position in the connection string.
        /// </summary>
        private string GetConnectionStringKey()
        {
            if (string.IsNullOrWhiteSpace(ConnectionString))
                return null;
            var lines = ConnectionString.Split(new char[] { ';', ',' });
            return lines.FirstOrDefault((s) => !s.Contains("="));
        }

        /// <summary>
        /// Finds the first segment that starts with key, ignoring case. Segments are not trimmed,
        /// so in "a; UserName=b" the segment " UserName=b" does not match.
        /// </summary>
        private string GetConnectionStringKey(string key)
        {
            if (string.IsNullOrWhiteSpace(ConnectionString))
                return null;

            var lines = ConnectionString.Split(new char[] { ';', ',' });
            var line = lines.FirstOrDefault((s) => s.ToLowerInvariant().StartsWith(key.ToLowerInvariant()));
            if (line == null) return null;

            // Only the first '=' separates key from value, so later '=' characters, such as Base64
            // padding, stay in the value.
            var index = line.IndexOf('=');
            var keyValueList = line.Split('=');
            // A matching segment without any '=' yields null.
            if (keyValueList.Length < 2)
                return null;

            string value = line.Substring(index + 1, line.Length - index - 1);
            // Surrounding double quotes are removed, so Password="p=1" gives p=1. Quotes do not
            // protect ';' or ',', because the split has already happened.
            if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
                value = value.Substring(1, value.Length - 2);
            return value;
        }
        #endregion Methods

        #region Constructor
        /// <summary>
        /// cookieContainer is typed as object and cast, and a value of any other type leaves
        /// cookies off.
        /// </summary>
        public StiODataProvider(string connectionString, object cookieContainer, NameValueCollection headers, bool allowException)
        {
            this.ConnectionString = connectionString;
            this.cookieContainer = cookieContainer as CookieContainer;

            this.Headers = headers;
            this.AllowException = allowException;
        }
        #endregion Constructor
    }

    /// <summary>
    /// Adapts a WebResponse to the message interface that ODataMessageReader reads from.
    /// </summary>
    internal class StiODataResponseMessage : IODataResponseMessage
    {
        private WebResponse response;

        /// <summary>
        /// Receives values written by SetHeader, while Headers and GetHeader read only the wrapped
        /// web response.
        /// </summary>
        private readonly Dictionary<string, string> headers;

        public StiODataResponseMessage(WebResponse response)
        {
            this.headers = new Dictionary<string, string>();
            this.response = response;
        }

        public IEnumerable<KeyValuePair<string, string>> Headers
        {
            get
            {
                // Pairs each response header name with its value as returned by
                // WebHeaderCollection.Get.
                return response.Headers.AllKeys.Select(headerName => new KeyValuePair<string, string>(headerName, response.Headers.Get(headerName)));
            }
        }

        /// <summary>
        /// Not filled from the web response, so it stays 0 unless something sets it.
        /// </summary>
        public int StatusCode
        {
            get;
            set;
        }

        public string GetHeader(string headerName)
        {
            if (headerName == null) throw new ArgumentNullException("headerName");
            return response.Headers.Get(headerName);
        }

        public void SetHeader(string headerName, string headerValue)
        {
            headers[headerName] = headerValue;
        }

        /// <summary>
        /// Returns the stream of the wrapped response, which the reader consumes and the using
        /// block disposes along with the reader.
        /// </summary>
        public Stream GetStream()
        {
            return response.GetResponseStream();
        }
    }
}
