// Shared client helpers that the pages and the HTML their Ajax methods return call.

function _getEle(id) {
    return document.getElementById(id);
}

// Hides the overlay (or other element) shown while a page loads or waits.
function _updateups(id) {
    var ele = _getEle(id);
    if (ele != null) ele.style.display = 'none';
}

function _showStatusMessage(text) {
    var ele = _getEle('divStatusMessage');
    if (ele != null) ele.innerHTML = text;
    else alert(text);
}

// True when value is an integer greater than min; otherwise it asks for the named field.
function _intValidate(value, label, min) {
    var n = parseInt(value, 10);
    if (isNaN(n) || n <= min) {
        _showStatusMessage('Please select ' + label);
        return false;
    }
    return true;
}

// The usual Ajax callback: the returned HTML goes into tblReport, an error into the status line.
function _callbackSuccess(response) {
    if (response.error == null) {
        _showStatusMessage('');
        _getEle('tblReport').innerHTML = response.value;
    }
    else {
        _showStatusMessage(response.error.Message);
    }
}

// An Ajax callback that puts the returned HTML into the element, or shows the error.
function _showIn(id) {
    return function (response) {
        if (response.error == null) _getEle(id).innerHTML = response.value;
        else _callbackError(response);
    };
}

function _callbackError(response) {
    _showStatusMessage(response.error != null ? response.error.Message : 'Request failed');
}

// Lets only digits through a keypress.
function validate(event) {
    var key = event.which || event.keyCode;
    if (key > 31 && (key < 48 || key > 57)) {
        if (event.preventDefault) event.preventDefault();
        event.returnValue = false;
        return false;
    }
    return true;
}

// Sets the check box in column colIndex of every row of the table to the header box's state.
function OnClickHeaderCheckBox(tableId, colIndex, chk) {
    var rows = _getEle(tableId).rows;
    for (var i = 1; i < rows.length; i++) {
        var box = rows[i].cells[colIndex].getElementsByTagName('input')[0];
        if (box != null && box.checked != chk.checked) box.click();
    }
}

// The pages run inside the portal's frame: fit the frame to the page's height.
function ResizeIFrame() {
    if (window.frameElement != null)
        window.frameElement.style.height = document.body.scrollHeight + 'px';
}

// Print button of General.AppendUtilityButtons: prints the report in tblReport.
function _onPrintClick() {
    var win = window.open('', 'PrintWindow');
    win.document.write('<html><head><title>' + document.title + '</title></head><body>'
        + _getEle('tblReport').innerHTML + '</body></html>');
    win.document.close();
    win.print();
    win.close();
    return false;
}

// Uploads the workbook chosen in the file input to the site's TempPhotos folder; returns its stored name, or null.
function _uploadWorkbook(inputId) {
    var input = _getEle(inputId);
    if (input.files.length == 0) {
        _showStatusMessage('Please choose the workbook');
        return null;
    }
    var form = new FormData(), request = new XMLHttpRequest();
    form.append('workbook', input.files[0]);
    request.open('POST', '../UploadFile.ashx', false);
    request.send(form);
    return request.status == 200 ? request.responseText : null;
}
