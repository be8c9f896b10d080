/*
 * Hosts the designer's drawing surface. Creating child controls adds a preview toolbar bound to
 * the shared designer, while rendering writes only an empty scrollable div with id PaintPanel
 * whose touch and mouse-down attributes call client script.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Stimulsoft.Report.MobileDesign
{
	internal class StiPaintPanel : Panel
	{
		#region Fields
		private StiMobileDesigner designer;
		#endregion

		#region Properties
		public StiMobileDesigner Designer
		{
			get
			{
				return this.designer;
			}
			set
			{
				this.designer = value;
			}
		}
		#endregion

		#region Methods
        private void CreateControls()
		{
            StiPreviewToolBar previewToolBar = new StiPreviewToolBar(this.designer);
            
            this.Controls.Add(previewToolBar);
		}

        protected override void CreateChildControls()
        {
            // Clearing first means a second call does not leave two toolbars in the collection.
            this.Controls.Clear();

            this.CreateControls();

            base.CreateChildControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // base.Render is not called, so this fixed markup is the whole output.
            writer.Write("<div id=\"PaintPanel\" ontouchstart=\"StiTouchStartPanel(this, event)\" ontouchmove=\"StiTouchMovePanel(this, event)\"  onmousedown=\"StiTouchStartPanel(this, event)\" style=\"overflow: auto; height: 100%; width: 100%;\"></div>");
        }
		#endregion

		public StiPaintPanel(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
	}
}
