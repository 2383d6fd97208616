// calendar(box): the date box's picker that the pages' code opens on click or focus (calendar() takes the box
// that raised the event). It asks for the date (yyyy-MM-dd, today's when the box is empty) and puts it into the box.
function calendar(box) {
    box = box || window.event.srcElement || window.event.target;
    if (box.calendarOpen) return;
    box.calendarOpen = true;
    var d = new Date();
    var today = d.getFullYear() + "-" + ("0" + (d.getMonth() + 1)).slice(-2) + "-" + ("0" + d.getDate()).slice(-2);
    var value = window.prompt("yyyy-MM-dd", box.value || today);
    if (value != null) box.value = value;
    window.setTimeout(function () { box.calendarOpen = false; }, 500);
}
