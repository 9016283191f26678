<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="betterment.aspx.cs"
    Inherits="betterment" Title="Betterment" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // Registration: course, branch and semester give the subjects, a roll number and Save.
        function BettermentOnLoad() {
            _updateups('boxoverlay');
        }
        function LoadSubjects() {
            _getEle('divBetterment').innerHTML = '';
            if (_getEle('ucCourse').value > 0 && _getEle('ucBranch').value > 0 && _getEle('ucSemester').value >= 0)
                betterment.FillSubjects(_getEle('ucCourse').value, _getEle('ucBranch').value, _getEle('ucSemester').value, _showIn('divBetterment'));
        }
        function OnBettermentSaveClick() {
            var rollNo = _getEle('txtRollNo').value.replace(/^\s+|\s+$/g, ''), subject = _getEle('ddlSubject');
            if (rollNo == '') return _showStatusMessage('Please enter Roll Number');
            if (subject.value == '-1') return _showStatusMessage('Please select Subject');
            betterment.SaveBetterment(rollNo, _getEle('ucSemester').value, subject.options[subject.selectedIndex].text, subject.value,
                function (response) {
                    if (response.error != null) _callbackError(response);
                    else _showStatusMessage(response.value == '' ? 'Registered ' + rollNo + ' for betterment' : response.value);
                });
        }

        // The betterment / improvement form of a class semester, three subjects a page.
        function BettermentLoad() {
            _updateups('boxoverlay');
            _getBetterment(_getEle('hdnCourseId').value, _getEle('hdnBranchId').value, _getEle('hdnSemesterId').value);
        }
        function ShowBetterment() {
            if (_getEle('ucCourse').value > 0 && _getEle('ucBranch').value > 0 && _getEle('ucSemester').value >= 0)
                _getBetterment(_getEle('ucCourse').value, _getEle('ucBranch').value, _getEle('ucSemester').value);
        }
        function _getBetterment(courseId, branchId, semesterId) {
            betterment.GetBetterment(courseId, branchId, semesterId, function (response) {
                if (response.error != null) return _callbackError(response);
                var parts = response.value.split('divider');
                _getEle('divBetterment').innerHTML = parts[0].charAt(0) == '"' ? JSON.parse(parts[0]) : parts[0];
                _getEle('divLegend').innerHTML = parts.length > 1 ? parts[1] : '';
                if (_getEle('divSubjects') != null) _getEle('divSubjects').style.display = '';
                for (var i = 0; i < _pageButtons('Prev').length; i++)
                    _buttonsTable(i).style.display = i == 0 ? '' : 'none';
            });
        }
        function _pageButtons(value) {
            return document.querySelectorAll('#divBetterment input[value=' + value + ']');
        }
        function _buttonsTable(page) {
            var ele = _pageButtons('Prev')[page];
            while (ele.tagName != 'TABLE') ele = ele.parentNode;
            return ele;
        }
        function _turnPage(button, value, step) {
            var page = Array.prototype.indexOf.call(_pageButtons(value), button);
            _getEle('tblStudent' + page * 3).style.display = 'none';
            _buttonsTable(page).style.display = 'none';
            _getEle('tblStudent' + (page + step) * 3).style.display = '';
            _buttonsTable(page + step).style.display = '';
        }
        function OnNextClick(button) {
            _turnPage(button, 'Next', 1);
        }
        function OnPrevClick(button) {
            _turnPage(button, 'Prev', -1);
        }
        // Unticking a subject clears its choice.
        function check(chk) {
            if (!chk.checked) {
                var radios = document.getElementsByName('rad' + chk.id.replace('chkSub', ''));
                for (var i = 0; i < radios.length; i++) radios[i].checked = false;
            }
        }
    </script>
    <input type="hidden" id="hdnCourseId" value="<%= Session["CourseId"] %>" />
    <input type="hidden" id="hdnBranchId" value="<%= Session["BranchId"] %>" />
    <input type="hidden" id="hdnSemesterId" value="<%= Session["SemesterId"] %>" />
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <div class="mainhead" align="center">Betterment / Improvement</div>
    <div id="divBetterment" align="center"></div>
    <div id="divLegend"></div>
</asp:Content>
