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
        // Fills the branches of the chosen course and lists its seats.
        function FillBranches() {
            var eCourse = document.getElementById('<%= drpCourse.ClientID%>').value;
            var drpBr = document.getElementById('<%=drpBranch.ClientID %>');
            RemoveAllFromDropDown(drpBr);
            Ajax.onError = AjaxFailed;
            Ajax.servicePath = "SeatsMaster.aspx";
            Ajax.CallServiceSync(function (result) {
                var branches = result.Table;
                if (branches.length == 0) drpBr.options.add(new Option("-NA-", 0));
                for (var i = 0; i < branches.length; i++) drpBr.options.add(new Option(branches[i].branchname, branches[i].branchid));
            }, "GetBranches", eCourse);
            Ajax.CallService(function (result) { document.getElementById("divSeats").innerHTML = result; }, "GetSeatsDetails", eCourse, document.getElementById("HdnAllowEdit").value);
        }
        function AjaxFailed(result) {
            document.getElementById("spnMessage").innerHTML = result;
        }
        function OnSeatsEditClick(rowNo, branchName) {
            var tblrow = document.getElementById("tblSeats").rows[rowNo];
            var drpBr = document.getElementById('<%=drpBranch.ClientID %>');
            for (var i = 0; i < drpBr.options.length; i++) {
                if (drpBr.options[i].text == branchName) drpBr.selectedIndex = i;
            }
            document.getElementById('hdnSNo').value = tblrow.cells[0].innerText;
            document.getElementById('drpAdmissionType').value = tblrow.cells[2].innerText;
            document.getElementById('<%=txtConvSeats.ClientID %>').value = tblrow.cells[3].innerText;
            document.getElementById('<%=txtMgmtSeats.ClientID %>').value = tblrow.cells[4].innerText;
            document.getElementById('btnDelete').disabled = false;
        }
        function OnSaveSeatsClick() {
            var sno = document.getElementById('hdnSNo').value;
            Ajax.onError = AjaxFailed;
            Ajax.servicePath = "SeatsMaster.aspx";
            Ajax.CallServiceSync(OnSeatsSaved, "SaveData", sno == "" ? "I" : "U", sno == "" ? 0 : sno,
                document.getElementById('<%= drpCourse.ClientID%>').value, document.getElementById('<%=drpBranch.ClientID %>').value,
                document.getElementById('<%=txtConvSeats.ClientID %>').value, document.getElementById('<%=txtMgmtSeats.ClientID %>').value,
                document.getElementById('drpAdmissionType').value);
        }
        function OnDeleteSeatsClick() {
            if (!confirm("Are you want to delete")) return;
            Ajax.onError = AjaxFailed;
            Ajax.servicePath = "SeatsMaster.aspx";
            Ajax.CallServiceSync(OnSeatsSaved, "DeleteSeats", document.getElementById('hdnSNo').value);
        }
        function OnSeatsSaved(result) {
            document.getElementById("spnMessage").innerHTML = result == "Success" ? "Saved" : result;
            ClearAllControls();
            FillBranches();
        }
        function ClearAllControls() {
            document.getElementById('hdnSNo').value = "";
            document.getElementById('<%=txtConvSeats.ClientID %>').value = "";
            document.getElementById('<%=txtMgmtSeats.ClientID %>').value = "";
            document.getElementById('btnDelete').disabled = true;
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
                Admission Type
            </td>
            <td align="left">
                <select id="drpAdmissionType"><option value="D">D - Direct</option><option value="L">L - Lateral</option></select>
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
                <input type="hidden" id="HdnAllowEdit" value="true" />
            </td>
        </tr>
        <tr>
            <td colspan="2" align="center">
                <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="OnSaveSeatsClick()" />
                <input type="button" id="btnDelete" value="Delete" class="buttonStyle" onclick="OnDeleteSeatsClick()" disabled="disabled" />
                <input type="button" id="btnClear" value="Clear" class="buttonStyle" onclick="ClearAllControls()" />
                <span id="spnMessage" class="style24"></span>
            </td>
        </tr>
    </table>
    <div id="divSeats"></div>
</asp:Content>
