/*
 * Zoom drop-down for a report viewer that offers fixed percentages from 25% to 200% and preselects
 * the viewer's current zoom. In postback mode a selection is parsed back into the viewer's
 * ZoomPercent. In Ajax mode the change goes to the server as a client callback instead.
 */
namespace Stimulsoft.Report.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
	using System.Web.UI.WebControls;

    internal sealed class StiZoomList : StiDropDownList
    {
        #region Methods.Override
        /// <summary>
        /// With no viewer, or in Ajax mode, only the base handler runs; otherwise the selected text
        /// sets the zoom.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.viewer == null)
            {
                base.OnSelectedIndexChanged(e);
                return;
            }
            if (this.viewer.IsAjax)
            {
                base.OnSelectedIndexChanged(e); 
                return;
            }

            // If the text cannot be parsed, the exception is swallowed and the zoom stays as it
            // was.
            try
            {
                string text = this.SelectedItem.Text;
                // Drops the trailing percent sign, so "150%" becomes "150" and the zoom becomes
                // 150.
                text = text.Substring(0, text.Length - 1);
                float zoom = int.Parse(text);
                this.viewer.ZoomPercent = zoom;
            }
            catch { }
        }
        #endregion

        public StiZoomList(DorlaRelViewer viewer)
            : base(viewer)
        {
            this.ID = "ZoomList";
            // Ajax mode turns off automatic postback because the change is sent by a client
            // callback.
            this.AutoPostBack = !viewer.IsAjax;
            this.Width = Unit.Pixel(60);

            if (viewer != null)
            {
                this.Items.Add("25%");
                this.Items.Add("50%");
                this.Items.Add("75%");
                this.Items.Add("100%");
                this.Items.Add("150%");
                this.Items.Add("200%");

                if (viewer.IsAjax)
                {
                    this.Text = "100%";
                }
                else
                {
                    // For example, ZoomPercent 100 gives "100%", which matches the fourth item,
                    // index 3.
                    string zoomText = viewer.ZoomPercent.ToString() + "%";
                    int index = 0;
                    bool isFind = false; 
                    foreach (ListItem item in this.Items)
                    {
                        if (item.Text == zoomText)
                        {
                            this.SelectedIndex = index;
                            break;
                        }
                        index++;
                    }
                    if (!isFind)
                    {
                        this.SelectedItem.Text = zoomText;
                    }
                }
            }

            if (viewer.IsAjax)
            {
                // The onchange script calls back to the viewer with ZoomList_OnChange and passes
                // the reply to CallbackFunction.
                this.Attributes["onchange"] = viewer.Page.ClientScript.GetCallbackEventReference(viewer,
                    "ZoomList_OnChange(this, '" + viewer.ClientID + "')", "CallbackFunction", "null");
            }
        }
    }
}
