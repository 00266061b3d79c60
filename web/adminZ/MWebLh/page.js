// Reloads the page with one query parameter changed (page number, sort field or order).
function go_query(name, value) {
  var q = location.search.replace(/^\?/, '').split('&').filter(function (s) { return s && s.split('=')[0] != name; });
  q.push(name + '=' + encodeURIComponent(value));
  location.search = '?' + q.join('&');
}
