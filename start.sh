#!/usr/bin/env bash
# Builds the site and serves src/ on 127.0.0.1:$CALENDAR_PORT (default 8080) with fastcgi-mono-server4 behind nginx.
# Ending this command ends both servers.
set -eu
cd "$(dirname "$0")"
port=${CALENDAR_PORT:-8080}
dotnet build src/Tester/Tester.csproj -nologo -v q
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
cat > "$run/nginx.conf" <<CONF
user $(id -un);
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$run/fastcgi.sock;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=unix /filename="$run/fastcgi.sock" &
nginx -c "$run/nginx.conf" -g 'daemon off;' &
echo "http://127.0.0.1:$port/Tester/CalendarTester.aspx"
wait
