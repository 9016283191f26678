<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="DForm.aspx.cs" Inherits="Examinations_DForm" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function OnBodyLoad() {
            _updateups('boxoverlay');
        }
        function _fillRegulations() {
            _getEle('divRegulation').innerHTML = '';
            _getEle('divSubjects').innerHTML = '';
            ClearResult();
            var courseId = _getEle('ucCourse').value;
            if (courseId > 0)
                Examinations_DForm.FillRegulations(courseId, function (response) {
                    if (response.error == null) _getEle('divRegulation').innerHTML = 'Regulation : ' + response.value;
                    else _callbackError(response);
                });
        }
        function FillSubjects() {
            _getEle('divSubjects').innerHTML = '';
            ClearResult();
            var regulation = _getEle('ddlRegulation');
            if (_getEle('ucCourse').value <= 0 || _getEle('ucBranch').value <= 0 || _getEle('ucSemester').value < 0
                || regulation == null || regulation.value == '0')
                return;
            Examinations_DForm.GetSubjects(_getEle('ucCourse').value, _getEle('ucBranch').value, _getEle('ucSemester').value,
                regulation.value, _showIn('divSubjects'));
        }
        function ClearResult() {
            _getEle('divReport').innerHTML = '';
        }
        // The filled D-Form (Show), or the blank one for hand entry (blank = true).
        function ShowReport(blank) {
            var ddlSubject = _getEle('ddlSubject');
            if (ddlSubject == null || ddlSubject.value == '-1') {
                _showStatusMessage('Please select Subject');
                return;
            }
            var subject = ddlSubject.options[ddlSubject.selectedIndex];
            var report = blank ? Examinations_DForm.GetStudentIds : Examinations_DForm.GenerateDForm;
            report(ddlSubject.value, ucSelected('ucCourse').text, ucSelected('ucBranch').text, ucSelected('ucSemester').text,
                subject.text, subject.title, _showIn('divReport'));
        }
    </script>
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="center" style="font-size: medium; font-weight: bold;">
                <u>D-Form</u>
            </td>
        </tr>
        <tr>
            <td align="center">
                <div id="divRegulation">
                </div>
            </td>
        </tr>
        <tr>
            <td align="center">
                <form id="formSub">
                    <div id="divSubjects" style="height: 180px;">
                    </div>
                </form>
                <input type="button" class="buttonStyle" value="Blank D-Form" onclick="ShowReport(true)" />
            </td>
        </tr>
        <tr>
            <td align="center">
                <div id="divReport">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
