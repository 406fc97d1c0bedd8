<%@ Application Codebehind="Global.asax.cs" Inherits="Device_Admini_System.MvcApplication" Language="C#" %>
