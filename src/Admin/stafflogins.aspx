<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="stafflogins.aspx.cs" Inherits="Admin_stafflogins" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _loadStaff() {
            _clearReport();
            Ajax.servicePath = "stafflogins.aspx";
            Ajax.CallService(function (result) { document.getElementById("divStaff").innerHTML = result; }, "FillStaff", document.getElementById("<%= ddlDept.ClientID %>").value);
        }
        function _clearReport() {
            document.getElementById("divReport").innerHTML = "";
        }
        // -All- departments: every department's sign-ins grouped by department; else the chosen one's, of the chosen employee (0 = all).
        function _showReport() {
            var ddlDept = document.getElementById("<%= ddlDept.ClientID %>");
            var from = document.getElementById("txtFromDate").value, to = document.getElementById("txtToDate").value;
            Ajax.onError = function (result) { document.getElementById("divReport").innerHTML = result; };
            Ajax.servicePath = "stafflogins.aspx";
            var show = function (result) { document.getElementById("divReport").innerHTML = result; };
            if (ddlDept.value == "0") {
                var names = "", ids = "";
                for (var i = 1; i < ddlDept.options.length; i++) {
                    names += ddlDept.options[i].text + "|";
                    ids += ddlDept.options[i].value + "|";
                }
                Ajax.CallService(show, "ShowAllLogins", names, ids, from, to);
            } else {
                var ddlStaff = document.getElementById("ddlStaff");
                Ajax.CallService(show, "ShowStaffLogins", ddlDept.value, ddlStaff && ddlStaff.value != "" ? ddlStaff.value : 0, from, to, ddlDept.options[ddlDept.selectedIndex].text);
            }
        }
    </script>
    <table border="0" cellpadding="5" cellspacing="0" width="100%">
        
        <tr class="gvHeaderStyle" style="height:20px">
        
            <td style="height: 25px">
                Staff Logins
            </td>
        </tr>
        
        <tr>
        <td align="center">
        
                <asp:Label ID="Label1" runat="server" Text="Select the Department"></asp:Label>
                            &nbsp;
                            <asp:DropDownList ID="ddlDept" runat="server">
                            </asp:DropDownList></td>
        </tr>
        <tr><td align="center"><div id="divStaff"></div></td></tr>
        <tr><td align="center">From (dd/MM/yyyy) <input type="text" id="txtFromDate" onchange="_clearReport()" />
            To <input type="text" id="txtToDate" onchange="_clearReport()" /></td></tr>
        
        
        <tr>
            <td align="right">
                <br />
                <input type="button" class='buttonStyle' id="btnGo" value="Go..." onclick="_showReport()" />
            </td>
        </tr>
        <tr><td align="center"><div id="divReport"></div></td></tr>
        
        
    </table>

</asp:Content>
