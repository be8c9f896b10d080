using System;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Provides methods for working with a clipboard functions.
	/// </summary>
	public class StiClipboard
	{
		#region Fields
		/// <summary>
		/// In local mode text is kept in a static field inside this process instead of the system
		/// clipboard.
		/// </summary>
		private static bool localMode = false;
		private static string buffer = null;
		private static System.Collections.Generic.Dictionary<string, string> buffers = new System.Collections.Generic.Dictionary<string, string>();
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the mode in which the buffer stores information.
		/// </summary>
		public static bool LocalMode
		{
			get
			{
				return localMode;
			}
			set
			{
				localMode = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Places the specified string on the clipboard.
		/// </summary>
		/// <param name="text">String to place on the clipboard.</param>
		public static void Set(string text)
		{
			// Clipboard failures are logged and never thrown.
			try
			{
				if(!LocalMode)Clipboard.SetDataObject(text);
				else buffer = text;
			}
			catch(Exception e)
			{
				StiLogService.Write(typeof(StiClipboard), "Set clipboard...ERROR");
				StiLogService.Write(typeof(StiClipboard), e);
			}
		}


		/// <summary>
		/// Gets a string copied from the clipboard.
		/// </summary>
		/// <returns>Object containing a value copied from the clipboard.</returns>
		public static string Get()
		{
			try
			{
				// Returns null when the system clipboard holds no string or cannot be read.
				if(!LocalMode)
				{
					IDataObject obj = Clipboard.GetDataObject();
					object text = obj.GetData(typeof(string));
					if(text is string)return text as string;
				}
				else return buffer;
			}
			catch(Exception e)
			{
				StiLogService.Write(typeof(StiClipboard), "Get clipboard...ERROR");
				StiLogService.Write(typeof(StiClipboard), e);
			}

			return null;
		}

		/// <summary>
		/// Places the text on the clipboard under the format given (in local mode in this process).
		/// </summary>
		public static void SetData(string format, string text)
		{
			try
			{
				if(!LocalMode)Clipboard.SetData(format, text);
				else buffers[format] = text;
			}
			catch(Exception e)
			{
				StiLogService.Write(typeof(StiClipboard), "Set clipboard...ERROR");
				StiLogService.Write(typeof(StiClipboard), e);
			}
		}

		/// <summary>
		/// Gets the text placed on the clipboard under the format given; null where there is none.
		/// </summary>
		public static string GetData(string format)
		{
			try
			{
				if(!LocalMode)return Clipboard.GetData(format) as string;
				return buffers.TryGetValue(format, out var text) ? text : null;
			}
			catch(Exception e)
			{
				StiLogService.Write(typeof(StiClipboard), "Get clipboard...ERROR");
				StiLogService.Write(typeof(StiClipboard), e);
			}

			return null;
		}
		#endregion
	}
}
