#!/usr/bin/env bash
# Stops the site that start.sh started (PostgreSQL keeps running).
. "$(dirname "$0")/config.sh"
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop
[ -f "$RUN/mono.pid" ] && kill "$(cat "$RUN/mono.pid")" 2>/dev/null
rm -f "$RUN/mono.pid"
true
