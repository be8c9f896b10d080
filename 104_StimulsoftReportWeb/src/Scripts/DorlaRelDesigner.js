// The client of the web designer (DorlaRelDesigner): a plain stand-in, as no part holds the designer's client.
// It shows the template that the server sends (GetReport) as text to edit, saves it (SaveReport) and previews it
// (PreviewReport: the rendered pages as HTML).

function stiDesignerRequest(url, action, template, done) {
    var request = new XMLHttpRequest();
    request.open("POST", url + "&dorlarel_action=" + action, true);
    request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    request.onload = function () { done(request.responseText); };
    var body = template != null ? "dorlarel_report=" + encodeURIComponent(btoa(unescape(encodeURIComponent(template)))) : "";
    request.send(body);
}

function stiDesignerTemplate(containerXml) {
    var doc = new DOMParser().parseFromString(containerXml, "text/xml");
    var node = doc.getElementsByTagName("ReportTemplate")[0];
    return node && node.firstElementChild ? new XMLSerializer().serializeToString(node.firstElementChild) : "";
}

function stiDesignerInit(id, url, timeout) {
    var host = document.getElementById(id);
    if (!host) return;
    host.innerHTML = "<div><button type='button' data-action='save'>Save</button> " +
        "<button type='button' data-action='preview'>Preview</button> <span class='stiDesignerStatus'></span></div>" +
        "<textarea style='width:100%;height:400px'></textarea><div class='stiDesignerPreview'></div>";
    var text = host.getElementsByTagName("textarea")[0];
    var status = host.getElementsByClassName("stiDesignerStatus")[0];
    var preview = host.getElementsByClassName("stiDesignerPreview")[0];

    stiDesignerRequest(url, "GetReport", null, function (answer) { text.value = stiDesignerTemplate(answer); });

    host.querySelector("[data-action='save']").onclick = function () {
        stiDesignerRequest(url, "SaveReport", text.value, function (answer) {
            var error = new DOMParser().parseFromString(answer, "text/xml").getElementsByTagName("ErrorString")[0];
            status.textContent = error && error.textContent != "-1" ? error.textContent : "Saved";
        });
    };

    host.querySelector("[data-action='preview']").onclick = function () {
        stiDesignerRequest(url, "PreviewReport", text.value, function (answer) {
            var data = JSON.parse(answer);
            preview.innerHTML = data.pagesArray ? data.pagesArray.join("") : answer;
        });
    };
}
