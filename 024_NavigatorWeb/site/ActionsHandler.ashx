<%@ WebHandler Language="C#" Class="Navigator.Web.ActionsHandler" %>
