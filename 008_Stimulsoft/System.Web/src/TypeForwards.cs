using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(System.Web.HttpUtility))]
[assembly: TypeForwardedTo(typeof(System.Web.UI.HtmlTextWriter))]
