#!/usr/bin/env bash
# Starts the examinations site on http://127.0.0.1:${PORT:-8080}/ : installs what is missing, starts PostgreSQL,
# creates and loads the database when it is empty, builds Bin when missing, then runs fastcgi-mono-server4
# behind nginx. FRESH_DB=1 drops and reloads the database first. scripts/stop.sh stops the site.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
site=$root/src/Cap_Web
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-9123}
run=${RUN_DIR:-/tmp/cap_web_run}
export DEBIAN_FRONTEND=noninteractive

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v mcs >/dev/null \
   || ! command -v pg_ctlcluster >/dev/null; then
  apt-get update -qq
  apt-get install -y -qq mono-devel mono-fastcgi-server4 nginx-light postgresql-15 >/dev/null
fi

pg_ctlcluster 15 main start >/dev/null 2>&1 || true
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
psql_admin() { su postgres -c "psql -q -v ON_ERROR_STOP=1 $*"; }
if [ "${FRESH_DB:-0}" = 1 ]; then
  psql_admin "-c 'set client_min_messages=warning' -c 'drop database if exists cap with (force)'"
fi
psql_admin "-tAc \"select 1 from pg_roles where rolname='cap'\"" | grep -q 1 \
  || psql_admin "-c \"create role cap login password 'cap'\""
psql_admin "-tAc \"select 1 from pg_database where datname='cap'\"" | grep -q 1 \
  || psql_admin "-c 'create database cap owner cap'"
if [ -z "$(PGPASSWORD=cap psql -h 127.0.0.1 -U cap -d cap -tAc "select to_regclass('tblcourses')")" ]; then
  for f in schema.sql sampledata.sql; do
    PGPASSWORD=cap psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U cap -d cap -f "$site/App_Data/$f" >/dev/null
  done
fi

[ -f "$site/Bin/Cap_Web.Stubs.dll" ] && [ -f "$site/Scripts/jsDatePick.min.1.3.js" ] || dotnet build "$root/Cap_Web.csproj" -nologo -v q

mkdir -p "$run" "$site/TempPhotos"
"$root/scripts/stop.sh" >/dev/null 2>&1 || true
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      fastcgi_pass 127.0.0.1:$fcgi_port;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi_port \
  > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"

for i in $(seq 120); do
  curl -sf -o /dev/null "http://127.0.0.1:$port/Styles/cap.css" && break
  sleep 1
done
echo "Site: http://127.0.0.1:$port/"
for page in "$site"/Examinations/*.aspx; do
  echo "  http://127.0.0.1:$port/Examinations/$(basename "$page")"
done
