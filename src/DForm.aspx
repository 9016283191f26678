<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="DForm.aspx.cs" Inherits="Examinations_DForm" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="center" style="font-size: medium; font-weight: bold;">
                <u>D-Form</u>
            </td>
        </tr>
        <tr>
            <td align="center">
                <form id="formSub">
                    <div id="divSubjects" style="height: 180px;">
                    </div>
                </form>
            </td>
        </tr>
    </table>
</asp:Content>
