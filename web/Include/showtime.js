// Countdown for sale and auction pages: showtime(id, seconds, showDays).
// Writes the time left (days, hours, minutes, seconds) into the element
// with that id once a second, and "ended" (in Chinese) at 0;
// showDays 1 shows days, otherwise hours run past 24.
// Chinese is \u-escaped: callers load this file with charset gb2312.
function showtime(id, seconds, showDays) {
    var el = document.getElementById(id);
    var t = parseInt(seconds, 10) || 0;
    if (!el) return;
    function tick() {
        if (t <= 0) {
            el.innerHTML = "\u5df2\u7ed3\u675f";
            return;
        }
        var d = Math.floor(t / 86400), h = Math.floor(t % 86400 / 3600);
        var m = Math.floor(t % 3600 / 60), s = t % 60, txt = "";
        if (showDays == 1) {
            if (d > 0) txt = d + "\u5929";
        } else {
            h += d * 24;
        }
        el.innerHTML = txt + h + "\u5c0f\u65f6" + m + "\u5206" + s + "\u79d2";
        t--;
        setTimeout(tick, 1000);
    }
    tick();
}
