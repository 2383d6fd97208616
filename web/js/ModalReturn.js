// 选择窗口 (PageBase.ShowModalDialogClientReturn…) 带回值的页面函数：按钮的 onclick 打开选择页，选择页以
// window.returnValue = "值1|值2|…" 返回，按顺序填入 '|' 分隔的控件ID (同一ID出现多次时留下最后一个值)，不回传。
// 关闭窗口未选择时不动；选择页把所选留在 Session 并返回 true 时回传，由服务器读取 (同 ShowModalDialog2)。
function GetReturnVal(ids, returnValue) {
    if (typeof returnValue != 'string') return returnValue == true;
    var values = returnValue.split('|'), controls = ids.split('|');
    for (var i = 0; i < controls.length && i < values.length; i++) {
        var control = document.getElementById(controls[i]);
        if (control) control.value = values[i];
    }
    return false;
}
// 同上，并让提示 (tipsId：该栏位的必填验证控件) 与带回的值同步：栏位有了值，提示 (如保存时未选而显示的 *) 隐藏；
// 页面有客户端验证时按验证控件自己的显示方式隐藏
function GetReturnVal_NeedTips(ids, tipsId, returnValue) {
    var result = GetReturnVal(ids, returnValue);
    var tips = document.getElementById(tipsId);
    if (typeof returnValue == 'string' && tips) {
        tips.isvalid = true;
        if (typeof ValidatorUpdateDisplay == 'function') ValidatorUpdateDisplay(tips, true);
        else tips.style.display = 'none';
    }
    return result;
}
// 订单产品 (SalesBehavior/OrderProduct)：同上，再按带回的产品类别 (第7个值) 选定 ddlProType，
// 服务类产品 (2) 显示服务起止日期 (serial1, serial2)，其他隐藏
function GetReturnValForOrderProduct(ids, returnValue) {
    var result = GetReturnVal(ids, returnValue);
    if (typeof returnValue == 'string') {
        var type = returnValue.split('|')[6];
        document.getElementById('ddlProType').value = type;
        document.getElementById('serial1').style.display = type == '2' ? '' : 'none';
        document.getElementById('serial2').style.display = type == '2' ? '' : 'none';
    }
    return result;
}
