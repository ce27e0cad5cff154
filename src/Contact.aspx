<%@ Page Title="Contact" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="WebApplication2.Contact" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Contact</h2>
    <p>Write to the site's owner about the employee list.</p>
</asp:Content>
