<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="stafflogins.aspx.cs" Inherits="Admin_stafflogins" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <table border="0" cellpadding="5" cellspacing="0" width="100%">
        
        <tr class="gvHeaderStyle" style="height:20px">
        
            <td style="height: 25px">
                Staff Logins
            </td>
        </tr>
        
        <tr>
        <td align="center">
        
                <asp:Label ID="Label1" runat="server" Text="Select the Department"></asp:Label>
                            &nbsp;
                            <asp:DropDownList ID="ddlDept" runat="server">
                            </asp:DropDownList></td>
        </tr>
        
        
        <tr>
            <td align="right">
                <br />
                <input type="button" class='buttonStyle' id="btnGo" value="Go..." />
            </td>
        </tr>
        
        
    </table>

</asp:Content>
