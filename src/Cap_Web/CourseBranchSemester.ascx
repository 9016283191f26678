<%@ Control Language="C#" AutoEventWireup="true" CodeFile="CourseBranchSemester.ascx.cs" Inherits="CourseBranchSemester" %>
<%-- Element ids the pages' scripts read: ucCourse, ucBranch (option title = branch code), ucSemester (option title = batch; -1 = none chosen, 0 is a real semester)
     and ucSection (only when IsShowSection). Each select runs the page's script after the lists below it are filled. --%>
<table class="tblMasters" cellpadding="2">
    <tr>
        <td>Course :</td>
        <td><select id="ucCourse" onchange="ucCourseChange();<%= HttpUtility.HtmlAttributeEncode(CourseMethods) %>"><%= new AjaxGeneral().FillCourses() %></select></td>
        <td>Branch :</td>
        <td><select id="ucBranch" onchange="ucBranchChange();<%= HttpUtility.HtmlAttributeEncode(BranchMethods) %>"><option value="0">-Select-</option></select></td>
        <td>Semester :</td>
        <td><select id="ucSemester" onchange="<%= HttpUtility.HtmlAttributeEncode(SemesterMethods) %>"><option value="-1">-Select-</option></select></td>
        <% if (IsShowSection) { %>
        <td>Section :</td>
        <td><select id="ucSection"><option value="0">-All-</option></select></td>
        <% } %>
    </tr>
</table>
<script type="text/javascript">
    function ucCourseChange() {
        var lists = AjaxGeneral.FillBranchesAndSemesters(_getEle('ucCourse').value).value;
        _getEle('ucBranch').innerHTML = lists[0];
        _getEle('ucSemester').innerHTML = lists[1];
        ucBranchChange();
    }
    function ucBranchChange() {
        if (_getEle('ucSection') != null)
            _getEle('ucSection').innerHTML = AjaxGeneral.FillSections(_getEle('ucCourse').value, _getEle('ucBranch').value).value;
    }
    // The value and the shown text of one of the control's selects.
    function ucSelected(id) {
        var ele = _getEle(id);
        return { value: ele.value, text: ele.selectedIndex < 0 ? '' : ele.options[ele.selectedIndex].text, title: ele.selectedIndex < 0 ? '' : ele.options[ele.selectedIndex].title };
    }
</script>
