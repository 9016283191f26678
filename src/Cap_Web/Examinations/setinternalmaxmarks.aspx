<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="setinternalmaxmarks.aspx.cs"
    Inherits="Examinations_setinternalmaxmarks" Title="Internal Max Marks" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // The subjects x internal exams grid of max and pass marks of a course, branch and semester.
        function showSubjects() {
            clearSubjects();
            if (_getEle('ucCourse').value > 0 && _getEle('ucBranch').value > 0 && _getEle('ucSemester').value >= 0)
                Examinations_setinternalmaxmarks.ShowSubjectsAndExams(_getEle('ucCourse').value, _getEle('ucBranch').value,
                    _getEle('ucSemester').value, _showIn('divMaxMarks'));
        }
        function clearSubjects() {
            _getEle('divMaxMarks').innerHTML = '';
        }
        // Sends, per subject, the exams' "max,pass" pairs joined by "|" in the header's exam order.
        function onSaveMaxMarksClick() {
            var rows = _getEle('tblsubjects').rows, examIds = [], subjectIds = [], marks = [];
            for (var c = 2; c < rows[0].cells.length; c++) examIds.push(rows[0].cells[c].getAttribute('name'));
            for (var r = 2; r < rows.length; r++) {
                var inputs = rows[r].getElementsByTagName('input'), pairs = [];
                for (var i = 0; i < inputs.length; i += 2) pairs.push(inputs[i].value + ',' + inputs[i + 1].value);
                subjectIds.push(rows[r].getAttribute('name'));
                marks.push(pairs.join('|'));
            }
            Examinations_setinternalmaxmarks.SaveMaxMarks(_getEle('ucBranch').value, _getEle('ucSemester').value, subjectIds, examIds, marks,
                function (response) {
                    if (response.error != null) return _callbackError(response);
                    if (response.value != '') return _showStatusMessage(response.value);
                    showSubjects();
                    _showStatusMessage('Max marks saved');
                });
        }
    </script>
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="false"
        BranchMethods="showSubjects()" SemesterMethods="showSubjects()" CourseMethods="clearSubjects()" />
    <div class="mainhead" align="center">Internal Max Marks</div>
    <div id="divMaxMarks" align="center"></div>
</asp:Content>
