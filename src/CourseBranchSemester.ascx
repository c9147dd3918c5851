<%@ Control Language="C#" AutoEventWireup="true" CodeFile="CourseBranchSemester.ascx.cs" Inherits="CourseBranchSemester" %>
<table>
    <tr>
        <td align="right">Course</td>
        <td align="left"><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
    </tr>
    <tr>
        <td align="right">Branch</td>
        <td align="left"><select id="<%= ClientID %>_ddlBranch"></select></td>
    </tr>
    <tr>
        <td align="right">Semester</td>
        <td align="left"><select id="<%= ClientID %>_ddlSemester"></select></td>
    </tr>
</table>
<script type="text/javascript">
    // Fills the branch and semester lists of the control whose client id is given from its chosen course.
    function _fillBranchSemester(id) {
        Ajax.servicePath = location.pathname;
        Ajax.CallService(function (result) {
            var branches = "<option value='0'>-Select-</option>", semesters = "";
            for (var i = 0; i < result.Branches.length; i++) {
                branches += "<option value='" + result.Branches[i].branchid + "'>" + result.Branches[i].branchname + "</option>";
            }
            for (var i = 0; i < result.Semesters.length; i++) {
                semesters += "<option value='" + result.Semesters[i].semesterid + "'>" + result.Semesters[i].semestername + "</option>";
            }
            document.getElementById(id + "_ddlBranch").innerHTML = branches;
            document.getElementById(id + "_ddlSemester").innerHTML = semesters;
        }, "FillBranchesAndSemesters", document.getElementById(id + "_ddlCourse").value);
    }
    _fillBranchSemester("<%= ClientID %>");
</script>
