#!/usr/bin/env bash
# Stops the nginx and fastcgi-mono-server4 that scripts/start.sh started (PostgreSQL keeps running).
run=${RUN_DIR:-/tmp/cap_web_run}
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null
rm -f "$run/nginx.pid" "$run/fastcgi.pid"
exit 0
