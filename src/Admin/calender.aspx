<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="calender.aspx.cs" Inherits="Admin_calender" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
    // Shows the events of a marked day (dd-MMM-yyyy) beside its cell.
    function getEvtByDate(date, cell) {
        Ajax.servicePath = "calender.aspx";
        Ajax.CallService(function (result) {
            var div = document.getElementById("divEventDetails");
            var rect = cell.getBoundingClientRect();
            div.innerHTML = result;
            div.style.left = (rect.left + window.scrollX) + "px";
            div.style.top = (rect.bottom + window.scrollY) + "px";
            div.style.display = "block";
        }, "getEvents", date);
    }
    function CloseEvtDiv() {
        document.getElementById("divEventDetails").style.display = "none";
    }
</script>
<table width="100%">
<tr class="gvHeaderStyle" align="center" style="height:30px">
<td>Calendar</td>
</tr>
<tr>
<td align="center"><div id="divCalender" runat="server" style="width:80%"></div>
</td></tr>
</table>
<div id="divEventDetails" style="display:none;position:absolute;border-style:solid;border-width:1px;background-color:White;border-color:silver"></div>
</asp:Content>
