<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="AdminEvents.aspx.cs" Inherits="AdminEvents" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        // Lists the events of the date in txtdate (dd/MM/yyyy), today's when it is empty.
        function getAllEvents() {
            var txtdate = document.getElementById("txtdate");
            if (txtdate.value == "") txtdate.value = Today();
            document.getElementById("btncalendar").onclick = function () { txtdate.focus(); };
            txtdate.onchange = getAllEvents;
            Ajax.onError = AjaxFailed;
            Ajax.onTimeout = AjaxFailed;
            Ajax.servicePath = "admin_adminevents.aspx";
            Ajax.CallService(function (result) { document.getElementById("DayAnnouncements").innerHTML = result; }, "getEvents", txtdate.value, true, true);
        }
        function AjaxFailed(result) {
            document.getElementById("lblmsg").innerHTML = result;
        }
        function save() {
            var name = document.getElementById("txtname").value;
            if (name == "") {
                document.getElementById("lblmsg").innerHTML = "Please enter EventName";
                return;
            }
            Ajax.onError = AjaxFailed;
            Ajax.servicePath = "admin_adminevents.aspx";
            Ajax.CallServiceSync(function (result) {
                document.getElementById("lblmsg").innerHTML = result == "Success" ? "Event saved" : result;
                if (result == "Success") clearall();
            }, "insertEvent", document.getElementById("txtdate").value, document.getElementById("txttime").value, name, document.getElementById("hdnSno").value || 0);
            getAllEvents();
        }
        function editClick(row) {
            var tblrow = row.parentNode.parentNode;
            document.getElementById("hdnSno").value = tblrow.cells[0].innerText;
            document.getElementById("txtname").value = tblrow.cells[1].innerText;
            document.getElementById("txttime").value = tblrow.cells[2].innerText;
        }
        function eventDel(sno) {
            if (confirm("Are you want to delete") == false) {
                return;
            }
            Ajax.onError = AjaxFailed;
            Ajax.servicePath = "admin_adminevents.aspx";
            Ajax.CallServiceSync(function (result) { document.getElementById("lblmsg").innerHTML = result == "Success" ? "Event deleted" : result; }, "delEvent", sno, document.getElementById("txtdate").value);
            clearall();
            getAllEvents();
        }
        function clearall() {
            document.getElementById("hdnSno").value = "";
            document.getElementById("txtname").value = "";
            document.getElementById("txttime").value = "";
        }
    </script>
 
     <table width="100%">
        
        <tr>
            <td style="width: 5%">
            </td>
            <td >
               <table width="100%">
      
            <tr>
            <td style="width: 20%" class="style30" align="right">
                Date</td>
            <td  class="style8">
                :</td>
            <td >
                <input type="text" id="txtdate" style="width: 120px" />
                 <img src="../Images/calendar.gif" alt=""
                    id="btncalendar" style="border-width: 0px; background-position: 100%; top: 5px;
                    left: -23px;" />
            </td>
        </tr>
        <tr>
             <td style="width: 20%" class="style30" align="right">
                 <span id="Label1">EventName</span></td>
            <td  class="style8">
                :</td>
            <td class="style8" >
              <textarea id="txtname" onkeypress="return maxlengthfortxt(300)" 
                      style="height: 40px; width: 639px"></textarea></td>
        </tr>
         <tr>
             <td style="width: 20%" class="style30" align="right">
                <span id="Label2">EventTime</span></td>
            <td  class="style8">
                :</td>
            <td >
                <input type="text" id="txttime" maxlength="50" style="width: 118px" /></td>
        </tr>
         <tr>
            <td colspan="3" align="center" class="style8">
            <input type="button" id="btnSave" value="Save"
                  class="button" onclick="save();" style="width: 60px" />
                &nbsp; &nbsp;
                <input type="button" id="btnCancel" value="Cancel"
                  class="button" onclick="clearall();return false;" style="width: 60px" />
            </td>
        </tr>
        <tr>
            <td colspan="3" align="center" class="style8">
                <span id="lblmsg"></span>
                <span id="Label3"></span>
                <input type="hidden" id="hndnxt" />
            </td>
        </tr>
    </table>
  <div id="DayAnnouncements" >
        
    </div>
   <div id="SearchResults"> 
        
    </div>
            </td>
            <td style="width: 5%"></td>
        </tr>
       
    </table>
    
    <input id="SNO" type="hidden" />
        <input id="hdnSno" type="hidden" />
    
    
    
</asp:Content>
