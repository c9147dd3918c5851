<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="newsandevents.aspx.cs" Inherits="Admin_newsandevents" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function getAllEvents() {
            var eAllowEdit = document.getElementById("HdnAllowEdit").value;
            var eAllowDelete = document.getElementById("HdnAllowDelete").value;
            Ajax.onError = AjaxFailedEvents;
            Ajax.onTimeout = AjaxFailedEvents;
            Ajax.servicePath = "newsandevents.aspx";
            Ajax.CallService(AjaxSucceededEvents, "getEvents", eAllowEdit, eAllowDelete);
        }
        function AjaxSucceededEvents(result) {
            document.getElementById("divEvents").innerHTML = result;
        }
        function AjaxFailedEvents(result) {
            document.getElementById("divEvents").innerHTML = "";
        }
        function valiEvents() {
            var olist = document.getElementById("lstvEvents");
            if (olist.value == '') {
                ShowModalPopup("popupmessageEvents", "Please enter Event");
                return false;
            }
        }

        function addEvent(olist) {
            var eventText = olist.value;
            if (eventText == '') {
                ShowModalPopup("popupmessageEvents", "Please enter Event");
                return false;
            }
            var SNo = document.getElementById("hdnSNo");
            Ajax.onError = AjaxFailed;
            Ajax.onTimeout = AjaxFailed;
            Ajax.servicePath = "newsandevents.aspx";
            Ajax.CallServiceSync(AjaxSucceeded, "insertEvent", eventText, SNo.value);
            ClearAllevents();

        }
        function AjaxSucceeded(result) {
            if (result == "D") {
                alert("This Event  has taken part in Career Profile So it cannot be deleted");
            }
            else if (result == "Success") {
                if (document.getElementById("hdnSNo").value > 0) {
                    ShowModalPopup("popupmessageEvents", "<b>Event modified sucessfully</b>");
                }
                else {
                    ShowModalPopup("popupmessageEvents", "<b>Event added sucessfully</b>");
                }
            }
            else {
                alert("Encountered some problem while adding the skills\nPlease Try Again Later");
                CloseModalPopup('popupEvents');
            }
            getAllEvents();
        }
        function ClearAllevents() {
            var SNo = document.getElementById("hdnSNo");
            SNo.value = 0;
            document.getElementById("lstvEvents").value = "";
            document.getElementById('btnSRemove').style.visibility = 'hidden';

        }
        function AjaxFailed(result) {
            alert("Encountered some problem while adding the skills\nPlease Try Again Later");
            CloseModalPopup('popupEvents');
        }

        function editClick(row) {
            var tblrow = row.parentNode.parentNode;
            document.getElementById('hdnSNo').value = tblrow.cells[0].innerText;
            document.getElementById("lstvEvents").value = tblrow.cells[1].innerText;
            document.getElementById('btnSRemove').style.visibility = 'visible';
    
        }

        function DeleteEvent(sNo) {

            Ajax.onError = AjaxFailed;
            Ajax.onTimeout = AjaxFailed;
            Ajax.servicePath = "newsandevents.aspx";
            Ajax.CallServiceSync(AjaxSucceeded, "delEvent", sNo);
            ClearAllevents();

        }
        function eventDel(iSlno) {
            if (confirm("Are you want to delete") == false) {
                return;
            }
            DeleteEvent(iSlno);
            getAllEvents();
        }
    </script>
    <table width="100%">
        <tr>
            <td>
                <br />
                <table width="87%" align="center">
                    <tr>
                        <td>
                            <div class='boxMessageS'>
                                <span class='style15'>Note:</span><span class='style16'> Please click on  Edit icon to modify the event description and to delete particular event, click on  delete icon.</span></div>
                        </td>
                    </tr>
                </table>
                <div class="gvPopup">
                    <input type="text" id="hidden" class="divPopupTitle" value="Enter Event" />
                    <br />
                    <fieldset>
                        <legend>
                            <span id="lblLegend"></span></legend>
                        <textarea class="gvTextArea" id="lstvEvents" name="lstvEvents" rows="4" cols="40" wrap="hard"></textarea>
                        &nbsp;<br />
                        <br />
                        <input type="button" id="btnSRemove" onclick="ClearAllevents()" style="visibility: hidden"
                            class="HigherSearchPart" value="Clear" />&nbsp;&nbsp;&nbsp&nbsp;
                        <input type="button" id="btnReset" width="20px" class="HigherSearchPart" value="Reset" />&nbsp;&nbsp;&nbsp;&nbsp;
                        <input type="button" id="btnAdd" onclick="return addEvent(lstvEvents);" class="HigherSearchPart"
                            value="Submit" />
                    </fieldset>
                </div>
                <div class="popupWidth">
                    <div id="divEvents">
                    </div>
                </div>
                <div class="clearBoth">
                </div>
                <input type="hidden" id="HdnAllowEdit" value="true" />
                <input type="hidden" id="HdnAllowDelete" value="true" />
                <input type="hidden" id="hdnSNo" value="0" />
            </td>
        </tr>
    </table>
</asp:Content>
