<%@ Page Title="Employees" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="WebApplication2._Default" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="WebApplication2" Namespace="WebApplication2" TagPrefix="custom" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <telerik:RadGrid ID="RadGrid1" runat="server" AllowFilteringByColumn="true" OnNeedDataSource="RadGrid1_NeedDataSource" OnItemCommand="RadGrid1_ItemCommand">
        <MasterTableView>
            <Columns>
                <custom:MyCustomFilteringColumn DataField="EmpId" HeaderText="ID" />
                <custom:MyCustomFilteringColumn DataField="EmpName" HeaderText="Name" />
            </Columns>
            <CommandItemTemplate>
                <asp:Button runat="server" CommandName="ClearFilters" Text="Clear filters" />
            </CommandItemTemplate>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
