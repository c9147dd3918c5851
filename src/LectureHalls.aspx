<%@ Page Title="Lecture Halls" Language="C#" MasterPageFile="~/CAPMaster.master"
    AutoEventWireup="true" EnableSessionState="True" CodeFile="LectureHalls.aspx.cs"
    Inherits="LectureHalls" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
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
        <tr>
    <td><br /><br /></td>
    </tr>
        <tr>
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
    </table>
</asp:Content>
