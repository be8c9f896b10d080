/*
 * A menu strip item built with a caption, no image and a click handler, plus a Data field for any
 * object the caller attaches.
 */
using System;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	internal class CustomMenuItem : ToolStripMenuItem
	{
		public object Data;
		public CustomMenuItem(string ACaption, EventHandler AHandler) : base (ACaption, null, AHandler) { }
	}
}
