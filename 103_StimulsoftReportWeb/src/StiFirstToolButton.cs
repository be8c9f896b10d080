/*
 * Defines the web viewer's navigation and print toolbar buttons. Each passes the viewer, a
 * localized caption from the A_WebViewer group and a name to StiToolButton. The four navigation
 * buttons share one pattern: an ID prefixed with the viewer's ClientID and, in AJAX mode, a click
 * script that runs ToolButton_OnClick and, if it returns true, starts an ASP.NET client callback
 * to the viewer. That callback's argument is built by GenerateParameters with the command name,
 * and CallbackFunction receives the result. The print button instead posts the whole page back,
 * and outside AJAX mode none of the constructors sets ClickEvent.
 */
#region Using directives

using System.Web;
using System.Web.UI;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;

#endregion

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The third base argument is "FirstPage" when StiOptions.Viewer.RightToLeft is Yes and
    /// "LastPage" otherwise; the other navigation buttons pair their names the same way.
    /// </summary>
    internal sealed class StiFirstToolButton : StiToolButton
    {
        /// <summary>
        /// Creates a new buttons for the web navigator.
        /// </summary>
        public StiFirstToolButton(DorlaRelViewer viewer) :
            base(
            viewer,
            viewer.GetLocalization("A_WebViewer", "FirstPage"),
            StiOptions.Viewer.RightToLeft == StiRightToLeftType.Yes ? "FirstPage" : "LastPage")
        {
            // Prefixing with ClientID keeps the ID unique when several viewers share a page.
            this.ID = viewer.ClientID + "FirstPage";
            if (viewer.IsAjax)
            {
                // GetCallbackEventReference returns script text, so the GenerateParameters
                // expression is evaluated in the browser at click time, and the "null" context is
                // handed to CallbackFunction.
                string callBackString = viewer.Page.ClientScript.GetCallbackEventReference(viewer, "GenerateParameters('" + viewer.ClientID + "','FirstPage')", "CallbackFunction", "null");
                this.ClickEvent = "if (ToolButton_OnClick(this, '" + viewer.ClientID + "')) " + callBackString + ";";
            }
        }
    }
}

#region StiLastToolButton
namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Built like the first-page button, with the LastPage command and ID suffix.
    /// </summary>
    internal sealed class StiLastToolButton : StiToolButton
    {
        /// <summary>
        /// Creates a new buttons for the web navigator.
        /// </summary>
        public StiLastToolButton(DorlaRelViewer viewer) :
            base(
            viewer,
            viewer.GetLocalization("A_WebViewer", "LastPage"),
            StiOptions.Viewer.RightToLeft == StiRightToLeftType.Yes ? "LastPage" : "FirstPage")
        {
            this.ID = viewer.ClientID + "LastPage";
            if (viewer.IsAjax)
            {
                string callBackString = viewer.Page.ClientScript.GetCallbackEventReference(viewer, "GenerateParameters('" + viewer.ClientID + "','LastPage')", "CallbackFunction", "null");
                this.ClickEvent = "if (ToolButton_OnClick(this, '" + viewer.ClientID + "')) " + callBackString + ";";
            }
        }
    }
}
#endregion

#region StiNextToolButton
namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Built like the first-page button, with NextPage as command and ID suffix and PrevPage as the
    /// alternative name.
    /// </summary>
    internal sealed class StiNextToolButton : StiToolButton
    {
        /// <summary>
        /// Creates a new buttons for the web navigator.
        /// </summary>
        public StiNextToolButton(DorlaRelViewer viewer) :
            base(
            viewer,
            viewer.GetLocalization("A_WebViewer", "NextPage"),
            StiOptions.Viewer.RightToLeft == StiRightToLeftType.Yes ? "NextPage" : "PrevPage")
        {
            this.ID = viewer.ClientID + "NextPage";
            if (viewer.IsAjax)
            {
                string callBackString = viewer.Page.ClientScript.GetCallbackEventReference(viewer, "GenerateParameters('" + viewer.ClientID + "','NextPage')", "CallbackFunction", "null");
                this.ClickEvent = "if (ToolButton_OnClick(this, '" + viewer.ClientID + "')) " + callBackString + ";";
            }
        }
    }
}
#endregion

#region StiPrevToolButton
namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The localization key is PreviousPage, while the command and ID suffix are PrevPage.
    /// </summary>
    internal sealed class StiPrevToolButton : StiToolButton
    {
        /// <summary>
        /// Creates a new buttons for the web navigator.
        /// </summary>
        public StiPrevToolButton(DorlaRelViewer viewer) :
            base(
            viewer,
            viewer.GetLocalization("A_WebViewer", "PreviousPage"),
            StiOptions.Viewer.RightToLeft == StiRightToLeftType.Yes ? "PrevPage" : "NextPage")
        {
            this.ID = viewer.ClientID + "PrevPage";
            if (viewer.IsAjax)
            {
                string callBackString = viewer.Page.ClientScript.GetCallbackEventReference(viewer, "GenerateParameters('" + viewer.ClientID + "','PrevPage')", "CallbackFunction", "null");
                this.ClickEvent = "if (ToolButton_OnClick(this, '" + viewer.ClientID + "')) " + callBackString + ";";
            }
        }
    }
}
#endregion

#region StiPrintToolButton
namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Triggers a full postback rather than a client callback.
    /// </summary>
    internal sealed class StiPrintToolButton : StiToolButton
    {
        /// <summary>
        /// Creates a new buttons for the web navigator.
        /// </summary>
        public StiPrintToolButton(DorlaRelViewer viewer) :
            base(
            viewer,
            viewer.GetLocalization("A_WebViewer", "PrintReport"),
            "Print")
        {
            // A fixed ID without the ClientID prefix, so it is the same for every viewer on the
            // page.
            this.ID = "Print";
            if (viewer.IsAjax)
            {
                // The postback argument is PrintTo followed by the name of
                // viewer.PrintDestination, and no ToolButton_OnClick check runs before it.
                string callBackString = viewer.Page.ClientScript.GetPostBackEventReference(viewer, "PrintTo" + viewer.PrintDestination.ToString());
                this.ClickEvent = callBackString + ";";
            }
        }
    }
}
#endregion
