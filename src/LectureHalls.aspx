<%@ Page Title="Lecture Halls" Language="C#" MasterPageFile="~/CAPMaster.master"
    AutoEventWireup="true" EnableSessionState="True" CodeFile="LectureHalls.aspx.cs"
    Inherits="LectureHalls" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        // Splits the branch and year lists of the chosen course into their holders.
        function FillBranchesAndSemesters() {
            Ajax.servicePath = "LectureHalls.aspx";
            Ajax.CallServiceSync(function (result) {
                var lists = result.split("~");
                document.getElementById("divBranch").innerHTML = lists[0];
                document.getElementById("divYear").innerHTML = lists.length > 1 ? lists[1] : "";
            }, "GetBranchesAndSemesters", document.getElementById("<%= ddlCourse.ClientID %>").value);
        }
        function ShowRooms() {
            var type = document.getElementById("ddlSubjectType").value;
            document.getElementById("trLabs").style.display = type == "L" ? "" : "none";
            document.getElementById("trClassRoom").style.display = type == "T" ? "" : "none";
            Ajax.servicePath = "LectureHalls.aspx";
            Ajax.CallService(function (result) { document.getElementById("divRooms").innerHTML = result; }, "GetRooms", type, true, true);
        }
        function LabCheckBoxes() {
            return document.getElementById("<%= dlLabs.ClientID %>").getElementsByTagName("input");
        }
        function OnSaveRoomClick() {
            var type = document.getElementById("ddlSubjectType").value;
            var roomNo = document.getElementById("txtRoomNo").value;
            var labCodes = "";
            var boxes = LabCheckBoxes();
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].checked) labCodes += boxes[i].value + ",";
            }
            var year = document.getElementById("ddlYear"), branch = document.getElementById("ddlBranch");
            if (roomNo == "" || (type == "L" && labCodes == "")) {
                ShowModalPopup("popupRoom", "Please enter the room number" + (type == "L" ? " and tick its labs" : ""));
                return;
            }
            var oldRoomNo = document.getElementById("hdnOldRoomNo").value;
            Ajax.onError = function (result) { ShowModalPopup("popupRoom", result); };
            Ajax.servicePath = "LectureHalls.aspx";
            Ajax.CallServiceSync(function (result) {
                ShowModalPopup("popupRoom", result == "Success" ? "Room saved" : result);
                if (result == "Success") OnClearRoomClick();
            }, "InsertClassRoom", document.getElementById("hdnRoomId").value || 0, roomNo, document.getElementById("<%= ddlCourse.ClientID %>").value,
                year ? year.value : 0, branch ? branch.value : 0, type, document.getElementById("txtBenches").value || 0,
                document.getElementById("txtColumns").value || 0, document.getElementById("txtRows").value || 0, labCodes,
                oldRoomNo == "" ? roomNo : oldRoomNo, document.getElementById("ddlSection").value);
            ShowRooms();
        }
        function SelectByText(select, text) {
            for (var i = 0; select && i < select.options.length; i++) {
                if (select.options[i].text == text) select.selectedIndex = i;
            }
        }
        function OnRoomEditClick(index, sectionId) {
            var row = document.getElementById("tblRoomDetails").rows[index + 1];
            OnClearRoomClick();
            if (document.getElementById("ddlSubjectType").value == "T") {
                document.getElementById("hdnRoomId").value = row.cells[0].innerText;
                document.getElementById("txtRoomNo").value = row.cells[1].innerText;
                SelectByText(document.getElementById("<%= ddlCourse.ClientID %>"), row.cells[2].innerText);
                FillBranchesAndSemesters();
                SelectByText(document.getElementById("ddlBranch"), row.cells[3].title);
                SelectByText(document.getElementById("ddlYear"), row.cells[4].innerText);
                document.getElementById("ddlSection").value = sectionId;
                document.getElementById("txtBenches").value = row.cells[5].innerText;
                document.getElementById("txtRows").value = row.cells[6].innerText;
                document.getElementById("txtColumns").value = row.cells[7].innerText;
            } else {
                document.getElementById("txtRoomNo").value = row.cells[0].innerText;
                document.getElementById("hdnOldRoomNo").value = row.cells[0].innerText;
                SelectByText(document.getElementById("<%= ddlCourse.ClientID %>"), row.cells[1].innerText);
                var labs = "," + row.cells[2].innerText;
                var boxes = LabCheckBoxes();
                for (var i = 0; i < boxes.length; i++) boxes[i].checked = labs.indexOf("," + boxes[i].value + ",") >= 0;
            }
        }
        function OnRoomDeleteClick(index) {
            if (!confirm("Are you want to delete")) return;
            var row = document.getElementById("tblRoomDetails").rows[index + 1];
            var isClassRoom = document.getElementById("ddlSubjectType").value == "T";
            Ajax.servicePath = "LectureHalls.aspx";
            Ajax.CallServiceSync(function (result) { if (result != "Success") ShowModalPopup("popupRoom", result); }, "DeleteRoom",
                isClassRoom ? row.cells[0].innerText : 0, row.cells[isClassRoom ? 1 : 0].innerText);
            ShowRooms();
        }
        function OnClearRoomClick() {
            document.getElementById("hdnRoomId").value = "";
            document.getElementById("hdnOldRoomNo").value = "";
            document.getElementById("txtRoomNo").value = "";
            document.getElementById("txtBenches").value = "";
            document.getElementById("txtRows").value = "";
            document.getElementById("txtColumns").value = "";
            var boxes = LabCheckBoxes();
            for (var i = 0; i < boxes.length; i++) boxes[i].checked = false;
        }
    </script>
    <table>
        <tr>
            <td>
                Course
            </td>
            <td>
                <asp:DropDownList ID="ddlCourse" runat="server" Width="90%">
                </asp:DropDownList>
            </td>
        </tr>
        <tr><td>Branch</td><td><div id="divBranch"></div></td></tr>
        <tr><td>Year</td><td><div id="divYear"></div></td></tr>
        <tr><td>Room type</td><td><select id="ddlSubjectType" onchange="OnClearRoomClick();ShowRooms()"><option value="T">T - Class room</option><option value="L">L - Lab</option></select></td></tr>
        <tr><td>Room number</td><td><input type="text" id="txtRoomNo" maxlength="20" /></td></tr>
        <tr id="trClassRoom"><td>Section</td><td><select id="ddlSection"><option value="1">A</option><option value="2">B</option><option value="3">C</option><option value="4">D</option></select>
            Benches <input type="text" id="txtBenches" size="4" /> Rows <input type="text" id="txtRows" size="4" /> Columns <input type="text" id="txtColumns" size="4" /></td></tr>
        <tr>
    <td><br /><br /></td>
    </tr>
        <tr id="trLabs" style="display:none">
            <td style="vertical-align: top">
                Labs:
            </td>
            <td >
                <div style="width: 940px; overflow: auto;">
                    <asp:DataList ID="dlLabs" runat="server" CellPadding="2" CellSpacing="2" Width="96%"
                        RepeatColumns="2" BorderWidth="0px" CssClass="gvStyle">
                        <ItemTemplate>
                                    <input id="chkLab" type="checkbox" value='<%# Eval("SubjectCode") %>' runat="server" />
                                    <asp:Label ID="lblLab" Text='<%# Eval("SubjectCode") %>' runat="server" />
                        </ItemTemplate>
                    </asp:DataList>
                    </div>
            </td>
        </tr>
        <tr>
            <td>
            <br /><br />
            </td>
        </tr>
        <tr><td colspan="2" align="center">
            <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="OnSaveRoomClick()" />
            <input type="button" id="btnClear" value="Clear" class="buttonStyle" onclick="OnClearRoomClick()" />
            <input type="hidden" id="hdnRoomId" /><input type="hidden" id="hdnOldRoomNo" />
        </td></tr>
    </table>
    <div id="divRooms"></div>
    <script type="text/javascript">FillBranchesAndSemesters(); ShowRooms();</script>
</asp:Content>
