/*
 * Root form element that holds an observable list of pages and loads and saves the form, either as
 * bare form JSON or wrapped inside a report document. Every change to the page list raises a Pages
 * change notification through PagesCollectionChanged, and the Pages setter moves that subscription
 * whenever the list is replaced. LoadFromJson and LoadFromXml check for a single form-container
 * page, load its Content as the form and keep report-level data in currentReportJson. SaveToJson
 * later writes the form back into that object at reportPathToForm.
 */
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Serialization;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;
using Stimulsoft.Form.Elements.Base;

namespace Stimulsoft.Form.Elements
{
    public class StiFormElement : StiElement, IEnumerable<StiPageElement>
    {

        #region Fields

        /// <summary>
        /// Never null after construction; the Pages setter relies on that when it unsubscribes from
        /// the previous list.
        /// </summary>
        private ObservableCollection<StiPageElement> pages;

        /// <summary>
        /// Null for forms built directly, in which case SaveToJson starts from an empty report
        /// skeleton.
        /// </summary>
        private JObject currentReportJson;

        #endregion

        #region Save

        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteListOfStiFormObjects("Pages", Pages);
        }
        #endregion

        #region Load

        /// <summary>
        /// Only Pages is recognised here. Replacing the list goes through the private setter so the
        /// change handler follows the new collection, and the base fields load last.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Pages":
                        Pages = new ObservableCollection<StiPageElement>(objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiPageElement>(propertyName));
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #endregion

        #region Properties

        #region General

        public ObservableCollection<StiPageElement> Pages
        {
            get
            {
                return pages;
            }
            // The old list is unhooked first so that its later changes no longer notify this form.
            // A null value throws at the += line.
            private set
            {
                pages.CollectionChanged -= this.PagesCollectionChanged;
                pages = value;
                pages.CollectionChanged += this.PagesCollectionChanged;
            }
        }

        #endregion

        #endregion

        #region Methods

        public static StiFormElement GetEmpty()
        {
            var result = new StiFormElement { Pages = new ObservableCollection<StiPageElement>() { new StiPageElement() } };
            return result;
        }

        /// <summary>
        /// Each page is cloned, so the copy and the original share no page objects, and assigning
        /// through the setter attaches the clone's own handler to the new list.
        /// </summary>
        public override object Clone()
        {
            StiFormElement clone = (StiFormElement)base.Clone();

            clone.Pages = new ObservableCollection<StiPageElement>(Pages.Select(page => (StiPageElement)page.Clone()));
            return clone;
        }

