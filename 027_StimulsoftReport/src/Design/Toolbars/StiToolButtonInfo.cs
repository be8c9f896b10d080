/*
 * Holds the settings for one toolbar button: an image list and image index, caption text, a click
 * handler and a button index. All values are set once through the constructors and exposed as
 * read-only properties. The shorter constructors each chain down to the five-argument one. A
 * text-only button gets a null image list and image index -1. Any constructor that omits the
 * button index passes -1.
 */
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Toolbars
{
    public class StiToolButtonInfo
    {
        #region Properties
        public ImageList ImageList
        {
            get;
        }

        public int ImageIndex
        {
            get;
        }

        public int ButtonIndex
        {
            get;
        }

        public EventHandler EventHandler
        {
            get;
        }

        public string Text
        {
            get;
        }
        #endregion

        public StiToolButtonInfo(ImageList imageList, int imageIndex, EventHandler eventHandler) :
            this(imageList, imageIndex, string.Empty, eventHandler)
        {
        }

        /// <summary>
        /// A text-only button passes a null image list and image index -1.
        /// </summary>
        public StiToolButtonInfo(string text, EventHandler eventHandler) :
            this(null, -1, text, eventHandler)
        {
        }

        /// <summary>
        /// Chains to the full constructor with button index -1.
        /// </summary>
        public StiToolButtonInfo(ImageList imageList, int imageIndex, string text, EventHandler eventHandler) :
            this(imageList, imageIndex, text, eventHandler, -1)
        {
        }

        public StiToolButtonInfo(ImageList imageList, int imageIndex, string text, EventHandler eventHandler, int buttonIndex)
        {
            ImageList = imageList;
            ImageIndex = imageIndex;
            Text = text;
            EventHandler = eventHandler;
            ButtonIndex = buttonIndex;
        }
    }
}
