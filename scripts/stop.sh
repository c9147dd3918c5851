#!/usr/bin/env bash
# Stops the site that start.sh started (PostgreSQL keeps running).
. "$(dirname "$0")/config.sh"
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop
if [ -f "$RUN/mono.pid" ]; then
    pid=$(cat "$RUN/mono.pid")
    kill "$pid" 2>/dev/null
    for i in $(seq 1 30); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    kill -9 "$pid" 2>/dev/null
    rm -f "$RUN/mono.pid"
fi
true
