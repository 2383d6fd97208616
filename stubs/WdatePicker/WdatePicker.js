// Stand-in for the third-party date picker WdatePicker (its WdatePicker.js, which no package registry here serves),
// served at /WdatePicker/WdatePicker.js (start.sh's nginx). The date boxes of the DatePicker controls and of
// UIHelper.SetCalendarToWebControl are read-only and call WdatePicker() on click; as the shared calendar(box) prompt
// (Javascripts/calendar.js) does, it asks for the date in the box's format (its option dateFmt, else yyyy-MM-dd), the
// box's date or today's offered, and puts the answer into the clicked box (option el: the box or its id).
function WdatePicker(options) {
    options = options || {};
    var box = options.el || (window.event && (window.event.srcElement || window.event.target));
    if (typeof box == 'string') box = document.getElementById(box);
    if (!box || box.calendarOpen) return;
    box.calendarOpen = true;
    var format = options.dateFmt || 'yyyy-MM-dd', d = new Date();
    var today = format.replace(/yyyy/, d.getFullYear()).replace(/MM/, ('0' + (d.getMonth() + 1)).slice(-2))
        .replace(/M/, d.getMonth() + 1).replace(/dd/, ('0' + d.getDate()).slice(-2)).replace(/d/, d.getDate());
    var value = window.prompt(format, box.value || today);
    if (value != null) box.value = value;
    window.setTimeout(function () { box.calendarOpen = false; }, 500);
}
