<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" EnableSessionState="true" CodeFile="importsubjects.aspx.cs"
    Inherits="Admin_importsubjects" Title=""  %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="NB" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        // Posts the chosen file with the form (the page keeps it in TempPhotos), then imports it.
        function UploadFile() {
            var file = document.getElementById("<%= ctlFile.ClientID %>");
            var show = function (result) { document.getElementById("spnResult").innerHTML = result; };
            if (file.files.length == 0) {
                show("Please choose the Excel file");
                return;
            }
            var xhr = new XMLHttpRequest();
            xhr.open("POST", "importsubjects.aspx", false);
            xhr.send(new FormData(document.forms[0]));
            Ajax.onError = show;
            Ajax.servicePath = "importsubjects.aspx";
            Ajax.CallService(show, "ImportSubjects", document.getElementById("<%= CourseBranchSemester1.ClientID %>_ddlCourse").value,
                document.getElementById("txtRegulation").value, file.files[0].name, document.getElementById("txtSheetName").value);
        }
    </script>
    <NB:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    Regulation <input type="text" id="txtRegulation" maxlength="15" />
    Sheet name <input type="text" id="txtSheetName" value="Sheet1" />
    <br />
    <asp:FileUpload ID="ctlFile" runat="server" />
    <input type="button" id="btnUpload" value="Import" onclick="UploadFile();" />
    <br /><span id="spnResult" class="style24"></span>
</asp:Content>
