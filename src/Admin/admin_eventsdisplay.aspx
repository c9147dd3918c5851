<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="EventsDisplay.aspx.cs" Inherits="EventsDisplay" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        // Lists today's appointments; the add image opens the New Announcement box.
        function getAllEvents() {
            document.getElementById("Txtadddate").value = Today();
            document.getElementById("btnAdd").onclick = function () {
                clearall();
                document.getElementById("txtdate").value = Today();
                document.getElementById("Addevent").style.visibility = "visible";
                return false;
            };
            Ajax.servicePath = "admin_eventsdisplay.aspx";
            Ajax.CallService(function (result) { document.getElementById("EventTable").innerHTML = result; }, "getEvents");
        }
        function save() {
            var name = document.getElementById("txtname").value;
            if (name == "") {
                alert("Please enter Event");
                return;
            }
            Ajax.onError = function (result) { alert(result); };
            Ajax.servicePath = "admin_eventsdisplay.aspx";
            Ajax.CallServiceSync(function (result) {
                if (result != "Success") alert(result);
            }, "insertEvent", document.getElementById("txttime").value, name, document.getElementById("Hdnsno").value || 0);
            clearall();
            getAllEvents();
        }
        function editClick(i) {
            var tblrow = document.getElementById("tblEvents").rows[i + 1];
            document.getElementById("Hdnsno").value = tblrow.cells[0].innerText;
            document.getElementById("txtname").value = tblrow.cells[1].innerText;
            document.getElementById("txttime").value = tblrow.cells[2].innerText;
            document.getElementById("txtdate").value = Today();
            document.getElementById("Addevent").style.visibility = "visible";
        }
        function eventDel(sno) {
            if (confirm("Are you want to delete") == false) {
                return;
            }
            Ajax.servicePath = "admin_eventsdisplay.aspx";
            Ajax.CallServiceSync(null, "delEvent", sno);
            getAllEvents();
        }
        function clearall() {
            document.getElementById("Hdnsno").value = "";
            document.getElementById("txtname").value = "";
            document.getElementById("txttime").value = "";
            document.getElementById("Addevent").style.visibility = "hidden";
        }
    </script>
    <table width="248px"  >
    <tr >
    <td colspan="2" >
   
    </td>
    </tr>
    
        <tr >
            
            <td style="width: 115px; color: #2c7ec2; font-size: 14px; font-family: Verdana">
               
                Appointment Planner</td>
            <td style="width: 131px">
                <input type="text" id="Txtadddate" readonly="readonly" 
                    style="width: 74px; border-color: #C0C0FF" />
                <input type="image" id="btnAdd" 
                    src="Images/ADD2.JPG" />
            </td>
        </tr>
  </table>
  <div style="width:260px;height:200px;overflow:auto" id="EventTable" ></div>
  <table style="width: 258px" >
    <tr><td colspan="2">
            <div id="Addevent" style="background-color: honeydew;visibility:hidden ">
                <table  border="0" cellpadding="0" cellspacing="0" width="98%">
                    <tr>
                        <td colspan="2" style="color: #ffffff; background-color: #9BC0ED;">New
                            Announcement</td>
                    </tr>
                   
                    <tr>
                        <td colspan="2" style="height: 15px">
                        </td>
                    </tr>
                   
                    <tr>
                        <td  align="right">
                             Date:
                        </td>
                        <td align="left">
                            <input type="text" id="txtdate" style="width: 74px" readonly="readonly" />
                            <img id="Image1" src="Images/cal.gif" title="Calender" alt="" /></td>
                    </tr>
                    <tr><td colspan="2" style="height:15px;"></td></tr>
                    <tr>
                        <td align="right">
                             Event:</td>
                        <td align="left">
                            <textarea id="txtname" style="width: 210px"></textarea>
                        </td>
                    </tr>
                    <tr><td colspan="2" style="height:15px;"></td></tr>
                    <tr>
                        <td  align="right" >
                             Time:</td>
                        <td align="left">
                            <input type="text" id="txttime" style="width: 74px" />
                        </td>
                    </tr>
                    <tr  class="tablebottomcenter">
                        <td colspan="2" align="center" >
                            <input type="hidden" id="Hdnsno" />
                            <input id="Button2" type="button" value="Save" onclick="save();" class="button" />
                            <input id="Button3" type="button" value="Cancel" onclick="javascript:clearall();return false;" class="button" /></td>
                    </tr>
                    
                </table>
            </div>
            </td></tr>
        
       
    </table>
</asp:Content>
