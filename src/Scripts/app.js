/* Shared by the views: form posts to the actions, and paged grids of {"Rows": [...], "Total": n}. */
function byId(id) { return document.getElementById(id); }

// Posts data as a form; done gets the answer, parsed when it is JSON.
function post(url, data, done) {
    var x = new XMLHttpRequest(), body = [];
    for (var k in data) body.push(encodeURIComponent(k) + '=' + encodeURIComponent(data[k]));
    x.open('POST', url);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () {
        var r = x.responseText;
        try { r = JSON.parse(r); } catch (e) { }
        if (done) done(r);
    };
    x.send(body.join('&'));
}

// The named fields of a form as an object; fill() puts a row's values back into them.
function read(form) {
    var o = {};
    for (var i = 0; i < form.elements.length; i++) if (form.elements[i].name) o[form.elements[i].name] = form.elements[i].value;
    return o;
}
function fill(form, row) {
    for (var i = 0; i < form.elements.length; i++) {
        var e = form.elements[i];
        if (e.name in row) e.value = row[e.name] == null ? '' : row[e.name];
    }
}

// Adds an option for each item (ID, Name) to a select, after clearing it unless keep is set.
function options(select, list, keep) {
    if (!keep) select.innerHTML = '';
    list.forEach(function (item) { select.add(new Option(item.Name, item.ID)); });
}

function button(parent, text, click) {
    var b = document.createElement('button');
    b.type = 'button';
    b.textContent = text;
    b.onclick = click;
    parent.appendChild(b);
}

// A paged grid in the table with that id; cols are [field or function (row, td), title].
// Extra parameters go in params; a click on a row hands it to onpick.
function Grid(id, url, cols, onpick) {
    this.table = byId(id);
    this.url = url;
    this.cols = cols;
    this.onpick = onpick;
    this.page = 1;
    this.pagesize = 10;
    this.sortorder = 'asc';
    this.params = {};
    this.pager = document.createElement('div');
    this.table.parentNode.insertBefore(this.pager, this.table.nextSibling);
}
Grid.prototype.load = function (page) {
    var g = this, data = { page: page || g.page, pagesize: g.pagesize, sortorder: g.sortorder };
    for (var k in g.params) data[k] = g.params[k];
    g.page = data.page;
    post(g.url, data, function (r) {
        g.rows = r.Rows;
        g.table.innerHTML = '<tr><th></th>' + g.cols.map(function (c) { return '<th>' + c[1] + '</th>'; }).join('') + '</tr>';
        r.Rows.forEach(function (row) {
            var tr = g.table.insertRow();
            tr.insertCell().innerHTML = '<input type="checkbox">';
            g.cols.forEach(function (c) {
                var td = tr.insertCell();
                if (typeof c[0] == 'function') c[0](row, td);
                else td.textContent = row[c[0]] == null ? '' : row[c[0]];
            });
            tr.onclick = function (e) { if (g.onpick && e.target.type != 'checkbox') g.onpick(row); };
        });
        var pages = Math.max(1, Math.ceil(r.Total / g.pagesize));
        g.pager.textContent = '共 ' + r.Total + ' 条，第 ' + g.page + '/' + pages + ' 页 ';
        button(g.pager, '上一页', function () { if (g.page > 1) g.load(g.page - 1); });
        button(g.pager, '下一页', function () { if (g.page < pages) g.load(g.page + 1); });
        button(g.pager, g.sortorder == 'asc' ? '降序' : '升序', function () {
            g.sortorder = g.sortorder == 'asc' ? 'desc' : 'asc';
            g.load(1);
        });
    });
};

// Posts the ticked rows as JSON under name to a delete action, then reloads.
Grid.prototype.remove = function (url, name, then) {
    var boxes = this.table.querySelectorAll('input[type=checkbox]'), data = {};
    data[name] = JSON.stringify(this.rows.filter(function (row, i) { return boxes[i].checked; }));
    var g = this;
    post(url, data, then || function () { g.load(); });
};

// The over- or under-stocked devices from url, each with its max and min from Statistics/Storage.
function warnGrid(url) {
    new Grid('list', url, [['Name', '名称'], ['Mode', '型号'], ['Brand', '品牌'], ['Num', '库存'],
        [function (row, td) {
            post('/Statistics/Storage?deviceID=' + row.ID, {}, function (r) { td.textContent = r.Max + ' / ' + r.Min; });
        }, '最大 / 最小库存']]).load();
}
