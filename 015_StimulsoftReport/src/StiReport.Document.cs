using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Saving and loading of rendered documents: .mdc (XML of the rendered pages), .mdz (packed
    /// by CydeRoer) and .mdx (the packed XML encrypted with the user's password, as .mrx).
    /// </summary>
    public partial class StiReport
    {
        #region Consts
        /// <summary>
        /// The first bytes of an encrypted document.
        /// </summary>
        internal static readonly byte[] EncryptedDocumentSignature = { (byte)'m', (byte)'d', (byte)'x' };
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the report was loaded from a rendered document, so it has
        /// rendered pages but no template to render again.
        /// </summary>
        [Browsable(false)]
        public bool IsDocument { get; set; }
        #endregion

        #region Methods.Save
        /// <summary>
        /// Saves the rendered pages as a document (.mdc) to the stream.
        /// </summary>
        public void SaveDocument(Stream stream)
        {
            new StiXmlDocumentSLService().Save(this, stream);
        }

        /// <summary>
        /// Saves the rendered pages as a document (.mdc) to the file.
        /// </summary>
        public void SaveDocument(string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                SaveDocument(stream);
            }
        }

        public byte[] SaveDocumentToByteArray()
        {
            using (var stream = new MemoryStream())
            {
                SaveDocument(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns the XML of the document.
        /// </summary>
        public string SaveDocumentToString()
        {
            return BytesToString(SaveDocumentToByteArray());
        }

        public void SavePackedDocument(Stream stream)
        {
            new CydeRoedDocumentSLService().Save(this, stream);
        }

        /// <summary>
        /// Saves the document packed (.mdz) to the file.
        /// </summary>
        public void SavePackedDocument(string path)
        {
            File.WriteAllBytes(path, SavePackedDocumentToByteArray());
        }

        public byte[] SavePackedDocumentToByteArray()
        {
            using (var stream = new MemoryStream())
            {
                SavePackedDocument(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns the packed document as Base64 text.
        /// </summary>
        public string SavePackedDocumentToString()
        {
            return Convert.ToBase64String(SavePackedDocumentToByteArray());
        }

        /// <summary>
        /// Saves the document encrypted with the password (.mdx) to the stream.
        /// </summary>
        public void SaveEncryptedDocument(Stream stream, string password)
        {
            new StiEncryptedDocumentSLService { Key = password ?? string.Empty }.Save(this, stream);
        }

        public void SaveEncryptedDocument(string path, string password)
        {
            File.WriteAllBytes(path, SaveEncryptedDocumentToByteArray(password));
        }

        public byte[] SaveEncryptedDocumentToByteArray(string password)
        {
            using (var stream = new MemoryStream())
            {
                SaveEncryptedDocument(stream, password);
                return stream.ToArray();
            }
        }
        #endregion

        #region Methods.Load
        /// <summary>
        /// Loads a document from the stream; packed documents are recognised, an encrypted one
        /// needs LoadEncryptedDocument with its password.
        /// </summary>
        public void LoadDocument(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                LoadDocument(buffer.ToArray());
            }
        }

        /// <summary>
        /// Loads a document from the file.
        /// </summary>
        public void LoadDocument(string path)
        {
            LoadDocument(File.ReadAllBytes(path));
        }

        /// <summary>
        /// Loads a document from bytes: the XML of a document, or a packed document.
        /// </summary>
        public void LoadDocument(byte[] bytes)
        {
            if (StartsWith(bytes, EncryptedDocumentSignature))
                throw new InvalidOperationException("The document is encrypted: it is loaded with LoadEncryptedDocument and its password.");

            var content = CydeRoer.Unpack(bytes);
            using (var stream = new MemoryStream(content))
            {
                if (IsJsonFile(content))
                    new StiJsonDocumentSLService().Load(this, stream);
                else
                    new StiXmlDocumentSLService().Load(this, stream);
            }
        }

        /// <summary>
        /// Sets up the report after a document was read: the rendered pages know the report,
        /// and the report counts as a rendered, unchanged document.
        /// </summary>
        internal void OnDocumentLoaded()
        {
            foreach (StiPage page in RenderedPages)
            {
                page.Report = this;
            }

            IsDocument = true;
            IsRendered = true;
            IsModified = false;
        }

        public void LoadPackedDocument(Stream stream)
        {
            LoadDocument(stream);
        }

        public void LoadPackedDocument(string path)
        {
            LoadDocument(path);
        }

        public void LoadPackedDocument(byte[] bytes)
        {
            LoadDocument(bytes);
        }

        /// <summary>
        /// Loads a packed document from the Base64 text made by SavePackedDocumentToString.
        /// </summary>
        public void LoadPackedDocumentFromString(string str)
        {
            LoadDocument(Convert.FromBase64String(str));
        }

        /// <summary>
        /// Loads an encrypted document (.mdx). A wrong password throws a CryptographicException.
        /// </summary>
        public void LoadEncryptedDocument(byte[] bytes, string password)
        {
            using (var stream = new MemoryStream(bytes))
            {
                LoadEncryptedDocument(stream, password);
            }
        }

        public void LoadEncryptedDocument(string path, string password)
        {
            LoadEncryptedDocument(File.ReadAllBytes(path), password);
        }

        public void LoadEncryptedDocument(Stream stream, string password)
        {
            new StiEncryptedDocumentSLService { Key = password ?? string.Empty }.Load(this, stream);
        }
        #endregion
    }
}