        public IEnumerator<StiPageElement> GetEnumerator()
        {
            return Pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns the page's zero-based position, or -1 when the page is not in this form.
        /// </summary>
        public int GetGeometry(StiPageElement pageElement)
        {
            return Pages.IndexOf(pageElement);
        }

        public JObject SaveForm()
        {
            var serializedObject = new StiJsonSerializedObject(this);
            return serializedObject.JObject;
        }

        public string SaveFormToString()
        {
            return SaveForm().ToString();
        }

        public static StiFormElement LoadForm(string formJson)
        {
            return LoadForm(JObject.Parse(formJson));
        }

        #endregion Methods

        #region Save and Load report

        /// <summary>
        /// A SelectToken path. LoadFromJson replaces the 0 with the real page key; for example, a
        /// page stored under key 2 gives Pages.2.Content.
        /// </summary>
        private string reportPathToForm = "Pages.0.Content";

        /// <summary>
        /// The returned object is the one held in currentReportJson and is edited in place, so
        /// repeated calls update the same report and a caller's changes to it persist.
        /// </summary>
        public JObject SaveToJson()
        {
            JObject wholeReportJson = currentReportJson ?? CreateEmptyReportJObject();
            wholeReportJson.SelectToken(reportPathToForm).Replace(SaveForm());

            return wholeReportJson;
        }

        /// <summary>
        /// Throws ArgumentException if Pages is not an object, if it has other than one page, if
        /// that page's Ident is not the string StiFormContainer, or if its Content is not an
        /// object. The parsed report is kept so saving can write the form back into it.
        /// </summary>
        public static StiFormElement LoadFromJson(string reportJson)
        {
            JObject reportJObject = JObject.Parse(reportJson);

            JObject pagesObject = reportJObject["Pages"] as JObject;
            if (pagesObject == null) throw new ArgumentException("Invalid Report JSON", "reportJson");
            if (pagesObject.Count != 1) throw new ArgumentException("Invalid Report JSON: should have exactly one page", "reportJson");

            JObject pageObject = pagesObject.PropertyValues().First() as JObject;
            JValue identValue = pageObject?.Property("Ident")?.Value as JValue;
            if (identValue == null || identValue.Type != JTokenType.String ||
                identValue.Value<string>() != "StiFormContainer")
            {
                throw new ArgumentException("Form not found in Report JSON", "reportJson");
            }

            JObject formObject = pageObject.Property("Content")?.Value as JObject;
            if (formObject == null) throw new ArgumentException("Invalid Form format found in Report JSON", "reportJson");

            StiFormElement result = LoadForm(formObject);
            result.currentReportJson = reportJObject;
            result.reportPathToForm = result.reportPathToForm.Replace("0", pagesObject.Properties().First().Name);

            return result;
        }

        /// <summary>
        /// Matches the shape LoadFromJson accepts: one page under key 0 with the container Ident
        /// and a Content property for SaveToJson to replace.
        /// </summary>
        private static JObject CreateEmptyReportJObject()
        {
            JObject result = new JObject(new JProperty("Pages",
                new JObject(new JProperty("0", new JObject(
                    new JProperty("Ident", "StiFormContainer"),
                    new JProperty("Content"))))
                ));
            return result;
        }

        public static StiFormElement LoadForm(JObject formJObject)
        {
            var formToLoad = new StiJsonSerializedObject(formJObject);
            return StiFormObject.LoadAsSpecific<StiFormElement>(formToLoad);
        }

        /// <summary>
        /// Protected, so instances come from GetEmpty, the load methods or derived types. The
        /// initial empty list gives the Pages setter an existing collection to unhook.
        /// </summary>
        protected StiFormElement()
        {
            pages = new ObservableCollection<StiPageElement>();
            pages.CollectionChanged += this.PagesCollectionChanged;
        }

        #region XML

        /// <summary>
        /// Root-level report elements that LoadFromXml copies as string properties into the JSON
        /// report it creates.
        /// </summary>
        private static readonly List<string> xmlNodesToSave = new List<string>()
        {
            "ReportAlias", "ReportChanged", "ReportCreated", "ReportFile", "ReportGuid", "ReportName", "ReportUnit", "ReportVersion"
        };

        public static StiFormElement LoadFromXml(string reportXml)
        {
            XElement wholeReport = XDocument.Parse(reportXml).Root;
            XElement pages = wholeReport?.Element("Pages");
            if (pages == null)
            {
                throw new ArgumentException("Invalid Report XML", "reportXml");
            }
            // FirstNode equals LastNode only when Pages has exactly one child node, and comments
            // or text also count as nodes.
            bool hasOnePage = pages.HasElements && pages.FirstNode == pages.LastNode;
            if (!hasOnePage) throw new ArgumentException("Invalid Report XML: should have exactly one page", "reportXml");

            XElement page = pages.FirstNode as XElement;
            if (page?.Attribute("type")?.Value != "Stimulsoft.Report.FormContainer.StiFormContainer")
            {
                throw new ArgumentException("Form not found in Report XML", "reportXml");
            }

            // The Content element's text must be form JSON, because it goes to LoadForm(string),
            // which parses it with JObject.Parse.
            var formXml = page.Element("Content")?.Value;
            if (formXml == null)
            {
                throw new ArgumentException("Invalid Form format found in Report XML", "reportXml");
            }

            var formToLoad = formXml;
            StiFormElement result = LoadForm(formToLoad);

            // The XML report is not kept. A fresh JSON skeleton plus the listed nodes becomes the
            // report that SaveToJson will produce.
            result.currentReportJson = CreateEmptyReportJObject();
            foreach (var nodeName in xmlNodesToSave)
            {
                string nodeValue = wholeReport.Element(nodeName)?.Value;
                if (nodeValue != null) result.currentReportJson.Add(nodeName, nodeValue);
            }
            return result;
        }
        #endregion
        #endregion

        #region Private methods

        /// <summary>
        /// Fires on add, remove, move, replace and reset of the list itself; edits inside a page do
        /// not pass through here.
        /// </summary>
        private void PagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.InvokeChangeNotification("Pages");
        }

        #endregion
    }
}
