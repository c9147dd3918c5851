<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="calender.aspx.cs" Inherits="Admin_calender" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<table width="100%">
<tr class="gvHeaderStyle" align="center" style="height:30px">
<td>Calendar</td>
</tr>
<tr>
<td align="center"><div id="divCalender" runat="server" style="width:80%"></div>
</td></tr>
</table>
<div id="divEventDetails" style="display:none;position:absolute;border-style:solid;border-width:1px;background-color:White;border-color:silver"></div>
</asp:Content>
