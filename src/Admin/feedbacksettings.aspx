<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="feedbacksettings.aspx.cs" Inherits="Admin_feedbacksettings" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CoursebranchSemester" TagPrefix="NB" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table width="100%" border="0" cellpadding="5" cellspacing="5">
        <tr>
            <td colspan="2">
                <span id="Span1" class="style24"></span>
            </td>
        </tr>
        <tr>
            <td valign="top" colspan="2">
                <NB:CoursebranchSemester ID="CourseBranchSemester1" runat="server" />
            </td>
        </tr>
        <tr>
            <td align="right" width="20%">
                Start Date
            </td>
            <td align="left" width="35%">
                <input type="text" id="txtFromDate" runat="server" name="txtFromDate" readonly="readonly"
                    style="width: 20%" tabindex="-1" />
                        <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%=txtFromDate.ClientID %>,0)">
                            <img src="images/cal.gif" class="style24" border="0" /></a>
            </td>
        </tr>
        <tr>
            <td align="right">
                End Date
            </td>
            <td align="left">
                <input type="text" id="txtToDate" runat="server" name="txtToDate" readonly="readonly"
                    style="width: 20%" tabindex="-1" />
                        <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%=txtToDate.ClientID %>,0)">
                            <img src="images/cal.gif" class="style24" border="0" /></a>
            </td>
        </tr>
    </table>
</asp:Content>
