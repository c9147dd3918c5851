<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="academiccalender.aspx.cs" Inherits="Admin_academiccalender" Title="Academic Calendar" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function CourseId() {
            return document.getElementById("<%= ddlCourse.ClientID %>").value;
        }
        function _onBodyLoad() {
            showCalender();
        }
        // The course's semesters, marked where a calendar is set.
        function showCalender() {
            document.getElementById("divForm").style.display = "none";
            if (CourseId() == "0") {
                document.getElementById("divCalender").innerHTML = "";
                return;
            }
            Ajax.servicePath = "academiccalender.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("divCalender").innerHTML = result; }, "ShowAcademicCalender", CourseId(), true, true, true);
        }
        function InstructionRows() {
            return document.getElementById("tblInstructions").rows;
        }
        function onNewCalenderClick() {
            var rows = InstructionRows();
            for (var i = 1; i < rows.length; i++) {
                var inputs = rows[i].getElementsByTagName("input");
                inputs[0].value = inputs[0].defaultValue;
                inputs[1].value = "";
                inputs[2].value = "";
            }
            document.getElementById("divForm").style.display = "block";
        }
        function onCalenderViewClick(semesterid, div) {
            onNewCalenderClick();
            var boxes = document.getElementById("tblCalendar").getElementsByTagName("input");
            for (var i = 0; i < boxes.length; i++) boxes[i].checked = boxes[i].value == semesterid;
            Ajax.servicePath = "academiccalender.aspx";
            Ajax.CallServiceSync(function (result) {
                var calendar = JSON.parse(result).Table, rows = InstructionRows();
                for (var i = 0; i < calendar.length; i++) {
                    var inputs = rows[calendar[i].instructionid].getElementsByTagName("input");
                    inputs[0].value = calendar[i].instructiondescription;
                    inputs[1].value = calendar[i].startdate;
                    inputs[2].value = calendar[i].enddate;
                }
            }, "ShowSemesterCalender", CourseId(), semesterid);
        }
        function onCalenderDeleClick(semesterid, ask) {
            if (ask && !confirm("Are you want to delete")) return;
            Ajax.servicePath = "academiccalender.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("spnMessage").innerHTML = result == "Success" ? "Deleted" : result; }, "DeleteAcademicCalender", semesterid);
            showCalender();
        }
        function onSaveCalenderClick() {
            var ids = [], from = [], to = [], descriptions = [], semesters = [];
            var rows = InstructionRows();
            for (var i = 1; i < rows.length; i++) {
                var inputs = rows[i].getElementsByTagName("input");
                if (inputs[1].value == "" || inputs[2].value == "") continue;
                ids.push(i);
                descriptions.push(inputs[0].value);
                from.push(inputs[1].value);
                to.push(inputs[2].value);
            }
            var boxes = document.getElementById("tblCalendar").getElementsByTagName("input");
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].checked) semesters.push(boxes[i].value);
            }
            if (ids.length == 0 || semesters.length == 0) {
                document.getElementById("spnMessage").innerHTML = "Please tick the semesters and enter the dates (dd/MM/yyyy)";
                return;
            }
            Ajax.onError = function (result) { document.getElementById("spnMessage").innerHTML = result; };
            Ajax.servicePath = "academiccalender.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("spnMessage").innerHTML = result == "Success" ? "Saved" : result; },
                "SaveAcademicCalender", CourseId(), ids, from, to, semesters, descriptions);
            showCalender();
        }
    </script>
    Course <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList>
    <span id="spnMessage" class="style24"></span>
    <div id="divCalender"></div>
    <div id="divForm" style="display:none">
        <table id="tblInstructions" cellpadding="2">
            <tr class="gvHeaderStyle"><td>Instruction</td><td>From (dd/MM/yyyy)</td><td>To (dd/MM/yyyy)</td></tr>
            <tr><td><input type="text" value="Class work" /></td><td><input type="text" /></td><td><input type="text" /></td></tr>
            <tr><td><input type="text" value="Mid examinations" /></td><td><input type="text" /></td><td><input type="text" /></td></tr>
            <tr><td><input type="text" value="End examinations" /></td><td><input type="text" /></td><td><input type="text" /></td></tr>
        </table>
        <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="onSaveCalenderClick()" />
        <input type="button" value="Cancel" class="buttonStyle" onclick="showCalender()" />
    </div>
</asp:Content>
