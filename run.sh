#!/usr/bin/env bash
# ./run.sh start | stop | test
#   start: installs what is missing, starts PostgreSQL, makes the role, database and tables, builds
#          the site and serves it with fastcgi-mono-server4 behind nginx on http://127.0.0.1:$PORT.
#   stop:  stops the site (PostgreSQL stays up).
#   test:  start, run the tests in tests/ against the site, stop.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
RUN=${RUN_DIR:-/tmp/device_admin_run}
DB=device_admin   # role, password and database; the same as the connection string in src/Web.config

install() {
  command -v mono >/dev/null && command -v fastcgi-mono-server4 >/dev/null && command -v nginx >/dev/null \
    && command -v pg_ctlcluster >/dev/null && command -v curl >/dev/null && return
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete mono-fastcgi-server4 nginx-light postgresql curl >/dev/null
}

database() {
  read -r version cluster _ < <(pg_lsclusters -h)
  pg_ctlcluster "$version" "$cluster" start 2>/dev/null || true
  for i in $(seq 30); do su postgres -c "pg_isready -q" && break; sleep 1; done
  local psql=(su postgres -c)
  [ "$("${psql[@]}" "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = '$DB'\"")" = 1 ] \
    || "${psql[@]}" "psql -qc \"CREATE ROLE $DB LOGIN PASSWORD '$DB'\""
  [ "$("${psql[@]}" "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = '$DB'\"")" = 1 ] \
    || "${psql[@]}" "createdb -O $DB $DB"
  PGPASSWORD=$DB PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U $DB -d $DB -v ON_ERROR_STOP=1 -f db/schema.sql
}

start() {
  install
  database
  dotnet build src/Device_Admini_System.csproj -nologo -v q
  stop
  mkdir -p "$RUN"
  grep -v REMOTE_USER /etc/nginx/fastcgi_params > "$RUN/fastcgi_params"   # see README
  cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/src;
    location / {
      include $RUN/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
  nohup fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:$FCGI_PORT \
    > "$RUN/fastcgi.log" 2>&1 & echo $! > "$RUN/fastcgi.pid"
  nginx -c "$RUN/nginx.conf"
  for i in $(seq 300); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/Account/Login")" = 200 ] && { echo "serving http://127.0.0.1:$PORT"; return; }
    sleep 1
  done
  echo "the site did not answer; see $RUN/fastcgi.log" >&2
  exit 1
}

stop() {
  for name in nginx fastcgi; do
    [ -f "$RUN/$name.pid" ] || continue
    local pid; pid=$(cat "$RUN/$name.pid")
    kill "$pid" 2>/dev/null || true
    for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    rm -f "$RUN/$name.pid"
  done
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  test)
    trap stop EXIT
    start
    SITE_URL="http://127.0.0.1:$PORT" dotnet test tests/Device_Admini_System.Tests.csproj -nologo -v q ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
