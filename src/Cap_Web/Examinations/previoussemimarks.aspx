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
    <script type="text/javascript">
        // The lists fill from the course (sections from the branch); Show reports the stored internal marks; an import uploads the workbook, then imports it.
        function _fillCourseLists() {
            var courseId = _getEle('ddlcourse').value, lists = AjaxGeneral.FillBranchesAndSemesters(courseId).value;
            _getEle('ddlScheme').innerHTML = AjaxGeneral.FillRegulations(courseId).value;
            _getEle('ddlBranch').innerHTML = lists[0];
            _getEle('ddlSemester').innerHTML = lists[1];
            _fillSections();
        }
        function _fillSections() {
            _getEle('ddlsections').innerHTML = AjaxGeneral.FillSections(_getEle('ddlcourse').value, _getEle('ddlBranch').value).value;
        }
        // Course, branch, semester, scheme and exam type as chosen, or null (and a status message) when one is missing.
        function _selectedClass() {
            var courseId = _getEle('ddlcourse').value, branchId = _getEle('ddlBranch').value, semesterId = _getEle('ddlSemester').value;
            var regulation = _getEle('ddlScheme').value, exam = document.querySelector('select[id$=ddlexamtype]').value;
            if (courseId <= 0 || branchId <= 0 || semesterId < 0 || regulation == '0' || exam == '0') {
                _showStatusMessage('Please select course, branch, scheme, semester and exam type');
                return null;
            }
            return [courseId, branchId, semesterId, regulation, exam];
        }
        function _showInternalMarksReport() {
            var c = _selectedClass();
            if (c != null)
                Examinations_previoussemimarks.ShowInternalMarksReport(c[0], c[1], c[2], c[3], c[4], _getEle('ddlsections').value, _callbackSuccess);
        }
        function _onImportClick(vertical) {
            var c = _selectedClass();
            if (c == null) return;
            var fileName = _uploadWorkbook('fileWorkbook');
            if (fileName == null) return;
            var import_ = vertical ? Examinations_previoussemimarks.ImportPreviousMarks_Vertical : Examinations_previoussemimarks.ImportPreviousMarks;
            import_(c[0], c[1], c[2], c[3], c[4], fileName, _getEle('txtSheet').value, function (response) {
                if (response.error != null) return _callbackError(response);
                _getEle('tblReport').innerHTML = response.value == '' ? 'Marks imported' : response.value == 'SE' ? 'Your session has expired, please sign in again' : response.value;
            });
        }
        window.addEventListener('load', function () {
            _getEle('ddlcourse').innerHTML = AjaxGeneral.FillCourses().value;
            _getEle('ddlcourse').addEventListener('change', _fillCourseLists);
            _getEle('ddlBranch').addEventListener('change', _fillSections);
        });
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
                        <td style="padding-left: 50px">
                            Branch :
                        </td>
                        <td class="alternativeRows">
                            <select id="ddlBranch" onchange="_clearReport()">
                            </select>
                        </td>
                        <td colspan="9" align="left">
                            Workbook : <input type="file" id="fileWorkbook" accept=".xls,.xlsx" />
                            Sheet : <input type="text" id="txtSheet" value="Sheet1" size="10" />
                            <input type="button" class="buttonStyle" value="Import (a column per subject)" onclick="_onImportClick(false)" />
                            <input type="button" class="buttonStyle" value="Import (code and marks rows)" onclick="_onImportClick(true)" />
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
