<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="Login" Title="Sign in" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table>
        <tr><td align="right">Login Id</td><td><asp:TextBox ID="txtUserName" runat="server" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td align="right">Password</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></td></tr>
    </table>
    <asp:Label ID="lblMessage" runat="server" CssClass="style24"></asp:Label>
</asp:Content>
