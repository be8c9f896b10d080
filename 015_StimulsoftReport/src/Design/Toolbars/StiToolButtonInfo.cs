/*
 * Holds a read-only description of a toolbar button: an image list and index, a caption and a
 * click handler. The two shorter constructors pass their values to the four-argument one. An
 * image-only button gets empty text, and a text-only button gets a null image list and index -1.
 */
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Describes a StiToolButtonInfo.
	/// </summary>
	public class StiToolButtonInfo
	{
		#region Fields
		private ImageList imageList;
		private string text;
		/// <summary>
		/// -1 marks that there is no image, which is what the text-only constructor passes.
		/// </summary>
		private int imageIndex = -1;
		private EventHandler eventHandler;
		#endregion
        			
		#region Properties
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
		}

		public int ImageIndex
		{
			get
			{
				return this.imageIndex;
			}
		}

		public EventHandler EventHandler 
		{
			get
			{
				return this.eventHandler;
			}
		}

		public string Text
		{
			get
			{
				return this.text;
			}
		}
	    #endregion

		public StiToolButtonInfo(ImageList imageList, int imageIndex, EventHandler eventHandler): this(imageList, imageIndex, string.Empty, eventHandler)
		{
		}

        

		public StiToolButtonInfo(string text, EventHandler eventHandler): this(null, -1, text, eventHandler)
		{
		}

        public StiToolButtonInfo(ImageList imageList, int imageIndex, string text, EventHandler eventHandler)
		{
			this.imageList = imageList;
			this.imageIndex = imageIndex;
			this.text = text;
			this.eventHandler = eventHandler;
		}
	}
}
