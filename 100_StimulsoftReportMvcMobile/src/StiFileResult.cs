/*
 * Wraps a byte array as an MVC file result that writes it to the HTTP response, optionally as a
 * named download, with cache headers chosen by a flag. The constructors take the bytes directly or
 * copy them out of a MemoryStream and close it. WriteFile reads the four properties only when the
 * result executes, so values set after construction still apply.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Web;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiFileResult : FileResult
	{
		#region Properties
		private string fileName;
		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.fileName = value;
			}
		}

		private byte[] binaryData = null;
		public byte[] BinaryData
		{
			get
			{
				return this.binaryData;
			}
			set
			{
				this.binaryData = value;
			}
		}

		private bool saveFileDialog = true;
		public bool SaveFileDialog
		{
			get
			{
				return this.saveFileDialog;
			}
			set
			{
				this.saveFileDialog = value;
			}
		}

		private bool enableBrowserCache = true;
		public bool EnableBrowserCache
		{
			get
			{
				return this.enableBrowserCache;
			}
			set
			{
				this.enableBrowserCache = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Writes the file synchronously to the response output stream.
		/// </summary>
		/// <param name="response">The response.</param>
		protected override void WriteFile(HttpResponseBase response)
		{
			if (this.SaveFileDialog)
			{
                // The name is sent twice: quoted as-is, and in the UTF-8 form with '%' turned into
                // '_' before path encoding, so "a%b c.pdf" becomes "a_b%20c.pdf".
                response.AddHeader("Content-Disposition", "attachment; filename=\"" + this.FileName + "\"; filename*=UTF-8''" +  System.Web.HttpUtility.UrlPathEncode(FileName.Replace('%', '_')));
			}

			// With no data, only the disposition header can be written; no cache, length or body
			// headers follow.
			if (this.BinaryData != null)
			{
				if (this.EnableBrowserCache)
				{
					// 31536000 seconds is 365 days.
					response.AddHeader("Cache-Control", "public, max-age=31536000");
				}
				else
				{
					response.AddHeader("Cache-Control", "no-store");
				}

				response.AddHeader("Content-Length", this.BinaryData.Length.ToString());
				response.BinaryWrite(this.BinaryData);
			}
		}
		#endregion

		/// <summary>
		/// Leaves BinaryData null, so nothing is written unless the properties are set afterwards.
		/// </summary>
		public StiFileResult() : base("text/html") { }

		/// <summary>
		/// The stream's bytes are copied by ToArray before it is closed; caching is disabled.
		/// </summary>
		public StiFileResult(MemoryStream stream, string fileName, string contentType, bool saveFileDialog)
			: this(stream.ToArray(), fileName, contentType, saveFileDialog, false)
		{
			stream.Close();
		}

		/// <summary>
		/// No file name and no download dialog, so the bytes are served inline under the caller's
		/// caching choice.
		/// </summary>
		public StiFileResult(byte[] binaryData, string contentType, bool enableBrowserCache)
			: this(binaryData, "", contentType, false, enableBrowserCache)
		{
		}

		public StiFileResult(byte[] binaryData, string fileName, string contentType, bool saveFileDialog, bool enableBrowserCache)
			: base(contentType)
		{
			this.binaryData = binaryData;
			this.fileName = fileName;
			this.saveFileDialog = saveFileDialog;
			this.enableBrowserCache = enableBrowserCache;
		}

		/// <summary>
		/// Always offers a download with caching disabled.
		/// </summary>
		public StiFileResult(MemoryStream stream, string fileName, string contentType)
			: this(stream.ToArray(), fileName, contentType, true, false)
		{
			stream.Close();
		}
	}
}
