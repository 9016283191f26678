#!/usr/bin/env bash
# Stops the nginx and fastcgi-mono-server4 that scripts/start.sh started (PostgreSQL keeps running).
run=${RUN_DIR:-/tmp/cap_web_run}
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null
if [ -f "$run/fastcgi.pid" ]; then
  pid=$(cat "$run/fastcgi.pid")
  kill "$pid" 2>/dev/null
  for i in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
  kill -9 "$pid" 2>/dev/null
fi
rm -f "$run/nginx.pid" "$run/fastcgi.pid"
exit 0
