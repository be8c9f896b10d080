using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Stimulsoft.Report.Design.Images
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode]
	internal class PanelsResource
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					ResourceManager resourceManager = new ResourceManager("Stimulsoft.Report.Design.Images.PanelsResource", typeof(PanelsResource).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static Bitmap Dictionary
		{
			get
			{
				object obj = ResourceManager.GetObject("Dictionary", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Events
		{
			get
			{
				object obj = ResourceManager.GetObject("Events", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Messages
		{
			get
			{
				object obj = ResourceManager.GetObject("Messages", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap PanelService
		{
			get
			{
				object obj = ResourceManager.GetObject("PanelService", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Properties
		{
			get
			{
				object obj = ResourceManager.GetObject("Properties", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportTree
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportTree", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Toolbox
		{
			get
			{
				object obj = ResourceManager.GetObject("Toolbox", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal PanelsResource()
		{
		}
	}
}
