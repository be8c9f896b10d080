/*
 * Event data holding one designer host, stored as given (null allowed) and returned unchanged by
 * DesignerHost.
 */
using System;
using System.ComponentModel.Design;

namespace Stimulsoft.System.Drawing.Design
{
    public class ToolboxComponentsCreatingEventArgs : EventArgs
    {
        private IDesignerHost host;

        public ToolboxComponentsCreatingEventArgs(IDesignerHost host)
        {
            this.host = host;
        }
        public IDesignerHost DesignerHost
        {
            get
            {
                return host;
            }
        }
    }
}
