<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptagentstudents.aspx.cs" Inherits="Admin_rptagentstudents" Title="Agents Vs Students" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="NB" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function ShowReport() {
            var cbs = "<%= CourseBranchSemester1.ClientID %>";
            Ajax.onError = function (result) { document.getElementById("divReport").innerHTML = result; };
            Ajax.servicePath = "rptagentstudents.aspx";
            Ajax.CallService(function (result) { document.getElementById("divReport").innerHTML = result; }, "ShowAgentStudents",
                document.getElementById(cbs + "_ddlCourse").value, document.getElementById("txtBatch").value || 0, document.getElementById(cbs + "_ddlBranch").value,
                document.getElementById("txtAgentId").value || 0, document.querySelector("input[name=rdoType]:checked").value);
        }
        function _clearReport() {
            document.getElementById("divReport").innerHTML = "";
        }
    </script>
    <input type="radio" name="rdoType" id="rdoCourse" value="C" checked="checked" />By course
    <input type="radio" name="rdoType" id="rdoAgent" value="A" />By agent
    <NB:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    Batch (0 = all) <input type="text" id="txtBatch" value="0" maxlength="4" />
    Agent id (0 = all) <input type="text" id="txtAgentId" value="0" />
    <input type="button" id="btnShow" value="Show" class="buttonStyle" onclick="ShowReport()" />
    <div id="divReport"></div>
</asp:Content>
