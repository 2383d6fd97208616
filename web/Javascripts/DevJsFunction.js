// 问卷页面 (CreateHtml 生成于 CustomerServiceCenter/Files/) 所载的脚本。
// 提交 (ValidateMustFill)：必答题 (ids 为以逗号分隔的题号) 都已作答才把表单交给 Result.aspx 保存答案。
function ValidateMustFill(ids) {
    var list = ids.split(",");
    for (var i = 0; i < list.length; i++) {
        if (list[i] == "") continue;
        var items = document.getElementsByName(list[i]), answered = false;
        for (var j = 0; j < items.length; j++) {
            if (items[j].type == "radio" || items[j].type == "checkbox" ? items[j].checked : items[j].value.replace(/^\s+|\s+$/g, "") != "") answered = true;
        }
        if (!answered) {
            alert("\u8bf7\u56de\u7b54\u5fc5\u7b54\u9898\uff01");   // 请回答必答题！
            if (items.length > 0) items[0].focus();
            return;
        }
    }
    document.forms[0].submit();
}
// 答卷查看 (ViewCustAnswer)：把客户的答案 (题号、值、Qchoise 选项序号或 Qtext 文字) 填回题目；多选的答案为以逗号分隔的序号。
function FillDataToItems(id, value, type) {
    var items = document.getElementsByName(id);
    for (var i = 0; i < items.length; i++) {
        if (items[i].type == "radio" || items[i].type == "checkbox") {
            if (("," + value + ",").indexOf("," + items[i].value + ",") >= 0) items[i].checked = true;
        }
        else items[i].value = value;
    }
}
