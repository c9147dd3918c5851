<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="settings.aspx.cs" Inherits="Admin_settings" Title="Settings" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="NB" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var settingIds = ["ddlAttendanceType", "txtAlertAttendance", "txtRemoteIP", "txtRemoteDB", "txtRemoteUid", "txtGSMPort", "txtBaudRate", "txtTimeOut",
            "txtDBPath", "txtFine", "txtDueDay", "txtLateFine", "txtAdmissionNo", "txtReceiptNo", "txtExamReceiptNo", "txtPrefix", "txtAccNo", "txtFromYear", "txtToYear"];
        function V(id) {
            return document.getElementById(id).value;
        }
        // Fills every section from GetSettings (values joined by '~', in the order of settingIds).
        function _OnBodyLoad() {
            Ajax.servicePath = "settings.aspx";
            Ajax.CallService(function (result) {
                var values = result.split("~");
                for (var i = 0; i < settingIds.length && i < values.length; i++) document.getElementById(settingIds[i]).value = values[i];
            }, "GetSettings");
        }
        // Calls a Save method; its answer shows beside the section's button.
        function Save(button, method) {
            var message = button.parentNode.getElementsByTagName("span")[0];
            Ajax.onError = function (result) { message.innerHTML = result; };
            Ajax.servicePath = "settings.aspx";
            var show = function (result) { message.innerHTML = result == "Success" || result == "" ? "Saved" : result; };
            Ajax.CallService.apply(Ajax, [show, method].concat(Array.prototype.slice.call(arguments, 2)));
        }
        function _showSemesters(ddl) {
            document.getElementById("divSemesters").innerHTML = "";
            if (ddl.value == "0") return;
            Ajax.servicePath = "settings.aspx";
            Ajax.CallService(function (result) { document.getElementById("divSemesters").innerHTML = result; }, "ShowSemesters", ddl.value);
        }
        function _onUpdateSemesterClick() {
            var semesters = [], batches = [], regulations = [], years = [], yearIds = [];
            var rows = document.getElementById("tblSemesters").rows;
            for (var i = 2; i < rows.length - 1; i++) {
                var id = rows[i].cells[0].title;
                semesters.push(parseInt(id));
                batches.push(V("txtB_" + id) || "null");
                regulations.push(V("txtR_" + id) || "null");
                years.push(V("txtAY_" + id) || "null");
                yearIds.push(parseInt(rows[i].getAttribute("name")));
            }
            Save(document.getElementById("btnSemesters"), "UpdateBatchAndRegulation", semesters, batches, regulations, V("<%= ddlSRCourse.ClientID %>"), years, yearIds);
        }
        function ShowBatchRegulation() {
            Ajax.servicePath = "settings.aspx";
            Ajax.CallService(function (rows) {
                document.getElementById("txtBRRegulation").value = rows.length > 0 ? rows[0].regulation : "";
                document.getElementById("ddlExamSystem").value = rows.length > 0 ? rows[0].examsystem : "M";
            }, "ShowBatchRegulationAndExam", V("<%= ddlSRCourse.ClientID %>"), V("txtBRBatch"));
        }
    </script>
    <table cellpadding="3" class="popupTable" width="100%">
        <tr><td>Attendance type</td><td><select id="ddlAttendanceType"><option value="D">D - Daily</option><option value="S">S - Subject-wise</option><option value="P">P - Period-wise</option></select>
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveAttendanceType', V('ddlAttendanceType'))" /> <span class="style24"></span></td></tr>
        <tr><td>Alert attendance (%)</td><td><input type="text" id="txtAlertAttendance" onkeypress="validate(event)" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveAlertAttendance', V('txtAlertAttendance'))" /> <span class="style24"></span></td></tr>
        <tr><td>Remote database (IP, name, user id, password)</td><td><input type="text" id="txtRemoteIP" /> <input type="text" id="txtRemoteDB" /> <input type="text" id="txtRemoteUid" /> <input type="password" id="txtRemotePwd" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveRemoteDetails', V('txtRemoteIP'), V('txtRemoteDB'), V('txtRemoteUid'), V('txtRemotePwd'))" /> <span class="style24"></span></td></tr>
        <tr><td>GSM modem (port, baud rate, time-out)</td><td><input type="text" id="txtGSMPort" onkeypress="validate(event)" /> <input type="text" id="txtBaudRate" onkeypress="validate(event)" /> <input type="text" id="txtTimeOut" onkeypress="validate(event)" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveGSMDetails', V('txtGSMPort'), V('txtBaudRate'), V('txtTimeOut'))" /> <span class="style24"></span></td></tr>
        <tr><td>Database backup path (on the server)</td><td><input type="text" id="txtDBPath" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveDBPath', V('txtDBPath'))" /> <span class="style24"></span></td></tr>
        <tr><td>Attendance fine (amount, due day, late fine)</td><td><input type="text" id="txtFine" onkeypress="validate(event)" /> <input type="text" id="txtDueDay" onkeypress="validate(event)" /> <input type="text" id="txtLateFine" onkeypress="validate(event)" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveAttendanceFine', V('txtFine'), V('txtDueDay'), V('txtLateFine'))" /> <span class="style24"></span></td></tr>
        <tr><td>Admission, receipt and exam receipt numbers, prefix, account number</td><td><input type="text" id="txtAdmissionNo" onkeypress="validate(event)" /> <input type="text" id="txtReceiptNo" onkeypress="validate(event)" />
            <input type="text" id="txtExamReceiptNo" onkeypress="validate(event)" /> <input type="text" id="txtPrefix" /> <input type="text" id="txtAccNo" onkeypress="validate(event)" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveAdmissionNo', V('txtAdmissionNo'), V('txtReceiptNo'), V('txtExamReceiptNo'), V('txtPrefix'), V('txtAccNo'))" /> <span class="style24"></span></td></tr>
        <tr><td>Academic year (from, to)</td><td><input type="text" id="txtFromYear" maxlength="4" onkeypress="validate(event)" /> <input type="text" id="txtToYear" maxlength="4" onkeypress="validate(event)" />
            <input type="button" value="Save" class="buttonStyle" onclick="Save(this, 'SaveACYear', V('txtFromYear'), V('txtToYear'))" /> <span class="style24"></span></td></tr>
        <tr><td>Marks and attendance tables</td><td><NB:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
            Section <select id="ddlSection"><option value="1">A</option><option value="2">B</option><option value="3">C</option></select>
            <select id="ddlCreateType"><option value="M">M - Marks</option><option value="A">A - Attendance</option><option value="B">B - Both</option></select>
            <input type="button" value="Create" class="buttonStyle" onclick="Save(this, 'CreateTables', V(cbs + '_ddlCourse'), V(cbs + '_ddlBranch'), V(cbs + '_ddlSemester'), V('ddlCreateType'), V('ddlSection'))" /> <span class="style24"></span></td></tr>
        <tr><td>Batch and regulation of semesters</td><td><asp:DropDownList ID="ddlSRCourse" runat="server"></asp:DropDownList>
            <div id="divSemesters"></div><input type="button" id="btnSemesters" style="display:none" /> <span class="style24"></span></td></tr>
        <tr><td>Batch regulation and exam system</td><td>Batch <input type="text" id="txtBRBatch" maxlength="4" onkeypress="validate(event)" onchange="ShowBatchRegulation()" />
            Regulation <input type="text" id="txtBRRegulation" maxlength="15" />
            Exam system <select id="ddlExamSystem"><option value="M">M - Marks</option><option value="G">G - Grades</option></select>
            <input type="button" value="Update" class="buttonStyle" onclick="Save(this, 'UpdateBatchRegulationAndExam', V('<%= ddlSRCourse.ClientID %>'), V('txtBRBatch'), V('txtBRRegulation'), V('ddlExamSystem'))" /> <span class="style24"></span></td></tr>
    </table>
    <script type="text/javascript">var cbs = "<%= CourseBranchSemester1.ClientID %>";</script>
</asp:Content>
