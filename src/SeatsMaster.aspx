<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SeatsMaster.aspx.cs" Inherits="SeatsMaster"
    MasterPageFile="~/CAPMaster.master" Title="CAP- Seats Master" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript" src="authenticationScript.js">
    </script>

    <script type="text/javascript">
        function fillgrid() {
            var eCourse = document.getElementById('<%= drpCourse.ClientID%>').value;

            var tempCont = document.getElementById('tempDdlBr');

            RemoveAllFromDropDown(tempCont);
            var drpBr = document.getElementById('<%=drpBranch.ClientID %>');
            ClearAllControls();
            if (eCourse == -1) {
                Ajax.onError = AjaxFailed;
                Ajax.onTimeout = AjaxFailed;
                Ajax.servicePath = "CAPWebService.aspx";
                Ajax.CallService(AjaxSucceededg,
            "getSeatsBasedonCourse", eCourse);
                return;
            }
            else {
                Ajax.onError = AjaxFailed;
                Ajax.onTimeout = AjaxFailed;
                Ajax.servicePath = "CAPWebService.aspx";
                Ajax.CallService(AjaxSucceededg, "getSeatsBasedonCourse", eCourse);
            }
        }
        function EditBranch(row) {
            var tblrow = row.parentNode.parentNode;
            var eCourse = document.getElementById('<%= drpCourse.ClientID%>');
            var eBranch = document.getElementById('<%=drpBranch.ClientID %>')
            var eConSeats = document.getElementById('<%=txtConvSeats.ClientID %>');
            var eMgmtSeats = document.getElementById('<%=txtMgmtSeats.ClientID %>');
            var perAggr;
            var perMgmt;
            eCourse.value = tblrow.cells[5].innerText;
            eBranch.value = tblrow.cells[6].innerText;
            document.getElementById('hdnSNo').value = tblrow.cells[7].innerText;
            document.getElementById('<%=txtConvSeats.ClientID %>').value = tblrow.cells[3].innerText;
            
            document.getElementById('<%=txtMgmtSeats.ClientID %>').value = "";
            document.getElementById('<%=txtMgmtSeats.ClientID %>').value = tblrow.cells[4].innerText;
        }
       
    </script>

    <table width="100%" cellpadding="2" cellspacing="2">
        <tr>
            <td width="20%" align="right">
                Course
            </td>
            <td width="50%" align="left">
                <asp:DropDownList Width="50%" ID="drpCourse" runat="server">
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td align="right">
                Branch
            </td>
            <td align="left">
                <asp:DropDownList Width="60%" ID="drpBranch" runat="server">
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td align="right">
                Convenor Seats
            </td>
            <td align="left">
                <asp:TextBox ID="txtConvSeats" runat="server"></asp:TextBox>
            </td>
        </tr>
        <tr>
            <td align="right">
                Management Seats
            </td>
            <td align="left">
                <asp:TextBox ID="txtMgmtSeats" runat="server"></asp:TextBox>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <asp:Label ID="lblError" runat="server" Visible="False" CssClass="style24"></asp:Label>
                <input type="hidden" id="hdnSNo" />
            </td>
        </tr>
    </table>
</asp:Content>
