<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" EnableSessionState="true" CodeFile="importsubjects.aspx.cs"
    Inherits="Admin_importsubjects" Title=""  %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

   
    <asp:FileUpload ID="ctlFile" runat="server" />
    <input type="button" id="btnUpload" value="Import" onclick="UploadFile();" />
</asp:Content>
