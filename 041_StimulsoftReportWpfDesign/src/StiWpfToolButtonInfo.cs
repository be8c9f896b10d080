/*
 * Holds the image, optional caption and click handler for a designer tool button. The values are
 * set only through the constructors and exposed read-only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfToolButtonInfo
    {

        #region Properties

        private StiScaleImage scaleImage;
        public StiScaleImage ScaleImage
        {
            get
            {
                return scaleImage;
            }
        }

        private RoutedEventHandler eventHandler;
        public RoutedEventHandler EventHandler
        {
            get
            {
                return eventHandler;
            }
        }

        private string text;
        public string Text
        {
            get
            {
                return text;
            }
        }

        #endregion

        /// <summary>
        /// Creates a button description without a caption; the text becomes an empty string rather
        /// than null.
        /// </summary>
        public StiWpfToolButtonInfo(StiScaleImage scaleImage, RoutedEventHandler eventHandler)
            : this(scaleImage, string.Empty, eventHandler) { }

        public StiWpfToolButtonInfo(StiScaleImage scaleImage, string text, RoutedEventHandler eventHandler)
        {
            this.scaleImage = scaleImage;
            this.text = text;
            this.eventHandler = eventHandler;
        }
    }
}
