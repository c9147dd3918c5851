<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="feetypemapping.aspx.cs"
    Inherits="Admin_feetypemapping" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
   
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td align="right">
                Batch</td>
            <td>
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlBatch" runat="server"></asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td align="right">
                Course</td>
            <td>
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlCourse" runat="server">
                </asp:DropDownList></td>
        </tr>
        <tr>
            <td align="right">
                
                Admission Type</td>
            <td>
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlAdmissionType" runat="server">
                </asp:DropDownList></td>
        </tr>
    </table>
</asp:Content>
