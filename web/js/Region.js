// 国家、省 (直辖市)、城市三个下拉框 (ddlCountry, ddlProvince, ddlCity) 的页面函数：选定一级后向 AutoCompleteAsyn
// 取下一级的列表 (getprovinces, getcities) 填入下一个下拉框，再把选定的值记入隐藏栏位 (hdnCountry, hdnProvince, hdnCity)
function regionFill(type, words, selectId) {
    if (words == "") { document.getElementById(selectId).options.length = 0; return; }   // 未选上一级 (如省)：不向服务器取，下一级留空
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "../AutoCompleteAsyn.aspx?type=" + type + "&words=" + encodeURIComponent(words), false);
    xhr.send(null);
    var select = document.getElementById(selectId);
    select.options.length = 0;
    var data = xhr.status == 200 && xhr.responseText != "" ? JSON.parse(xhr.responseText).data : [];
    for (var i = 0; i < data.length; i++) select.options.add(new Option(data[i].text, data[i].itemid));
}
function changeCountry() {
    document.getElementById('hdnCountry').value = document.getElementById('ddlCountry').value;
    regionFill("getprovinces", document.getElementById('ddlCountry').value, 'ddlProvince');
    changeProvince();
}
function changeProvince() {
    document.getElementById('hdnProvince').value = document.getElementById('ddlProvince').value;
    regionFill("getcities", document.getElementById('ddlProvince').value, 'ddlCity');
    changeCity();
}
function changeCity() { document.getElementById('hdnCity').value = document.getElementById('ddlCity').value; }
// 服务器未填省、城市列表的页面 (新建客户)：载入时按隐藏栏位的值取两级列表并选定
window.addEventListener("load", function () {
    var province = document.getElementById('ddlProvince');
    if (!province || province.options.length > 0) return;
    regionFill("getprovinces", document.getElementById('hdnCountry').value, 'ddlProvince');
    province.value = document.getElementById('hdnProvince').value;
    regionFill("getcities", province.value, 'ddlCity');
    document.getElementById('ddlCity').value = document.getElementById('hdnCity').value;
});
