<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="applystudentfees.aspx.cs" Inherits="Admin_applystudentfees" Title="Apply Student Fees" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function _onBodyLoad() {
            $('#txtAcademicYear').val(new Date().getFullYear());
            _fillYears(document.getElementById("<%= ddlCourse.ClientID %>"));
        }
        function _fillYears(ddlCourse) {
            $('#divFees').html('');
            Ajax.servicePath = "applystudentfees.aspx";
            Ajax.CallService(function (result) { $('#divYear').html(result); ResizeIFrame(); }, "LoadYears", ddlCourse.value);
        }
        function show() {
            Ajax.onError = function (result) { $('#divFees').html(result); };
            Ajax.servicePath = "applystudentfees.aspx";
            Ajax.CallService(function (result) { $('#divFees').html(result); ResizeIFrame(); }, "ShowFees",
                $('#<%= ddlCourse.ClientID %>').val(), $('#<%= ddlBatch.ClientID %>').val(), $('#ddlYear').val());
        }
        // A ticked row's due date can be typed ('H': the header box ticked every row).
        function _onRowCBClick(type) {
            $('#tblFees tr').each(function () {
                var box = $(this).find('td:eq(1) input[type=checkbox]');
                $(this).find('td:eq(5) input').prop('disabled', !box.prop('checked'));
            });
        }
        function _onSaveClick() {
            var ids = [], dates = [];
            $('#tblFees tr').slice(1).each(function () {
                var box = $(this).find('td:eq(1) input[type=checkbox]');
                if (!box.prop('checked')) return;
                var date = $(this).find('td:eq(5) input').val();
                ids.push(parseInt(box.attr('title')));
                dates.push(date == '' ? '-' : date);
            });
            if (ids.length == 0) {
                alert("Please tick the fees to apply");
                return;
            }
            Ajax.onError = function (result) { $('#spnMessage').html(result); };
            Ajax.servicePath = "applystudentfees.aspx";
            Ajax.CallServiceSync(function (result) { $('#spnMessage').html(result == "Success" ? "Fees applied" : result); }, "ApplyFees",
                $('#<%= ddlCourse.ClientID %>').val(), $('#<%= ddlBatch.ClientID %>').val(), $('#ddlYear').val(), ids, dates, $('#txtAcademicYear').val());
            show();
        }
    </script>
    <table cellpadding="2">
        <tr><td align="right">Course</td><td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td></tr>
        <tr><td align="right">Batch</td><td><asp:DropDownList ID="ddlBatch" runat="server"></asp:DropDownList></td></tr>
        <tr><td align="right">Year</td><td><div id="divYear"></div></td></tr>
        <tr><td align="right">Academic year</td><td><input type="text" id="txtAcademicYear" maxlength="4" /></td></tr>
        <tr><td></td><td><input type="button" id="btnShow" value="Show" class="buttonStyle" onclick="show()" /> <span id="spnMessage" class="style24"></span></td></tr>
    </table>
    <div id="divFees"></div>
</asp:Content>
