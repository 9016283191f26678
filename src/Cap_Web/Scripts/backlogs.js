// Script of the backlogs page: a student's backlogs, the class-wise report and the subject-wise list.

function _getCourseSub() {
    var selects = document.getElementsByTagName('select');
    for (var i = 0; i < selects.length; i++) {
        if (/ddlCourse_Sub$/.test(selects[i].id)) return selects[i];
    }
    return null;
}

function _selectedText(id) {
    var ele = _getEle(id);
    return ele.options[ele.selectedIndex].text;
}

// The course lists start with "-Select-"; the class-wise list also offers all courses (0).
function _onBodyLoad() {
    _updateups('boxoverlay');
    var course = _getCourseSub(), classCourse = _getEle('ddlCourseClass');
    classCourse.options.add(new Option('-Select-', '-1'));
    classCourse.options.add(new Option('-All Courses-', '0'));
    for (var i = 0; i < course.options.length; i++)
        classCourse.options.add(new Option(course.options[i].text, course.options[i].value));
    course.insertBefore(new Option('-Select-', '0'), course.firstChild);
    course.selectedIndex = 0;
}

function _onCancelClick() {
    _getEle('divResult').innerHTML = '';
}

// Student backlogs by roll number.
function OnBettermentSaveClick() {
    var rollNo = _getEle('txtRollNo').value.replace(/^\s+|\s+$/g, '');
    if (rollNo == '') {
        _showStatusMessage('Please enter Roll Number');
        return;
    }
    Examinations_backlogs.ShowStudentBacklogs(rollNo, _showIn('divResult'));
}

// Subject-wise: course -> regulation, branch and semester -> subjects -> students.
function fillRegulations() {
    _getEle('divRegulation').innerHTML = _getEle('divBranchYear').innerHTML = _getEle('divSubjects').innerHTML = '';
    _onCancelClick();
    var courseId = _getCourseSub().value;
    if (courseId > 0)
        Examinations_backlogs.ShowRegulations(courseId, function (response) {
            if (response.error != null) return _callbackError(response);
            var parts = response.value.split('~');
            _getEle('divRegulation').innerHTML = 'Regulation : ' + parts[0];
            _getEle('divBranchYear').innerHTML = parts[1];
        });
}

function fillSubjects() {
    _getEle('divSubjects').innerHTML = '';
    _onCancelClick();
    var courseId = _getCourseSub().value, branchId = _getEle('ddlBranch_Sub').value, semesterId = _getEle('ddlYear_Sub').value;
    var regulation = _getEle('ddlRegulation').value;
    if (courseId > 0 && branchId > 0 && semesterId >= 0 && regulation != '0')
        Examinations_backlogs.FillSubjects(courseId, branchId, semesterId, regulation, _showIn('divSubjects'));
}

function getStudens() {
    var subject = _getEle('ddlSubjectList');
    if (subject.value > 0)
        Examinations_backlogs.ShowStudentsByBacklogSubjectwise(subject.value, _selectedText(_getCourseSub().id),
            _selectedText('ddlBranch_Sub'), _selectedText('ddlYear_Sub'), _selectedText('ddlSubjectList'), _showIn('divResult'));
    else
        _onCancelClick();
}

// Class-wise: a course (or all courses) -> its semesters -> Show.
function fillSemesters() {
    _getEle('divSemesters').innerHTML = '';
    _onCancelClick();
    var courseId = _getEle('ddlCourseClass').value;
    if (courseId >= 0)
        Examinations_backlogs.FillSemesters(courseId, _showIn('divSemesters'));
}

function _onShowClick() {
    var course = _getEle('ddlCourseClass'), semester = _getEle('ddlSemester');
    var semIds = [], semNames = [], batches = [], branchIds = [], branchNames = [], courseIds = [], courseNames = [];
    for (var i = 1; i < semester.options.length; i++) {
        semIds.push(semester.options[i].value);
        semNames.push(semester.options[i].text);
        if (semester.options[i].title > 0) batches.push(semester.options[i].title);
    }
    if (course.value > 0) {
        var branches = document.createElement('select');
        branches.innerHTML = AjaxGeneral.FillBranchesAndSemesters(course.value).value[0];
        for (var b = 1; b < branches.options.length; b++) {
            branchIds.push(branches.options[b].value);
            branchNames.push(branches.options[b].text);
        }
    }
    for (var c = 2; c < course.options.length; c++) {
        courseIds.push(course.options[c].value);
        courseNames.push(course.options[c].text);
    }
    Examinations_backlogs.ShowStudentsBacklogs(course.value, _selectedText('ddlCourseClass'), semester.value, semIds, semNames,
        branchIds, branchNames, courseIds, courseNames, batches, _showIn('divResult'));
}
