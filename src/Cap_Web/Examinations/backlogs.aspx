<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="backlogs.aspx.cs" Inherits="Examinations_backlogs" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script src="../Scripts/jquery-1.2.6.min.js" type="text/javascript"></script>

    <script src="../Scripts/gen.js" type="text/javascript"></script>

    <link href="../Styles/Calendar.css" rel="Stylesheet" type="text/css" />

    <style type="text/css">
        .style24
        {
            color: #993300;
            font-size: medium;
            width: 81px;
        }
    </style>

    <script src="../Scripts/backlogs.js" type="text/javascript"></script>

    <div align="center">
        <table style="width: 750px" cellpadding="2" cellspacing="2" border="0">
            <tr>
                <td class="mainhead">
                    Backlogs
                </td>
            </tr>
            <tr>
                <td align="left">
                </td>
            </tr>
            <tr>
                <td>
                    <table width="40%" cellspacing="2" cellpadding="1" border="0">
                        <tr>
                            <td style="width: 30%" align="right" id="tdSubject">
                                Subject
                            </td>
                            <td style="width: 3%" id="tdcolon">
                                :
                            </td>
                            <td align="left" id="tdSubjects">
                                <asp:DropDownList ID="ddlCourse_Sub" runat="server">
                                </asp:DropDownList>
                            </td>
                        </tr>
                        <tr>
                            <td colspan="3" align="left">
                                <div id="divRegulation"></div>
                                <div id="divBranchYear"></div>
                                <div id="divSubjects"></div>
                            </td>
                        </tr>
                        <tr>
                            <td align="right">
                                Roll Number
                            </td>
                            <td>
                                :
                            </td>
                            <td align="left">
                                <input type="text" id="txtRollNo" /></td>
                        </tr>
                        <tr>
                            <td colspan="2">
                            </td>
                            <td align="left">
                                <input type="button" value="Save" class="buttonStyle" onclick="OnBettermentSaveClick()" /></td>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td align="left">
                    Class wise : <select id="ddlCourseClass" onchange="fillSemesters()"></select>
                    <span id="divSemesters"></span>
                </td>
            </tr>
        </table>
        <div id="divResult"></div>
    </div>
</asp:Content>
