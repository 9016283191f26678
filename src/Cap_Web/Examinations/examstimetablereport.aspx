<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="ExamsTimeTableReport.aspx.cs" Inherits="ExamsTimeTableReport" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script src="../Scripts/Exams/ExamsTimeTable.js" type="text/javascript"></script>
    <script language="javascript" type="text/javascript">
        function _onBodyLoad() {
            _updateups('boxoverlay');
        }
        function _clearReport() {
            _getEle('tblReport').innerHTML = '';
        }
        function _getCourse() {
            var selects = document.getElementsByTagName('select');
            for (var i = 0; i < selects.length; i++) {
                var id = selects[i].id;
                if (id.length >= 9 && id.substring(id.length - 9) == 'ddlCourse') {
                    return selects[i];
                }
            }
            return null;
        }
        function _onShoeclick() {

            var SelCourseId = _getCourse().value;
            if (_intValidate(SelCourseId, 'Course', 0) == false) {
                _getCourse().focus();
                return false;
            }

            var ddlSemesterEle = _getEle('ddlBatch');

            var SelSemester = ddlSemesterEle.value;
            if (_intValidate(SelSemester, 'Semester', 0) == false) {
                return false;
            }

            var ddlScheme = _getEle('ddlScheme')

            var SelScheme = ddlScheme.value;

            if (_intValidate(SelScheme, 'Scheme', 0) == false) {
                _getEle('ddlScheme').focus()
                return false;
            }

            var ddlExams = _getEle('ddlExams');
            var SelExam = ddlExams.value;
            if (_intValidate(SelExam, 'Exam', 0) == false) {
                _getEle('ddlExams').focus()
                return false;
            }


            var s = ddlSemesterEle[ddlSemesterEle.selectedIndex].text.replace('Semester ', '')

            if (s == '1') { s = 'First' }
            else if (s == '2') { s = 'Second' }
            else if (s == '3') { s = 'Third' }
            else if (s == '4') { s = 'Fourth' }
            else if (s == '5') { s = 'Fifth' }
            else if (s == '6') { s = 'Sixth' }
            else if (s == '7') { s = 'Seventh' }
            else if (s == '8') { s = 'Eighth' }
            else if (s == '9') { s = 'Ninth' }
            else if (s == '10') { s = 'Tenth' }



            ExamsTimeTableReport.GetExamScheduleReport(SelSemester, SelExam, ddlScheme[ddlScheme.selectedIndex].text, s, _callbackSuccess, _callbackError);

            return false;


        }
        function _fillSemesters() {
            courseId = _getCourse().value;
            if (courseId > 0) {
                ExamsTimeTableReport.FillBatches(courseId, _fillSemestersComplete, _callbackError);
            }
        }

        function _fillSemestersComplete(response) {
            var resultStatus = response.error;
            var result = response.value;
            if (resultStatus == null) {
                _getEle('ddlBatch').innerHTML = result;

            }
            else {
                _showStatusMessage('Failed To Get Semesters');
            }
        }

        function _fillExams() {
            CourseId = _getCourse().value;
            SemesterId = _getEle('ddlBatch').value;

            if (_intValidate(CourseId, 'Course', 0) == false) {
                _getCourse().focus();
                return false;
            }

            if (SemesterId == null || SemesterId.replace(' ', '') == "0") {
                return;
            }

            ExamsTimeTableReport.FillExams(CourseId, SemesterId, _fillExamsComplete, _callbackError);
        }

        function _fillExamsComplete(response) {
            var result = response.value;
            var resultStatus = response.error;
            if (resultStatus == null) {
                _getEle('ddlExams').innerHTML = result;
            }
            else {
                _showStatusMessage('Failed To Get Exams List');
            }
        }

        Array.prototype['contains'] = function (match) {
            var i = this.length;
            while (i--) {
                if (this[i] == match)
                    return true;
            }
            return false;
        }
        function _fillRegulations() {
            var courseId = _getCourse().value;
            ExamsTimeTableReport.ShowRegulations(courseId, OnSucessShowRegulations, _callbackError);
            return false;
        }
        function OnSucessShowRegulations(response) {
            var result = response.value;
            var resultStatus = response.error;
            if (resultStatus == null) {
                _getEle('ddlScheme').innerHTML = result;
            }
            else if (resultStatus != null) {
                _showStatusMessage("Failed to get regulations");
            }
        }

        function _onPrintClick() {

            var headstr = "<html><head>" + document.getElementsByTagName('title')[0].innerHTML + '</head>';

            var footstr = "</html>";
            var newstr = document.getElementById('tblReport').innerHTML;


            var WindowObject = window.open("", "PrintWindow", "width=" + screen.availWidth + ",height=" + (screen.availHeight - 60) + ",top=0,left=0,menubar=yes,toolbar=no,location=no,scrollbars=yes,resizable=yes");

            WindowObject.document.write(headstr + '<body><br>' + newstr + '</body>' + footstr);
            WindowObject.document.close();

            var html = WindowObject.document.getElementsByTagName('html')[0];

            WindowObject.window.scrollTo(0, 1);  //scroll down by 1px 
            html.scrollHeight;
            html.scrollTop;
            WindowObject.window.scrollTo(0, 0);  //restore the scroll position


            WindowObject.document.close();
            WindowObject.window.print();
            WindowObject.window.close();

            return false;
        }
    </script>
    <center>
        <div style="width: auto">
            <center>
                <div style="width: auto">
                    <center>
                        <table class="tblMasters">
                            <tr>
                                <td colspan="9">
                                    <div style="width: auto; height: auto">
                                        <h3 class="mainHeading">
                                            Exam Time Table</h3>
                                    </div>
                                </td>
                            </tr>
                            <tr>
                                <td style="padding-left: 100px">
                                    Course :
                                </td>
                                <td class="alternativeRows">
                                    <asp:DropDownList ID="ddlCourse" runat="server">
                                    </asp:DropDownList>
                                </td>
                                <td style="padding-left: 50px">
                                    Semester :
                                </td>
                                <td class="alternativeRows">
                                    <select id="ddlBatch" style="width: 95%" onchange="_fillExams()">
                                        <option value='0'>-Select Semester-</option>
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
                                    Exam :
                                </td>
                                <td class="alternativeRows">
                                    <select id="ddlExams" style="width: 60%" onchange="_clearReport()">
                                        <option value='0'>-Select Exam-</option>
                                    </select>
                                </td>
                                <td>
                                </td>
                            </tr>
                            <tr>
                                <td align="center" colspan="9">
                                    <input type="button" onclick="return _onShoeclick()" id="getdetails" value="Show"
                                        class="buttonStyle" />
                                </td>
                            </tr>
                            <tr>
                                <td colspan="9">
                                    <div id="tblReport" align="center">
                                    </div>
                                </td>
                            </tr>
                        </table>
                    </center>
                </div>
        </div>
    </center>
</asp:Content>
