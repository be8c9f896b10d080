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
	internal class DesignerResource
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
					ResourceManager resourceManager = new ResourceManager("Stimulsoft.Report.Design.Images.DesignerResource", typeof(DesignerResource).Assembly);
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

		internal static Bitmap Code
		{
			get
			{
				object obj = ResourceManager.GetObject("Code", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Design
		{
			get
			{
				object obj = ResourceManager.GetObject("Design", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Error_16x16
		{
			get
			{
				object obj = ResourceManager.GetObject("Error_16x16", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Landscape_Size_A4
		{
			get
			{
				object obj = ResourceManager.GetObject("Landscape_Size_A4", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Landscape_Size_A5
		{
			get
			{
				object obj = ResourceManager.GetObject("Landscape_Size_A5", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Landscape_Size_Executive
		{
			get
			{
				object obj = ResourceManager.GetObject("Landscape_Size_Executive", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Landscape_Size_Legal
		{
			get
			{
				object obj = ResourceManager.GetObject("Landscape_Size_Legal", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Landscape_Size_Letter
		{
			get
			{
				object obj = ResourceManager.GetObject("Landscape_Size_Letter", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Message_16x16
		{
			get
			{
				object obj = ResourceManager.GetObject("Message_16x16", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportHtmlPreview
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportHtmlPreview", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportJsPreview
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportJsPreview", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportPreview
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportPreview", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportRenderingMessage_16x16
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportRenderingMessage_16x16", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportSLPreview
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportSLPreview", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportWebPreview
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportWebPreview", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap ReportWinRTPreview
		{
			get
			{
				object obj = ResourceManager.GetObject("ReportWinRTPreview", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Size_A4
		{
			get
			{
				object obj = ResourceManager.GetObject("Size_A4", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Size_A5
		{
			get
			{
				object obj = ResourceManager.GetObject("Size_A5", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Size_Executive
		{
			get
			{
				object obj = ResourceManager.GetObject("Size_Executive", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Size_Legal
		{
			get
			{
				object obj = ResourceManager.GetObject("Size_Legal", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Size_Letter
		{
			get
			{
				object obj = ResourceManager.GetObject("Size_Letter", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap SortAZ
		{
			get
			{
				object obj = ResourceManager.GetObject("SortAZ", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap SortZA
		{
			get
			{
				object obj = ResourceManager.GetObject("SortZA", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Warning_16x16
		{
			get
			{
				object obj = ResourceManager.GetObject("Warning_16x16", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal DesignerResource()
		{
		}
	}
}
