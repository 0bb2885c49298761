#!/bin/bash
# Builds the site, makes missing databases from their .sql and serves the site on 127.0.0.1:PORT (default 8080)
# through nginx and fastcgi-mono-server4, in the foreground.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${1:-8080}
dotnet build src/AlarmCitizen.csproj -nologo -v q
for SQL in src/App_Data/*.sql; do
    [ -f "${SQL%.sql}.mdb" ] || sqlite3 "${SQL%.sql}.mdb" < "$SQL"
done
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
$([ "$(id -u)" = 0 ] && echo "user root;")
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    server {
        listen 127.0.0.1:$PORT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME $ROOT/src\$fastcgi_script_name;
            fastcgi_pass unix:$RUN/fcgi.sock;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:$ROOT/src/,/link2gov:$ROOT/stubs/link2gov/ /socket=unix:$RUN/fcgi.sock &
FCGI=$!
trap 'kill $FCGI $NGINX 2>/dev/null; rm -rf "$RUN"' EXIT
trap 'exit' INT TERM
nginx -c "$RUN/nginx.conf" &
NGINX=$!
wait $NGINX
