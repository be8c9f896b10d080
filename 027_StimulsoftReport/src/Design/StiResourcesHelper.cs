/*
 * Loads bitmaps embedded as manifest resources in this helper's own assembly and puts them on menu
 * items, toolbar items and buttons. Most SetImage overloads first dispose the control's current
 * image. They then assign either the loaded bitmap or, when scale is true, a proportion-preserving
 * copy from StiImageResizer. GetImageByName is the shared loader; the Bitmap overloads skip it and
 * assign the caller's image. The public overloads return the image now on the control.
 */
#region Usings.

using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.Drawing;
using System.Reflection;

#endregion

namespace Stimulsoft.Report.Design
{
    public class StiResourcesHelper
    {
        #region Methods
        /// <summary>
        /// Resolved once for the type, so every lookup in GetImageByName searches only this
        /// assembly and names must be its full manifest resource names.
        /// </summary>
        private static Assembly assembly = typeof(StiResourcesHelper).Assembly;


        public static Image SetImage(ToolStripMenuItem button, string name, bool scale = false)
        {
            // The old image is disposed before replacement, so any other reference to that image
            // object becomes unusable after this call.
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }
            // When scale is false and the name is not found, GetImageByName returns null and the
            // button is left with no image.
            button.Image = scale ? StiImageResizer.GetImage(GetImageByName(name), preserveProportions: true) : GetImageByName(name);
            return button.Image;
        }

        public static Image SetImage(ButtonItem button, string name, bool scale = false)
        {
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }
            button.Image = scale ? StiImageResizer.GetImage(GetImageByName(name), preserveProportions: true) : GetImageByName(name);
            return button.Image;
        }

        public static Image SetSmallImage(ButtonItem button, string name, bool scale = false)
        {
            if (button.ImageSmall != null)
            {
                button.ImageSmall.Dispose();
                button.ImageSmall = null;
            }
            button.ImageSmall = scale ? StiImageResizer.GetImage(GetImageByName(name), preserveProportions: true) : GetImageByName(name);
            return button.ImageSmall;
        }

        public static Image SetImage(ButtonX button, string name, bool scale = false)
        {
            button.Image = scale ? StiImageResizer.GetImage(GetImageByName(name), preserveProportions: true) : GetImageByName(name);
            return button.Image;
        }

        public static Image SetImage(ButtonBase button, string name, bool scale = false)
        {
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }
            button.Image = scale ? StiImageResizer.GetImage(GetImageByName(name), preserveProportions: true) : GetImageByName(name);
            return button.Image;
        }

        /// <summary>
        /// With scale false the passed bitmap itself becomes the button's image, so a later
        /// SetImage call on the same button disposes it.
        /// </summary>
        public static Image SetImage(ButtonBase button, Bitmap image, bool scale = false)
        {
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }
            button.Image = scale ? StiImageResizer.GetImage(image, preserveProportions: true) : image;
            return button.Image;
        }

        public static Image SetImage(ButtonItem button, Bitmap image)
        {
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }
            button.Image = image;
            return button.Image;
        }

        /// <summary>
        /// Returns null when the assembly has no resource by that name; otherwise it decodes the
        /// stream into a new Bitmap and closes the stream, and the caller owns the returned image.
        /// </summary>
        public static Bitmap GetImageByName(string name)
        {
            var stream = assembly.GetManifestResourceStream(name);
            if (stream == null) return null;

            var image = new Bitmap(stream);
            stream.Close();
            stream.Dispose();
            stream = null;

            return image;
        }

        public static Image SetImage(ButtonX button, string name)
        {
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }
            button.Image = GetImageByName(name);
            return button.Image;            
        }

        internal static void SetImage(ButtonX button, Bitmap image)
        {
            if (button.Image != null)
            {
                button.Image.Dispose();
                button.Image = null;
            }

            button.Image = image;
        }

        #endregion Methods
    }
}
