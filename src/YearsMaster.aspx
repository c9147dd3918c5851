<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YearsMaster.aspx.cs" Inherits="YearsMaster"
    MasterPageFile="~/CAPMaster.master" Title="CAP-Years Master" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
function  valForm()
{
    var eCourse=document.getElementById('<%=drpCourse.ClientID %>');
    var eYear=document.getElementById('<%=txtYearName.ClientID %>');
    if(eCourse.value==-1)
    {
        alert("Please select Course");
        return false;
    }
    if(eYear.value==-1)
    {
        alert("Please specify Year");
        return false;
    }
}
    </script>
    
        <table width="100%">
            <tr>
                <td colspan="2">
                    <asp:Label ID="lblErr" runat="server" Visible="False" CssClass="style24" Text="Label"></asp:Label>
                </td>
            </tr>
            <tr>
                <td align="right" width="20%">
                    Name of the Course
                </td>
                <td width="35%" align="left">
                    <asp:DropDownList ID="drpCourse" runat="server" AutoPostBack="True" OnSelectedIndexChanged="drpCourse_SelectedIndexChanged">
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td align="right">
                    Year Name
                </td>
                <td align="left">
                    <asp:TextBox ID="txtYearName" MaxLength="50" runat="server"></asp:TextBox>
                </td>
            </tr>
            <tr align="center">
                <td colspan="2">
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                </td>
            </tr>
            <tr><td colspan="2">
            <asp:GridView Width="60%" EmptyDataRowStyle-CssClass="style24" HeaderStyle-CssClass="gvHeaderStyle"
                            EmptyDataText="Sorry! No Records Found" runat="server" ID="gvYears" AutoGenerateColumns="false"
                            CssClass="gvStyle">
                            <Columns>
                                <asp:BoundField DataField="YearId" HeaderText="Year ID" />
                                <asp:BoundField DataField="YearName" HeaderText="Year Name" />
                                                               
                            </Columns>
                        </asp:GridView></td></tr>
        </table>
    
</asp:Content>
