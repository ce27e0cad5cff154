<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebApplication2.ViewSwitcher" %>
<div id="viewSwitcher">
    <%: CurrentView %> view | <a href="<%: SwitchUrl %>">Switch to <%: AlternateView %></a>
</div>
