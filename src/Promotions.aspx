<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="Promotions.aspx.cs" Inherits="Promotions" Title="Untitled Page" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="BranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<table border="0" cellpadding="5" cellspacing="0" width="100%">
        
        <tr class="gvHeaderStyle" style="height:20px">
            <td style="height: 25px">
               Promotions
            </td>
        </tr>
        
        <tr>
            <td align="center">
           <uc1:BranchSemester ID="ctlPromotions" runat="server" />
           </td>
        </tr>
        <tr>
            <td align="right">
                <input type="button" class='buttonStyle' id="btnGo" value="Go..." />
            </td>
        </tr>
    </table>

</asp:Content>
