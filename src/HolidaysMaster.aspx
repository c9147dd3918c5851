<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="HolidaysMaster.aspx.cs" Inherits="HolidaysMaster" Title="Holidays" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function HolidaysOnLoad() {
            Ajax.servicePath = "HolidaysMaster.aspx";
            Ajax.CallService(function (result) { document.getElementById("divHolidays").innerHTML = result; }, "GetHolidays", true, true);
        }
        function OnSaveHolidayClick() {
            var id = document.getElementById("hdnHolidayId").value;
            var name = document.getElementById("txtHolidayName").value;
            var date = document.getElementById("txtHolidayDate").value;
            var days = document.getElementById("txtNoOfDays").value;
            if (name == "" || date == "" || days == "") {
                ShowModalPopup("popupHoliday", "Please enter the name, date (dd/MM/yyyy) and number of days");
                return;
            }
            Ajax.onError = function (result) { ShowModalPopup("popupHoliday", result); };
            Ajax.servicePath = "HolidaysMaster.aspx";
            Ajax.CallServiceSync(function (result) {
                ShowModalPopup("popupHoliday", result == "Success" ? "Holiday saved" : result);
                if (result == "Success") OnClearHolidayClick();
            }, "SaveHoliday", id == "" ? "I" : "U", id == "" ? 0 : id, name, date, days);
            HolidaysOnLoad();
        }
        function OnEditHolidaysClick(div) {
            var row = div.parentNode.parentNode;
            document.getElementById("hdnHolidayId").value = row.cells[0].innerText;
            document.getElementById("txtHolidayDate").value = row.cells[1].innerText;
            document.getElementById("txtHolidayName").value = row.cells[2].innerText;
            document.getElementById("txtNoOfDays").value = row.cells[3].innerText;
        }
        function OnDeleteHolidayClick(id) {
            if (!confirm("Are you want to delete")) return;
            Ajax.servicePath = "HolidaysMaster.aspx";
            Ajax.CallServiceSync(function (result) { if (result != "Success") ShowModalPopup("popupHoliday", result); }, "DeleteHoliday", id);
            OnClearHolidayClick();
            HolidaysOnLoad();
        }
        function OnClearHolidayClick() {
            document.getElementById("hdnHolidayId").value = "";
            document.getElementById("txtHolidayName").value = "";
            document.getElementById("txtHolidayDate").value = "";
            document.getElementById("txtNoOfDays").value = "1";
        }
    </script>
    <table width="100%" cellpadding="2">
        <tr class="gvHeaderStyle"><td colspan="2">Holidays (today: <span id="spnDate" runat="server"></span>)</td></tr>
        <tr><td align="right" width="30%">Name of the holiday</td><td align="left"><input type="text" id="txtHolidayName" maxlength="100" /></td></tr>
        <tr><td align="right">Date (dd/MM/yyyy)</td><td align="left"><input type="text" id="txtHolidayDate" maxlength="10" /></td></tr>
        <tr><td align="right">No. of days</td><td align="left"><input type="text" id="txtNoOfDays" value="1" maxlength="3" /></td></tr>
        <tr><td colspan="2" align="center">
            <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="OnSaveHolidayClick()" />
            <input type="button" id="btnClear" value="Clear" class="buttonStyle" onclick="OnClearHolidayClick()" />
            <input type="hidden" id="hdnHolidayId" />
        </td></tr>
    </table>
    <div id="divHolidays"></div>
</asp:Content>
