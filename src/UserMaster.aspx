<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="UserMaster.aspx.cs" Inherits="UserMaster" Title="Users" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var ddlDeptId = '<%= ddldept.ClientID %>';
    </script>
    <asp:DropDownList ID="ddldept" runat="server">
    </asp:DropDownList>
</asp:Content>
