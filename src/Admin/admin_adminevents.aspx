<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="AdminEvents.aspx.cs" Inherits="AdminEvents" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
 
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
            <input type="button" id="btnSave" 
                  class="button" onclick="save();" style="width: 60px" />
                &nbsp; &nbsp;
                <input type="button" id="btnCancel" 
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
