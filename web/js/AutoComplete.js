// 自动匹配文本框 (AutoCompleteAsyn.SetAttribute…：客户、员工、产品等名称框) 的页面函数。输入时 (showdata) 向
// AutoCompleteAsyn 取以所输文字开头的项 (type 为取项函数名，如 GetCustName)，列在框下；点选，或上下键再回车选定后，
// 文本框填名称、隐藏栏位填其键值。离开文本框 (CheckData) 时文字若有改变，按检查函数 (如 CheckCustData) 取该名称的
// 键值填入隐藏栏位，取不到时清空 Do 所列的栏位 ('id1','id2',…)。
var autoList = null, autoItems = [], autoIndex = -1;
function autoGet(type, words, condition) {
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "../AutoCompleteAsyn.aspx?type=" + type + "&words=" + encodeURIComponent(words) + "&condition=" + encodeURIComponent(condition), false);
    xhr.send(null);
    // 回答是脚本字面值 ({"data":[{"itemid":…,"text":…}]} 或 ({value:"…"}))，引号以 \ 转义
    return xhr.status == 200 && xhr.responseText != "" ? new Function("return " + xhr.responseText)() : null;
}
// 不让浏览器自己的输入记录盖住匹配列表
function setcomplete(box) { box.setAttribute("autocomplete", "off"); }
// 记下进入文本框时的文字，离开时文字未改则不再检查
function remerbervalue(box) { box.oldValue = box.value; }
// 回车不提交表单，只选定列表中的项
function forbidentre() {
    var e = window.event;
    if (!e || e.keyCode != 13) return;
    e.preventDefault();
    if (autoIndex >= 0) autoItems[autoIndex].onmousedown();
}
function autoClose() {
    if (autoList) autoList.parentNode.removeChild(autoList);
    autoList = null; autoItems = []; autoIndex = -1;
}
function autoMark(index) {
    for (var i = 0; i < autoItems.length; i++) autoItems[i].style.background = i == index ? "#cde" : "";
    autoIndex = index;
}
function autoValidate(validator) {
    if (validator && typeof ValidatorValidate == "function") ValidatorValidate(validator);
}
function showdata(box, hidden, validator, P, type, filter, startIdx) {
    var key = window.event ? window.event.keyCode : 0;
    if (key == 38 || key == 40) {
        if (autoItems.length > 0) autoMark((autoIndex + (key == 40 ? 1 : autoItems.length - 1)) % autoItems.length);
        return;
    }
    if (box.value == box.autoText) return;
    box.autoText = box.value;
    if (hidden) hidden.value = "";
    autoClose();
    if (box.value.replace(/\s+$/, "") == "") return;
    // filter 为 {type:…} 形式时是页面脚本的条件对象，不作为条件送出
    var result = autoGet(type, box.value, filter.charAt(0) == "{" ? "" : filter);
    if (!result || !result.data) return;
    var rect = box.getBoundingClientRect();
    autoList = document.createElement("div");
    autoList.style.cssText = "position:absolute;z-index:1000;background:#fff;border:1px solid #999;cursor:default;left:"
        + (rect.left + window.pageXOffset) + "px;top:" + (rect.bottom + window.pageYOffset) + "px";
    for (var i = 0; i < result.data.length; i++) {
        var item = document.createElement("div");
        item.appendChild(document.createTextNode(result.data[i].text));
        item.onmouseover = (function (index) { return function () { autoMark(index); }; })(i);
        // mousedown 先于文本框的 blur：选定的项不再被 CheckData 按名称重查
        item.onmousedown = (function (data) {
            return function () {
                box.value = box.autoText = box.oldValue = data.text;
                if (hidden) hidden.value = data.itemid;
                autoClose();
                autoValidate(validator);
            };
        })(result.data[i]);
        autoItems.push(item);
        autoList.appendChild(item);
    }
    document.body.appendChild(autoList);
}
function CheckData(box, type, Do, hiddenId, validator, P) {
    autoClose();
    if (box.value == box.oldValue) return;
    box.oldValue = box.autoText = box.value;
    var result = box.value.replace(/\s+$/, "") == "" ? null : autoGet(type, box.value, "");
    var value = result && result.value ? result.value : "";
    var hidden = document.getElementById(hiddenId);
    if (hidden) hidden.value = value;
    if (value == "") {
        var ids = Do.match(/'[^']*'/g) || [];
        for (var i = 0; i < ids.length; i++) {
            var field = document.getElementById(ids[i].replace(/'/g, ""));
            if (field && field.tagName == "SELECT") field.options.length = 0;
            else if (field) field.value = "";
        }
    }
    autoValidate(validator);
}
document.addEventListener("mousedown", function (e) { if (autoList && !autoList.contains(e.target)) autoClose(); });
// 属性脚本以名称引用隐藏栏位和验证控件；服务器没有输出的控件 (如 Mono 下验证通过、不用客户端脚本的验证控件) 补为 null，
// 在第一次取得焦点前 (页面脚本载入时 select() 再 blur() 文本框) 即补上
function autoDeclare() {
    var boxes = document.querySelectorAll("input[onkeyup^='showdata(']");
    for (var i = 0; i < boxes.length; i++) {
        var args = boxes[i].getAttribute("onkeyup").split(",");
        for (var j = 1; j <= 2; j++) if (/^\w+$/.test(args[j]) && !(args[j] in window)) window[args[j]] = null;
    }
}
document.addEventListener("focusin", autoDeclare, true);
document.addEventListener("DOMContentLoaded", autoDeclare);
