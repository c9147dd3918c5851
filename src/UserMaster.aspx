<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="UserMaster.aspx.cs" Inherits="UserMaster" Title="Users" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var ddlDeptId = '<%= ddldept.ClientID %>';
        function UserMasterOnLoad() {
            Ajax.servicePath = "UserMaster.aspx";
            Ajax.CallService(function (levels) {
                var ddlLevel = document.getElementById("ddlLevel");
                for (var i = 0; i < levels.length; i++) ddlLevel.options.add(new Option(levels[i].levelname, levels[i].levelid));
            }, "UserLevelsToddl");
            getEmpCode();
        }
        function IsNewUsers() {
            return document.getElementById("rdoNew").checked;
        }
        // Lists the employees of the chosen department and type: without a login (new) or with one.
        function getEmpCode() {
            document.getElementById("divEdit").style.display = "none";
            document.getElementById("btnSave").style.display = IsNewUsers() ? "" : "none";
            Ajax.onError = ShowMessage;
            Ajax.servicePath = "UserMaster.aspx";
            Ajax.CallService(function (result) { document.getElementById("divEmployees").innerHTML = result; }, "fillEmployeeCodeByType",
                IsNewUsers(), document.getElementById("ddlEmpType").value, document.getElementById("HdnAllowEdit").value,
                document.getElementById("HdnAllowDelete").value, document.getElementById("txtEmpName").value, document.getElementById(ddlDeptId).value);
        }
        function ShowMessage(message) {
            document.getElementById("spnMessage").innerHTML = message;
        }
        // A ticked row's login id, level and password can be typed.
        function chkClick(chk) {
            var inputs = chk.parentNode.parentNode.querySelectorAll("input[type=text], input[type=password], select");
            for (var i = 0; i < inputs.length; i++) inputs[i].disabled = !chk.checked;
        }
        function SaveUsers() {
            var rows = document.getElementById("tblNew").rows;
            var empIds = "", passwords = "", levels = "", names = "";
            for (var i = 1; i < rows.length; i++) {
                if (!rows[i].cells[0].getElementsByTagName("input")[0].checked) continue;
                var name = rows[i].cells[4].getElementsByTagName("input")[0].value;
                var password = rows[i].cells[6].getElementsByTagName("input")[0].value;
                if (name == "" || password == "") {
                    ShowMessage("Please enter login id and password of " + rows[i].cells[3].innerText);
                    return;
                }
                empIds += rows[i].cells[1].innerText + ",";
                passwords += password + "|";
                levels += rows[i].cells[5].getElementsByTagName("select")[0].value + "/";
                names += name + "~";
            }
            if (empIds == "") {
                ShowMessage("Please tick the employees");
                return;
            }
            Ajax.servicePath = "UserMaster.aspx";
            Ajax.CallServiceSync(function (result) { ShowMessage(result == "Success" ? "Saved" : result); }, "encPasswordAndSave", empIds, passwords, levels, names);
            getEmpCode();
        }
        function editClick(div) {
            var row = div.parentNode.parentNode;
            document.getElementById("hdnEmpId").value = row.cells[0].innerText;
            document.getElementById("txtLoginId").value = row.cells[3].innerText;
            document.getElementById("txtNewPassword").value = "";
            document.getElementById("ddlLevel").value = row.cells[6].getAttribute("name");
            document.getElementById("divEdit").style.display = "block";
        }
        function UpdateUser() {
            if (document.getElementById("txtLoginId").value == "" || document.getElementById("txtNewPassword").value == "") {
                ShowMessage("Please enter login id and password");
                return;
            }
            Ajax.servicePath = "UserMaster.aspx";
            Ajax.CallServiceSync(function (result) { ShowMessage(result == "Success" ? "Updated" : result); }, "updateUser", document.getElementById("hdnEmpId").value,
                document.getElementById("txtNewPassword").value, document.getElementById("ddlLevel").value, document.getElementById("txtLoginId").value);
            getEmpCode();
        }
        function deleteClick(div, empId, rowNo, mode) {
            if (!confirm("Are you want to delete")) return;
            Ajax.servicePath = "UserMaster.aspx";
            Ajax.CallServiceSync(function (result) { ShowMessage(result == "Success" ? "Deleted" : result); }, "delUser", empId);
            getEmpCode();
        }
    </script>
    Department
    <asp:DropDownList ID="ddldept" runat="server">
    </asp:DropDownList>
    Type <select id="ddlEmpType" onchange="getEmpCode()"><option value="T">T - Teaching</option><option value="N">N - Non-teaching</option></select>
    Name <input type="text" id="txtEmpName" onchange="getEmpCode()" />
    <input type="radio" name="rdoUsers" id="rdoNew" checked="checked" onclick="getEmpCode()" />New users
    <input type="radio" name="rdoUsers" id="rdoExisting" onclick="getEmpCode()" />Existing users
    <input type="hidden" id="HdnAllowEdit" value="true" />
    <input type="hidden" id="HdnAllowDelete" value="true" />
    <br /><span id="spnMessage" class="style24"></span>
    <div id="divEmployees"></div>
    <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="SaveUsers()" />
    <div id="divEdit" style="display:none">
        <input type="hidden" id="hdnEmpId" />
        Login Id <input type="text" id="txtLoginId" maxlength="20" />
        Password <input type="password" id="txtNewPassword" />
        Level <select id="ddlLevel"></select>
        <input type="button" id="btnUpdate" value="Update" class="buttonStyle" onclick="UpdateUser()" />
    </div>
</asp:Content>
