// 商品分类联动：RetPinpai.aspx?state=<上级分类> 返回下级分类（XML），填入下一级选择框
function load(id, target, level) {
  var next = { DropDownList2: 'Select1', Select1: 'Select2' };
  var sel = document.getElementById(target);
  for (var t = target; t; t = next[t]) { var s = document.getElementById(t); if (s) s.options.length = 1; }
  if (!sel || !id || id == '0') return;
  var x = new XMLHttpRequest();
  x.open('GET', 'RetPinpai.aspx?state=' + id, false);
  if (x.overrideMimeType) x.overrideMimeType('text/xml');
  x.send(null);
  var rows = x.responseXML ? x.responseXML.getElementsByTagName('Table') : [];
  for (var i = 0; i < rows.length; i++) {
    var v = {};
    for (var c = rows[i].firstChild; c; c = c.nextSibling) if (c.nodeType == 1) v[c.nodeName.toLowerCase()] = c.textContent;
    sel.options.add(new Option(v.yx_classname, v.yx_id));
  }
}
