#!/usr/bin/env bash
# Starts the back office: builds it if needed, makes the database from db/schema.sql when it is
# missing, and serves the site on 127.0.0.1:$PORT (default 8080) through nginx and
# fastcgi-mono-server4 (on $FCGI_PORT, default PORT+1000). WEB_ROOT serves a copy of web/.
set -e
here=$(cd "$(dirname "$0")" && pwd)
web=${WEB_ROOT:-$here/web}
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-$((port + 1000))}
[ -f "$web/bin/BackOffice.dll" ] || dotnet build "$here/BackOffice.csproj" -nologo -v q
mkdir -p "$web/App_Data"
[ -f "$web/App_Data/backoffice.db" ] || sqlite3 "$web/App_Data/backoffice.db" < "$here/db/schema.sql"
run=$(mktemp -d)
sed "s#@PORT@#$port#; s#@FCGI_PORT@#$fcgi_port#; s#@RUN@#$run#; s#@WEB@#$web#" "$here/nginx.conf" > "$run/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$fcgi_port /printlog=False &
nginx -c "$run/nginx.conf" -g 'daemon off;' &
echo "serving $web on http://127.0.0.1:$port/"
wait
