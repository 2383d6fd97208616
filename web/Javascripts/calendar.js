// calendar(box): the date box's picker that the pages' code opens on click or focus (calendar() takes the box
// that raised the event): the WdatePicker stand-in (/WdatePicker/WdatePicker.js, loaded here) in its default format
// yyyy-MM-dd, which puts a date (or nothing) into the box and leaves the box as it was on any other answer.
document.write('<script type="text/javascript" src="/WdatePicker/WdatePicker.js"></script>');
function calendar(box) {
    WdatePicker({ el: box || window.event.srcElement || window.event.target });
}
