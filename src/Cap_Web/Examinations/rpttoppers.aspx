<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="rpttoppers.aspx.cs" Inherits="Examinations_rpttoppers" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table style="width: 95%" cellspacing="0" cellpadding="0" border="0">
        <tr>
            <td align="center">
                Batch :
                <asp:DropDownList ID="ddlbatch" runat="server">
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td>
                <div id="divreport">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
