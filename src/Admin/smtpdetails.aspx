<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="smtpdetails.aspx.cs" Inherits="Admin_smtpdetails" Title="SMTP Details" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function Module() {
            return document.getElementById("<%= hdnModule.ClientID %>").value;
        }
        function _onBodyLoad() {
            document.getElementById("divNew").style.display = "none";
            Ajax.servicePath = "smtpdetails.aspx";
            Ajax.CallService(function (result) { document.getElementById("divSMTP").innerHTML = result; ResizeIFrame(); }, "ShowSMTPDetails", Module());
        }
        function _onEditClick() {
            document.getElementById("txtAddress").value = document.getElementById("spnaddress").innerText;
            document.getElementById("txtUserId").value = document.getElementById("spnid").innerText;
            document.getElementById("txtPassword").value = "";
            document.getElementById("divNew").style.display = "block";
            document.getElementById("divSMTP").innerHTML = "";
        }
        function save() {
            Ajax.onError = function (result) { document.getElementById("spnMessage").innerHTML = result; };
            Ajax.servicePath = "smtpdetails.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("spnMessage").innerHTML = result == "Success" ? "Saved" : result; }, "SaveSMTPDetails",
                document.getElementById("txtAddress").value, document.getElementById("txtUserId").value, document.getElementById("txtPassword").value, Module());
            _onBodyLoad();
        }
    </script>
    <asp:HiddenField ID="hdnModule" runat="server" />
    <span id="spnMessage" class="style24"></span>
    <div id="divSMTP"></div>
    <div id="divNew" style="display:none">
        <table cellpadding="2">
            <tr><td align="right">SMTP Address</td><td><input type="text" id="txtAddress" maxlength="100" /></td></tr>
            <tr><td align="right">User ID</td><td><input type="text" id="txtUserId" maxlength="100" /></td></tr>
            <tr><td align="right">Password</td><td><input type="password" id="txtPassword" /></td></tr>
            <tr><td></td><td><input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="save()" />
                <input type="button" value="Cancel" class="buttonStyle" onclick="_onBodyLoad()" /></td></tr>
        </table>
    </div>
</asp:Content>
