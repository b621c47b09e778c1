#!/bin/bash
# Builds both sites, starts MariaDB with the schema and serves the sites through fastcgi-mono-server4 behind nginx on loopback.
# "bash start.sh stop" stops the sites.
cd "$(dirname "$0")" && root=$PWD && mkdir -p run
[ -f run/pids ] && kill $(cat run/pids) 2>/dev/null && rm run/pids
[ "$1" = stop ] && exit
set -e
for site in VisualInsightUp PDF_Sample; do dotnet build -v q -nologo src/$site > run/build.log; done
service mariadb start > /dev/null
mariadb < schema.sql
servers=""
site() { # name, address, fastcgi port
    fastcgi-mono-server4 /applications=/:$root/src/$1 /socket=tcp:127.0.0.1:$3 > run/$1.log 2>&1 &
    echo $! >> run/pids
    servers+="server { listen $2; root $root/src/$1; location / { fastcgi_pass 127.0.0.1:$3; include /etc/nginx/fastcgi_params;
        fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO \"\"; } }"
}
site VisualInsightUp localhost:54808 9008
site PDF_Sample localhost:54809 9009
echo "pid $root/run/nginx.pid; error_log $root/run/nginx.log; events {} http { access_log off; $servers }" > run/nginx.conf
nginx -c $root/run/nginx.conf
cat run/nginx.pid >> run/pids
for url in http://localhost:54808/expired.aspx http://localhost:54809/HtmlTemplateTest.aspx; do
    until curl -sf -o /dev/null $url; do sleep 1; done
done
echo "VisualInsightUp: http://localhost:54808/login.aspx"
echo "PDF_Sample: http://localhost:54809/HtmlTemplateTest.aspx"
