#!/usr/bin/env bash
# Starts the CRM on this machine: PostgreSQL (a cluster of the project's own under .run/pg),
# the SQL Server stand-in (stubs/SqlServer) in front of it, the mail server and SMS gateway
# stand-in that the site's sends use (SendMail_Crm/service.sh servers), fastcgi-mono-server4
# on web/ and nginx on 127.0.0.1:$SITE_PORT.   ./start.sh [start|stop|status]
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
SITE_PORT=${SITE_PORT:-8080}
PG_PORT=${PG_PORT:-54329}
SQL_PORT=${SQL_PORT:-14330}
FCGI_PORT=${FCGI_PORT:-9100}
LICENCE_PORT=${LICENCE_PORT:-8031}
mkdir -p "$RUN"; chmod 777 "$RUN"
PGDATA_DIR=$RUN
if [ "$(id -u)" = 0 ] && ! runuser -u postgres -- test -w "$RUN"; then
  # The checkout lies where the postgres user can't reach: the cluster goes under /var/tmp.
  PGDATA_DIR=/var/tmp/crms-$(echo "$ROOT" | md5sum | cut -c1-8)
fi
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
export MONO_IOMAP=all

pidof_file() { [ -f "$RUN/$1.pid" ] && kill -0 "$(cat "$RUN/$1.pid")" 2>/dev/null; }

wait_port() { # host port seconds
  for _ in $(seq 1 $(( $3 * 5 ))); do
    (exec 3<>/dev/tcp/$1/$2) 2>/dev/null && return 0
    sleep 0.2
  done
  echo "nothing answers on $1:$2" >&2; return 1
}

as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

start_pg() {
  mkdir -p "$PGDATA_DIR"; chmod 777 "$PGDATA_DIR"
  if [ ! -f "$PGDATA_DIR/pg/PG_VERSION" ]; then
    mkdir -p "$PGDATA_DIR/pg"; [ "$(id -u)" = 0 ] && chown postgres "$PGDATA_DIR/pg"
    as_pg "$PGBIN/initdb" -D "$PGDATA_DIR/pg" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >"$PGDATA_DIR/initdb.log"
  fi
  if ! as_pg "$PGBIN/pg_ctl" -D "$PGDATA_DIR/pg" status >/dev/null 2>&1; then
    as_pg "$PGBIN/pg_ctl" -D "$PGDATA_DIR/pg" -l "$PGDATA_DIR/pg.log" -w \
      -o "-p $PG_PORT -k $PGDATA_DIR -c listen_addresses=127.0.0.1" start >/dev/null
  fi
  as_pg "$PGBIN/psql" -h "$PGDATA_DIR" -p "$PG_PORT" -U postgres -tAc "select 1 from pg_database where datname='crms'" | grep -q 1 \
    || as_pg "$PGBIN/createdb" -h "$PGDATA_DIR" -p "$PG_PORT" -U postgres crms
}

start_sql() {
  pidof_file sqlserver && return 0
  local dll="$ROOT/stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll"
  [ -f "$dll" ] || dotnet build -c Release -v q "$ROOT/stubs/SqlServer/SqlServer.csproj" >/dev/null
  nohup dotnet "$dll" --port "$SQL_PORT" --db "$ROOT/db" --user crms --password crms \
    --pg "Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=crms" >"$RUN/sqlserver.log" 2>&1 &
  echo $! >"$RUN/sqlserver.pid"
  wait_port 127.0.0.1 "$SQL_PORT" 120
}

start_licence() { # the licence server stand-in (stubs/LicenceServer): it refuses every request
  pidof_file licence && return 0
  local dll="$ROOT/stubs/LicenceServer/bin/Release/net10.0/LicenceServerStandIn.dll"
  [ -f "$dll" ] || dotnet build -c Release -v q "$ROOT/stubs/LicenceServer/LicenceServer.csproj" >/dev/null
  nohup dotnet "$dll" --port "$LICENCE_PORT" >"$RUN/licence.log" 2>&1 &
  echo $! >"$RUN/licence.pid"
  wait_port 127.0.0.1 "$LICENCE_PORT" 30
}

