#!/usr/bin/env bash
# Starts PostgreSQL and the site (Mono's fastcgi server behind nginx) on 127.0.0.1.
set -e
. "$(dirname "$0")/config.sh"
"$ROOT/scripts/db.sh"
"$ROOT/scripts/stop.sh" 2>/dev/null || true
mkdir -p "$RUN"
sed -e "s|@PORT@|$PORT|; s|@FASTCGI_PORT@|$FASTCGI_PORT|; s|@RUN@|$RUN|g; s|@ROOT@|$ROOT|" "$ROOT/scripts/nginx.conf" > "$RUN/nginx.conf"
cd "$ROOT/src"
nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/mono.log" 2>&1 &
echo $! > "$RUN/mono.pid"
nginx -c "$RUN/nginx.conf" -p "$RUN"
# The first request compiles App_Code; wait for it.
for i in $(seq 1 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/Admin/agents.aspx" && break
    sleep 1
done
echo "CAP admin is at http://127.0.0.1:$PORT/Admin/newsandevents.aspx"
