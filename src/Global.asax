<%@ Application Language="C#" Inherits="WebApplication2.Global" %>
