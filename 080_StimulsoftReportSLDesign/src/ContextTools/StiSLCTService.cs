/*
 * Defines the base for designer context-tool services. Each subclass reports its interface type,
 * group category, position, page type and separator flag, and builds its own menu control for a
 * given designer. Helpers build 16-pixel icons from the assembly's ContextTools image resources,
 * using an Office2013 subfolder when that theme is active, and icon-plus-text panels for menu
 * items. A shared comparer orders services by Position.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;

using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.TextFormats;
using System.Collections;
#endregion

namespace Stimulsoft.Report.SLDesign.ContextTools
{
	public abstract class StiSLCTService : StiService
	{
		#region Methods
		public abstract Type GetInterfaceType();

	    protected Image GetIcon(string name)
	    {
	        // The theme is read on every call, so icons follow the current setting rather than the
	        // one active when the service was made.
	        var dir = StiWindowInternalHelper.Options.IsOffice2013Theme ? "Office2013/" : string.Empty;
			var imagePath = "/Stimulsoft.Report.SLDesign;component/Images/ContextTools/" + dir + name;
	        var image = new Image
	        {
		        Margin = new Thickness(2, 0, 0, 0), 
                Stretch = Stretch.None,
                Width = 16,
                Height = 16,
                Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute))
	        };
	        return image;
	    }

	    /// <summary>
	    /// The panel ignores hit testing so clicks reach the enclosing menu item; imagePath is used
	    /// as given, not resolved under the ContextTools folder.
	    /// </summary>
	    protected StackPanel GetItemContent(string text, string imagePath)
		{
			var panel = new StackPanel
			{
				IsHitTestVisible = false,
				Orientation = System.Windows.Controls.Orientation.Horizontal
			};

		    var image = new Image
		    {
		        Margin = new Thickness(2, 0, 10, 0),
				Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute)),
                Width = 16,
                Height = 16,
                Stretch = Stretch.None
		    };
		    var textblock = new TextBlock
		    {
		        Text = text
		    };
		    panel.Children.Add(image);
			panel.Children.Add(textblock);

			return panel;
		}
		#endregion

		#region Properties
        public abstract string GroupCategory { get; }

        public abstract int Position { get; }

		public abstract StiPageType PageType { get; }

		public abstract bool ShowSeparator { get; }

		public abstract Control CreateMenuItem(StiSLDesignerControl designer);
		#endregion

        #region Fields
        protected StiComponent component;
        protected StiSLDesignerControl designer;
		#endregion
    }

    public class StiSLCTPositionComparer : IComparer
    {
		#region Methods
        public int Compare(object x, object y)
        {
            var service1 = x as StiSLCTService;
            var service2 = y as StiSLCTService;

            // Anything that is not a service, including null, compares as equal to everything, so
            // mixed lists sort without throwing.
            if (service1 == null || service2 == null)
                return 0;

            // Ascending order: a service with Position 1 sorts before one with Position 5.
            return service1.Position.CompareTo(service2.Position);
        }
        #endregion

		#region Fields
        /// <summary>
        /// One shared instance is enough because the comparer keeps no state.
        /// </summary>
        public static StiSLCTPositionComparer Comparer = new StiSLCTPositionComparer();
		#endregion
    }
}
