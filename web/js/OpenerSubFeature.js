// 日程 (CalendarList) 与计划或任务 (PlanOrTaskGeneral) 的新增、修改按钮：在对话窗口打开新增或修改页，关闭后
// 返回 true，按钮回传，服务器重新列出。没有模态对话窗口的浏览器在新窗口打开，不回传。
function OpenerSubFeature(url, width, height) {
    if (window.showModalDialog) {
        window.showModalDialog(url, window, 'dialogWidth:' + width + 'px;dialogHeight:' + height + 'px;scroll:0');
        return true;
    }
    window.open(url, '_blank', 'width=' + width + ',height=' + height);
    return false;
}
