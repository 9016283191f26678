<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="labawardlist.aspx.cs"
    Inherits="labawardlist" Title="Lab Award List" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script src="../Scripts/jsDatePick.min.1.3.js" type="text/javascript"></script>
    <script type="text/javascript">
        var reportType = 1, datePicker = null;
        function AwardBodyLoad() {
            _updateups('boxoverlay');
        }
        function ShowLabSubjects() {
            _getEle('divLabSubjects').innerHTML = _getEle('divReport').innerHTML = '';
            reportType = 1;
            datePicker = null;
            if (_getEle('ucCourse').value > 0 && _getEle('ucBranch').value > 0 && _getEle('ucSemester').value >= 0)
                labawardlist.GetLabSubjects(_getEle('ucCourse').value, _getEle('ucBranch').value, _getEle('ucSemester').value, function (response) {
                    if (response.error != null) return _callbackError(response);
                    _getEle('divLabSubjects').innerHTML = response.value == '' ? "<span class='subMainHead'>No lab subjects</span>" : response.value;
                });
        }
        function OnDateClick() {
            if (datePicker == null) datePicker = new JsDatePick({ target: 'txtDate', dateFormat: '%d/%m/%Y' });
            _getEle('txtDate').click();
        }
        function OnRadioClick(type) {
            reportType = type;
            _getEle('divReport').innerHTML = '';
        }
        // The award list (1) or the attendance sheet (2) of the chosen lab.
        function OnReportClick(button) {
            var subject = _getEle('ddlSubject');
            if (subject.value == '-1') return _showStatusMessage('Please select Lab');
            _showStatusMessage('');
            labawardlist.ShowReport(ucSelected('ucSemester').text, _getEle('ucCourse').value, _getEle('ucBranch').value, _getEle('ucSemester').value,
                ucSelected('ucCourse').text, ucSelected('ucBranch').text, subject.options[subject.selectedIndex].text, subject.value,
                _getEle('txtDate').value, reportType, ucSelected('ucBranch').title, 0, function (response) {
                    if (response.error != null) return _callbackError(response);
                    _getEle('divReport').innerHTML = response.value == '' ? "<span class='subMainHead'>No students registered</span>"
                        : "<div id='tblReport'>" + response.value + "</div>" + "<input type='button' class='buttonStyle' value='Print' onclick='_onPrintClick()' />";
                });
        }
    </script>
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <div class="mainhead" align="center">Lab Award List</div>
    <div id="divLabSubjects"></div>
    <div id="divReport"></div>
</asp:Content>
