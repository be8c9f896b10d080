// The client of the mobile designer (StiMobileDesigner): a plain stand-in, as no part holds the designer's client.
// It shows the template that the server sends (OpenReport) as text to edit and saves it (SaveReport).

function stiMobileDesignerInit(id, url) {
    var designer = document.getElementById(id);
    if (!designer) return;
    var host = document.createElement("div");
    host.innerHTML = "<div><button type='button'>Save</button> <span></span></div><textarea style='width:100%;height:400px'></textarea>";
    designer.appendChild(host);
    var text = host.getElementsByTagName("textarea")[0];
    var status = host.getElementsByTagName("span")[0];

    var open = new XMLHttpRequest();
    open.open("GET", url + "&stimulsoft_action=OpenReport", true);
    open.onload = function () { text.value = open.responseText; };
    open.send();

    host.getElementsByTagName("button")[0].onclick = function () {
        var save = new XMLHttpRequest();
        save.open("POST", url + "&stimulsoft_action=SaveReport", true);
        save.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        save.onload = function () { status.textContent = save.responseText.indexOf("ServerError:") == 0 ? save.responseText.substring(12) : "Saved"; };
        save.send("stimulsoft_report=" + encodeURIComponent(btoa(unescape(encodeURIComponent(text.value)))));
    };
}
