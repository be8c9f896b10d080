<%@ Application Inherits="Mvc.Example.MvcApplication" Language="C#" %>
