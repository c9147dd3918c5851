// Helpers shared by the pages' scripts.

// Shows message in a small box with the given id (made on first use) that OK closes.
function ShowModalPopup(id, message) {
    var popup = document.getElementById(id);
    if (!popup) {
        popup = document.createElement("div");
        popup.id = id;
        popup.className = "modalPopup";
        document.body.appendChild(popup);
    }
    popup.innerHTML = "<div class='popupMessage'>" + message + "</div><input type='button' value='OK' class='buttonStyle' onclick=\"CloseModalPopup('" + id + "')\" />";
    popup.style.display = "block";
}

function CloseModalPopup(id) {
    var popup = document.getElementById(id);
    if (popup) popup.style.display = "none";
}

// Today's date in India (UTC+5:30, as General.ConvertUTCTimeToIndianTime on the server) as dd/MM/yyyy.
function Today() {
    var d = new Date(Date.now() + 5.5 * 3600000);
    return ("0" + d.getUTCDate()).slice(-2) + "/" + ("0" + (d.getUTCMonth() + 1)).slice(-2) + "/" + d.getUTCFullYear();
}

// onkeypress of a text box: no more typing once it holds max characters.
function maxlengthfortxt(max) {
    var box = window.event && window.event.target;
    return !box || box.value.length < max;
}

function RemoveAllFromDropDown(select) {
    if (select) select.options.length = 0;
}

// Prints the report in the element with the given id.
function PrintReport(id) {
    var report = window.open("", "_blank");
    report.document.write(document.getElementById(id).outerHTML);
    report.document.close();
    report.print();
}

// Ticks or clears the checkbox in column col of every row of the table, as the header's checkbox is.
function OnClickHeaderCheckBox(tableId, col, header) {
    var rows = document.getElementById(tableId).rows;
    for (var i = 1; i < rows.length; i++) {
        var box = rows[i].cells.length > col ? rows[i].cells[col].getElementsByTagName("input")[0] : null;
        if (box && box.type == "checkbox") box.checked = header.checked;
    }
}

// Fits the frame that holds this page, if any, to its content.
function ResizeIFrame() {
    if (window.frameElement) window.frameElement.style.height = document.body.scrollHeight + "px";
}

// onkeypress of a number box: digits only.
function validate(event) {
    var key = event.which || event.keyCode;
    if (key >= 32 && (key < 48 || key > 57)) event.preventDefault();
}

// Date picker of the calendar images: the browser's own, whose choice goes into input as dd/MM/yyyy.
var Pop = {
    PopCalendar: function (input) {
        var picker = document.createElement("input");
        picker.type = "date";
        picker.style.position = "absolute";
        picker.style.opacity = 0;
        input.parentNode.appendChild(picker);
        picker.onchange = function () {
            var parts = picker.value.split("-");
            input.value = parts[2] + "/" + parts[1] + "/" + parts[0];
            picker.parentNode.removeChild(picker);
        };
        picker.showPicker();
    }
};
