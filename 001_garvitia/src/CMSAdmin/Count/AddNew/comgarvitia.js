// Visit counter of site $#Wid#$: each page view is sent to $#Postfile#$ (op=pagein), and once more
// when the page is left (op=pageout). info is browser^version^language^system^screen^page^referrer.
(function () {
    var post = (typeof draribexjsdomain == "undefined" ? "" : draribexjsdomain) + "$#Postfile#$?wid=$#Wid#$";
    var ua = navigator.userAgent;
    var browsers = [["Edge", /Edge?\/([\d.]+)/], ["Opera", /OPR\/([\d.]+)/], ["Chrome", /Chrome\/([\d.]+)/],
        ["Firefox", /Firefox\/([\d.]+)/], ["Safari", /Version\/([\d.]+).*Safari/], ["IE", /MSIE ([\d.]+)|rv:([\d.]+)\) like Gecko/]];
    var browser = "Other", version = "0", os = "Other", i, m;
    for (i = 0; i < browsers.length; i++) {
        m = ua.match(browsers[i][1]);
        if (m) { browser = browsers[i][0]; version = m[1] || m[2]; break; }
    }
    var systems = [["Windows", /Windows/], ["Android", /Android/], ["iOS", /iPhone|iPad/], ["Mac OS", /Mac OS/], ["Linux", /Linux/]];
    for (i = 0; i < systems.length; i++) {
        if (systems[i][1].test(ua)) { os = systems[i][0]; break; }
    }
    var lang = (navigator.language || navigator.userLanguage || "unknown").toLowerCase();
    var old = document.cookie.match(/(?:^|; )draribexcid=(\d+)/);
    var cid = old ? old[1] : new Date().getTime() + "" + Math.floor(Math.random() * 1000);
    document.cookie = "draribexcid=" + cid + "; path=/; expires=" + new Date(new Date().getTime() + 365 * 86400000).toUTCString();
    var pageID = new Date().getTime() + "" + Math.floor(Math.random() * 1000);
    var info = [browser, version, lang, os, screen.width + "*" + screen.height, location.href, document.referrer].join("^");
    function send(op, more) {
        new Image().src = post + "&op=" + op + "&cid=" + cid + "&currentPageID=" + pageID + more + "&t=" + new Date().getTime();
    }
    send("pagein", "&new=" + (old ? "0" : "1") + "&info=" + encodeURIComponent(info));
    window.onunload = function () { send("pageout", ""); };
})();
