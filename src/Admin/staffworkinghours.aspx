<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="staffworkinghours.aspx.cs" Inherits="Admin_staffworkinghours" Title="Staff Working Hours" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function ShowWorkingHours() {
            Ajax.servicePath = "staffworkinghours.aspx";
            Ajax.CallService(function (result) { document.getElementById("divWorkingHours").innerHTML = result; }, "ShowStaffWorkingHours");
        }
        function DayCheckBoxes() {
            return document.getElementById("tdDays").getElementsByTagName("input");
        }
        function OnNewWorkingHoursClick() {
            var inputs = document.getElementById("tblForm").getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == "checkbox") inputs[i].checked = false;
                else if (inputs[i].type == "text") inputs[i].value = inputs[i].defaultValue;
            }
            document.getElementById("tblForm").style.display = "";
        }
        function onEditWorkingHoursClick(div, dayid) {
            var row = div.parentNode.parentNode;
            OnNewWorkingHoursClick();
            document.getElementById("txtShift").value = row.getAttribute("name");
            var days = DayCheckBoxes();
            for (var i = 0; i < days.length; i++) days[i].checked = days[i].value == dayid;
            document.getElementById("txtOnTime").value = row.cells[1].innerText;
            document.getElementById("txtOffTime").value = row.cells[2].innerText;
            document.getElementById("txtLateIn").value = row.cells[3].innerText;
            document.getElementById("txtEarlyOut").value = row.cells[4].innerText;
            document.getElementById("txtLBOut").value = row.cells[5].innerText;
            document.getElementById("txtLBIn").value = row.cells[6].innerText;
        }
        function onDeleteWorkingHoursClick(shift, day) {
            if (!confirm("Are you want to delete")) return;
            Ajax.servicePath = "staffworkinghours.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("spnMessage").innerHTML = result == "Success" ? "Removed" : result; }, "RemoveShift", shift, day);
            ShowWorkingHours();
        }
        function OnSaveWorkingHoursClick() {
            var dayIds = [];
            var days = DayCheckBoxes();
            for (var i = 0; i < days.length; i++) {
                if (days[i].checked) dayIds.push(parseInt(days[i].value));
            }
            if (dayIds.length == 0) {
                document.getElementById("spnMessage").innerHTML = "Please tick the days";
                return;
            }
            var value = function (id) { return document.getElementById(id).value; };
            Ajax.onError = function (result) { document.getElementById("spnMessage").innerHTML = result; };
            Ajax.servicePath = "staffworkinghours.aspx";
            Ajax.CallServiceSync(function (result) {
                document.getElementById("spnMessage").innerHTML = result == "Success" ? "Saved" : result;
                if (result == "Success") document.getElementById("tblForm").style.display = "none";
            }, "SaveStaffWorkingHours", value("txtOnTime"), value("txtOffTime"), value("txtLateIn"), value("txtEarlyOut"), value("txtLBOut"), value("txtLBIn"),
                value("txtLBOutAllowance"), value("txtLBInAllowance"), value("txtShift"), dayIds);
            ShowWorkingHours();
        }
    </script>
    <div id="divWorkingHours"></div>
    <span id="spnMessage" class="style24"></span>
    <table id="tblForm" style="display:none" cellpadding="2">
        <tr><td align="right">Shift</td><td><input type="text" id="txtShift" value="1" size="3" /></td></tr>
        <tr><td align="right">Days</td><td id="tdDays">
            <input type="checkbox" value="1" />Mon <input type="checkbox" value="2" />Tue <input type="checkbox" value="3" />Wed
            <input type="checkbox" value="4" />Thu <input type="checkbox" value="5" />Fri <input type="checkbox" value="6" />Sat <input type="checkbox" value="7" />Sun</td></tr>
        <tr><td align="right">On duty / off duty time</td><td><input type="text" id="txtOnTime" value="09:00" size="6" /> <input type="text" id="txtOffTime" value="17:00" size="6" /></td></tr>
        <tr><td align="right">Late-in / early-out allowance (min)</td><td><input type="text" id="txtLateIn" value="0" size="3" /> <input type="text" id="txtEarlyOut" value="0" size="3" /></td></tr>
        <tr><td align="right">Lunch break out / in</td><td><input type="text" id="txtLBOut" value="13:00" size="6" /> <input type="text" id="txtLBIn" value="13:45" size="6" /></td></tr>
        <tr><td align="right">Lunch break early-out / late-in allowance (min)</td><td><input type="text" id="txtLBOutAllowance" value="0" size="3" /> <input type="text" id="txtLBInAllowance" value="0" size="3" /></td></tr>
        <tr><td></td><td><input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="OnSaveWorkingHoursClick()" />
            <input type="button" value="Cancel" class="buttonStyle" onclick="document.getElementById('tblForm').style.display='none'" /></td></tr>
    </table>
    <script type="text/javascript">ShowWorkingHours();</script>
</asp:Content>
