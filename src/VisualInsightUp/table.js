// Shows the JSON rows of a hidden field as a table.
function table(id) {
    var rows = JSON.parse(document.getElementById(id).value || '[]'), t = document.createElement('table');
    rows.forEach(function (row, i) {
        if (i == 0) t.insertRow().innerHTML = '<th>' + Object.keys(row).join('</th><th>') + '</th>';
        var tr = t.insertRow();
        Object.keys(row).forEach(function (k) { tr.insertCell().textContent = row[k]; });
    });
    document.body.appendChild(t);
}
