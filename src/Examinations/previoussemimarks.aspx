<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="previoussemimarks.aspx.cs" Inherits="Examinations_previoussemimarks" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script language="javascript" type="text/javascript">
        function _onBodyLoad() {
            _updateups("boxoverlay");
        }
        function _clearReport() {
            _getEle('tblReport').innerHTML = "";
            return;
        }
    </script>
    <center>
        <center>
            <br />
            <div style="width: auto">
                <table class="tblMasters">
                    <tr>
                        <td colspan="11" class="pageHeading" style="text-align: center">
                            <span class="mainHeading">Internal Marks</span>
                        </td>
                    </tr>
                    <tr>
                        <td style="padding-left: 50px">
                            Course :
                        </td>
                        <td class="alternativeRows">
                            <select id="ddlcourse" style="width: 100px" onchange="_clearReport()">
                            </select>
                        </td>
                        <td style="padding-left: 50px">
                            Scheme :
                        </td>
                        <td class="alternativeRows">
                            <select id="ddlScheme" style="width: 95%" onchange="_clearReport()">
                                <option value='0'>-Select-</option>
                            </select>
                        </td>
                        <td style="padding-left: 50px">
                            Semester :
                        </td>
                        <td class="alternativeRows">
                            <select id="ddlSemester" style="width: 95%" onchange="_clearReport()">
                                <option value='0'>-Select Semester-</option>
                            </select>
                        </td>
                        <td style="padding-left: 50px">
                            Exam Type :
                        </td>
                        <td class="alternativeRows">
                            <asp:DropDownList ID="ddlexamtype" runat="server">
                            </asp:DropDownList>
                        </td>
                        <td style="padding-left: 50px">
                            Section :
                        </td>
                        <td class="alternativeRows">
                            <select id="ddlsections" style="width: 100px">
                            </select>
                        </td>
                        <td>
                        </td>
                    </tr>
                    <tr>
                        <td align="center" colspan="9">
                            <input type="button" id="getMarksReport" value="Show" onclick="_showInternalMarksReport()"
                                class="buttonStyle" />
                        </td>
                    </tr>
                    <tr>
                        <td colspan="11">
                            <div id="tblReport" align="center">
                            </div>
                        </td>
                    </tr>
                </table>
            </div>
        </center>
    </center>
</asp:Content>