init_script() { # web/App_Data/Initialize_DB.sql, which SystemInit's whole initialisation runs: every table emptied, the seed of db/ put back
  { for t in $(sed -En 's/^CREATE TABLE (\[?dbo\]?\.)?\[?([A-Za-z0-9_]+).*/\2/p' "$ROOT"/db/tables/*.sql); do echo "TRUNCATE TABLE $t"; done
    for f in $(cd "$ROOT/db/seed" && LC_ALL=C ls *.sql); do printf 'GO\n'; cat "$ROOT/db/seed/$f"; printf '\n'; done
  } >"$ROOT/web/App_Data/Initialize_DB.sql"
}

start_site() {
  if ! pidof_file fastcgi; then
    mkdir -p "$ROOT/web/App_Data"; init_script
    (cd "$ROOT/web" && nohup fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:$FCGI_PORT \
      /loglevels=Error /printlog=true >"$RUN/fastcgi.log" 2>&1 & echo $! >"$RUN/fastcgi.pid")
    wait_port 127.0.0.1 "$FCGI_PORT" 60
  fi
  if ! pidof_file nginx; then
    cat >"$RUN/nginx.conf" <<CONF
worker_processes 1;
$( [ "$(id -u)" = 0 ] && echo "user root;" )
pid $RUN/nginx.pid;
error_log $RUN/nginx.error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log $RUN/nginx.access.log;
  client_body_temp_path $RUN/nginx-body;
  fastcgi_temp_path $RUN/nginx-fastcgi;
  proxy_temp_path $RUN/nginx-proxy;
  uwsgi_temp_path $RUN/nginx-uwsgi;
  scgi_temp_path $RUN/nginx-scgi;
  client_max_body_size 20m;
  # Mono's fastcgi server now and then ends a response before its output (nginx: "upstream sent
  # unexpected FastCGI record: 3", fastcgi.log: "Unable to reset abort"), at times four times in a row;
  # nginx then asks it again, through the next entry.
  upstream mono {
    server 127.0.0.1:$FCGI_PORT max_fails=0; server 127.0.0.1:$FCGI_PORT max_fails=0;
    server 127.0.0.1:$FCGI_PORT max_fails=0; server 127.0.0.1:$FCGI_PORT max_fails=0;
    server 127.0.0.1:$FCGI_PORT max_fails=0; server 127.0.0.1:$FCGI_PORT max_fails=0;
    server 127.0.0.1:$FCGI_PORT max_fails=0; server 127.0.0.1:$FCGI_PORT max_fails=0;
  }
  server {
    listen 127.0.0.1:$SITE_PORT;
    root $ROOT/web;
    charset utf-8;
    index LoginPage.aspx;
    # the date picker stand-in that the pages' date boxes call (stubs/WdatePicker)
    location /WdatePicker/ { alias $ROOT/stubs/WdatePicker/; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_param HTTP_HOST \$http_host;
      fastcgi_read_timeout 300;
      fastcgi_pass mono;
      fastcgi_next_upstream error timeout invalid_header non_idempotent;
      fastcgi_next_upstream_tries 8;
    }
  }
}
CONF
    nginx -c "$RUN/nginx.conf" -g "daemon on;" >/dev/null 2>>"$RUN/nginx.error.log"
    wait_port 127.0.0.1 "$SITE_PORT" 30
  fi
}

stop_all() {
  "$ROOT/SendMail_Crm/service.sh" stop >/dev/null 2>&1 || true
  [ -f "$RUN/nginx.pid" ] && { kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true; rm -f "$RUN/nginx.pid"; }
  for p in fastcgi sqlserver licence; do
    if pidof_file $p; then kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true; fi
    rm -f "$RUN/$p.pid"
  done
  pkill -f "fastcgi-mono-server4.exe /applications=/:$ROOT/web" 2>/dev/null || true
  if [ -f "$PGDATA_DIR/pg/PG_VERSION" ]; then as_pg "$PGBIN/pg_ctl" -D "$PGDATA_DIR/pg" -m fast stop >/dev/null 2>&1 || true; fi
}

case "${1:-start}" in
  fresh|start)
    start_pg
    if [ "${1:-start}" = fresh ]; then # a new database, loaded from db/ by the stand-in
      if pidof_file sqlserver; then
        kill "$(cat "$RUN/sqlserver.pid")"
        while pidof_file sqlserver; do sleep 0.2; done
      fi
      as_pg "$PGBIN/dropdb" -h "$PGDATA_DIR" -p "$PG_PORT" -U postgres --if-exists crms
      as_pg "$PGBIN/createdb" -h "$PGDATA_DIR" -p "$PG_PORT" -U postgres crms
    fi
    start_sql; start_licence; "$ROOT/SendMail_Crm/service.sh" servers >/dev/null; start_site
    # The first requests compile the site and its web services; wait for ASP.NET to answer.
    for page in LoginPage.aspx TestService.asmx OutlookService.asmx; do
      curl -s -o /dev/null -m 300 "http://127.0.0.1:$SITE_PORT/$page" || true
    done
    echo "The CRM is at http://127.0.0.1:$SITE_PORT/LoginPage.aspx" ;;
  stop) stop_all; echo "stopped" ;;
  status) for p in sqlserver licence fastcgi nginx; do pidof_file $p && echo "$p running" || echo "$p stopped"; done ;;
  *) echo "usage: $0 [start|fresh|stop|status]" >&2; exit 2 ;;
esac
