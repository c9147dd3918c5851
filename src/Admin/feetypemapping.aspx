<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="feetypemapping.aspx.cs"
    Inherits="Admin_feetypemapping" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var mappedIds = "";
        function _onBodyLoad() {
            _fillYears();
        }
        function _fillYears() {
            Ajax.servicePath = "feetypemapping.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("divYear").innerHTML = result; }, "FillYears", document.getElementById("<%= ddlCourse.ClientID %>").value);
            _fillFeeTypes();
        }
        // The main heads and the sub-head table of the course, batch, year and admission type.
        function _fillFeeTypes() {
            var year = document.getElementById("ddlYear");
            Ajax.servicePath = "feetypemapping.aspx";
            Ajax.CallServiceSync(function (result) {
                var parts = result.split("~");
                document.getElementById("divMainHeads").innerHTML = parts[0];
                document.getElementById("divSubHeads").innerHTML = parts.length > 1 ? parts[1] : "";
            }, "FillFeeTypes", document.getElementById("<%= ddlCourse.ClientID %>").value, document.getElementById("<%= ddlAdmissionType.ClientID %>").value,
                year && year.value != "" ? year.value : 0, document.getElementById("<%= ddlBatch.ClientID %>").value);
            mappedIds = "";
        }
        function SubHeadBoxes() {
            return document.getElementById("tblFeeTypes").getElementsByTagName("input");
        }
        // Ticks the sub heads of the chosen main head.
        function _showSubFeeTypes(select) {
            Ajax.servicePath = "feetypemapping.aspx";
            Ajax.CallServiceSync(function (result) { mappedIds = "," + result; }, "ShowSubFeeIds", select.value);
            var boxes = SubHeadBoxes();
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].type == "checkbox") boxes[i].checked = mappedIds.indexOf("," + boxes[i].title + ",") >= 0;
            }
            document.getElementById("btnCancel").disabled = false;
        }
        // Maps the ticked sub heads to the chosen main head and unmaps those of it that were unticked.
        function _onSaveClick() {
            var mainHead = document.getElementById("ddlFeeTypes");
            if (mainHead.value == "") {
                alert("Please select the main head");
                return;
            }
            var mapIds = "", unMapIds = "";
            var boxes = SubHeadBoxes();
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].type != "checkbox") continue;
                if (boxes[i].checked) mapIds += boxes[i].title + ",";
                else if (mappedIds.indexOf("," + boxes[i].title + ",") >= 0) unMapIds += boxes[i].title + ",";
            }
            Ajax.servicePath = "feetypemapping.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("spnMessage").innerHTML = result == "Success" ? "Saved" : result; }, "MapFeeTypes", mainHead.value, mapIds, unMapIds);
            _showSubFeeTypes(mainHead);
        }
        function _onCancelClick(clear) {
            var boxes = SubHeadBoxes();
            for (var i = 0; clear && i < boxes.length; i++) {
                if (boxes[i].type == "checkbox") boxes[i].checked = false;
            }
            document.getElementById("ddlFeeTypes").selectedIndex = -1;
            document.getElementById("btnCancel").disabled = true;
            mappedIds = "";
        }
    </script>
   
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td align="right">
                Batch</td>
            <td>
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlBatch" runat="server"></asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td align="right">
                Course</td>
            <td>
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlCourse" runat="server">
                </asp:DropDownList></td>
        </tr>
        <tr>
            <td align="right">
                
                Admission Type</td>
            <td>
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlAdmissionType" runat="server">
                </asp:DropDownList></td>
        </tr>
        <tr>
            <td align="right">Year</td>
            <td>:</td>
            <td align="left"><div id="divYear"></div></td>
        </tr>
    </table>
    <span id="spnMessage" class="style24"></span>
    <div id="divMainHeads"></div>
    <div id="divSubHeads"></div>
</asp:Content>
