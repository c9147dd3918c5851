<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="subjects.aspx.cs" Inherits="Admin_subjects" Title="Subjects" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="NB" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var cbs = "<%= CourseBranchSemester1.ClientID %>";
        function Value(id) {
            return document.getElementById(id).value;
        }
        function InitializeControls() {
            document.getElementById(cbs + "_ddlCourse").addEventListener("change", ShowRegulations);
            ShowRegulations();
            _fillLabNames(Value("<%= ddlDepartment.ClientID %>"));
        }
        function ShowRegulations() {
            Ajax.servicePath = "subjects.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("divRegulation").innerHTML = result; }, "ShowRegulations", Value(cbs + "_ddlCourse"));
        }
        function _fillLabNames(value) {
            Ajax.servicePath = "subjects.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("divLab").innerHTML = result; }, "FillLabNames", value);
        }
        function ShowSubjects() {
            Ajax.onError = ShowMessage;
            Ajax.servicePath = "subjects.aspx";
            Ajax.CallService(function (result) { document.getElementById("divSubjects").innerHTML = result; }, "FillSubjects",
                Value(cbs + "_ddlCourse"), Value(cbs + "_ddlBranch"), Value(cbs + "_ddlSemester"), true, true, Value("ddlRegulation"));
        }
        function ShowMessage(message) {
            document.getElementById("spnMessage").innerHTML = message;
        }
        function OnsubjEdit(id, name, shortForm, code, sessions, credits, type, units, labId, deptId, regulation, electiveId, intMax, intPass, totalIntMax, totalIntPass, extMax, extPass, totalPass, displayOrder) {
            document.getElementById("hdnSubjectId").value = id;
            document.getElementById("txtSubjectCode").value = code;
            document.getElementById("txtSubjectName").value = name;
            document.getElementById("txtShortForm").value = shortForm;
            document.getElementById("txtSessions").value = sessions;
            document.getElementById("txtCredits").value = credits;
            document.getElementById("ddlSubjectType").value = type;
            document.getElementById("txtUnits").value = units;
            document.getElementById("<%= ddlDepartment.ClientID %>").value = deptId;
            _fillLabNames(deptId);
            document.getElementById("ddlLab").value = labId;
            document.getElementById("ddlRegulation").value = regulation;
            document.getElementById("<%= ddlElective.ClientID %>").value = electiveId;
            document.getElementById("txtIntMax").value = intMax;
            document.getElementById("txtIntPass").value = intPass;
            document.getElementById("txtExtMax").value = extMax;
            document.getElementById("txtExtPass").value = extPass;
            document.getElementById("txtTotalPass").value = totalPass;
            document.getElementById("txtDisplayOrder").value = displayOrder;
        }
        function OnSaveSubjectClick() {
            if (Value("txtSubjectCode") == "" || Value("txtSubjectName") == "") {
                ShowMessage("Please enter subject code & subjectname");
                return;
            }
            Ajax.onError = ShowMessage;
            Ajax.servicePath = "subjects.aspx";
            Ajax.CallServiceSync(function (result) {
                ShowMessage(result == "Success" ? "Saved" : result);
                if (result == "Success") OnClearSubjectClick();
            }, "SaveSubject", Value("hdnSubjectId") || 0, Value("txtSubjectCode"), Value(cbs + "_ddlCourse"), Value(cbs + "_ddlBranch"), Value(cbs + "_ddlSemester"),
                Value("txtSubjectName"), Value("txtCredits"), Value("txtSessions"), Value("txtShortForm"), Value("ddlSubjectType"), Value("txtUnits"), Value("ddlLab"),
                Value("ddlRegulation"), Value("<%= ddlElective.ClientID %>"), Value("txtIntMax"), Value("txtIntPass"), Value("txtIntMax"), Value("txtIntPass"),
                Value("txtExtMax"), Value("txtExtPass"), Value("txtTotalPass"), Value("txtDisplayOrder"));
            ShowSubjects();
        }
        function OndelsubjClk(id) {
            if (!confirm("Are you want to delete")) return;
            Ajax.servicePath = "subjects.aspx";
            Ajax.CallServiceSync(function (result) { ShowMessage(result == "Success" ? "Deleted" : result); }, "deleteSubject", id);
            ShowSubjects();
        }
        function OnClearSubjectClick() {
            var inputs = document.getElementById("tblSubject").getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == "text" || inputs[i].type == "hidden") inputs[i].value = inputs[i].defaultValue;
            }
        }
    </script>
    <NB:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    Regulation <span id="divRegulation"></span>
    <input type="button" id="btnShow" value="Show" class="buttonStyle" onclick="ShowSubjects()" />
    <table id="tblSubject" cellpadding="2">
        <tr><td align="right">Subject code</td><td><input type="text" id="txtSubjectCode" maxlength="20" /></td>
            <td align="right">Subject name</td><td><input type="text" id="txtSubjectName" maxlength="200" /></td></tr>
        <tr><td align="right">Short form</td><td><input type="text" id="txtShortForm" maxlength="50" /></td>
            <td align="right">Type</td><td><select id="ddlSubjectType"><option value="T">T - Theory</option><option value="L">L - Lab</option></select></td></tr>
        <tr><td align="right">Credits</td><td><input type="text" id="txtCredits" value="0" /></td>
            <td align="right">Sessions/week, units</td><td><input type="text" id="txtSessions" value="0" size="3" /> <input type="text" id="txtUnits" value="0" size="3" /></td></tr>
        <tr><td align="right">Department</td><td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
            <td align="right">Lab</td><td><span id="divLab"></span></td></tr>
        <tr><td align="right">Elective area</td><td><asp:DropDownList ID="ddlElective" runat="server"></asp:DropDownList></td>
            <td align="right">Display order</td><td><input type="text" id="txtDisplayOrder" value="0" size="3" /></td></tr>
        <tr><td align="right">Internal max / pass</td><td><input type="text" id="txtIntMax" value="0" size="3" /> <input type="text" id="txtIntPass" value="0" size="3" /></td>
            <td align="right">External max / pass, total pass</td><td><input type="text" id="txtExtMax" value="0" size="3" /> <input type="text" id="txtExtPass" value="0" size="3" /> <input type="text" id="txtTotalPass" value="0" size="3" /></td></tr>
        <tr><td colspan="4" align="center"><input type="hidden" id="hdnSubjectId" value="" />
            <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="OnSaveSubjectClick()" />
            <input type="button" value="Clear" class="buttonStyle" onclick="OnClearSubjectClick()" />
            <span id="spnMessage" class="style24"></span></td></tr>
    </table>
    <div id="divSubjects"></div>
</asp:Content>
