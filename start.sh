#!/usr/bin/env bash
# Starts the site on this machine: PostgreSQL (own data folder), the SQL Server stand-in (which
# loads db/*.sql into a fresh database), fastcgi-mono-server4 and nginx, all on 127.0.0.1.
#   ./start.sh          build if needed, start everything, print the site's address
#   ./start.sh stop     stop what an earlier start left running
# Settings (environment): YX_PORT (site, 8080), YX_FCGI_PORT (9000), YX_PGPORT (5433), YX_RUN (.run).
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=${YX_RUN:-$ROOT/.run}
PORT=${YX_PORT:-8080}
FCGI_PORT=${YX_FCGI_PORT:-9000}
PGPORT=${YX_PGPORT:-5433}
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
export MONO_IOMAP=all

as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

stop() {
  [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
  for p in fastcgi standin; do
    [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
    rm -f "$RUN/$p.pid"
  done
  [ -d "$RUN/pg" ] && as_postgres "$PGBIN/pg_ctl" -D "$RUN/pg" -m fast stop >/dev/null 2>&1 || true
  sleep 1
}

wait_port() { # port, what, log
  for _ in $(seq 1 120); do
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    sleep 0.5
  done
  echo "$2 did not start; see $3" >&2; tail -n 30 "$3" >&2; exit 1
}

stop
[ "${1:-}" = stop ] && exit 0

mkdir -p "$RUN" /tmp/yxshop-mail
chmod 777 /tmp/yxshop-mail

# Build: the site (web/bin) and the stand-in.
dotnet build "$ROOT/YXShop.csproj" -nologo -v q >"$RUN/build.log" 2>&1 || { tail -n 40 "$RUN/build.log" >&2; exit 1; }
dotnet build "$ROOT/stubs/SqlServerStandIn/SqlServerStandIn.csproj" -nologo -v q >"$RUN/standin-build.log" 2>&1 || { tail -n 40 "$RUN/standin-build.log" >&2; exit 1; }

# PostgreSQL, own data folder.
if [ ! -f "$RUN/pg/PG_VERSION" ]; then
  mkdir -p "$RUN/pg"
  [ "$(id -u)" = 0 ] && chown postgres "$RUN" "$RUN/pg"
  as_postgres "$PGBIN/initdb" -D "$RUN/pg" -A trust -U postgres -E UTF8 >"$RUN/initdb.log" 2>&1
fi
as_postgres "$PGBIN/pg_ctl" -D "$RUN/pg" -l "$RUN/pg.log" -w \
  -o "-p $PGPORT -k $RUN/pg -c listen_addresses=127.0.0.1" start >/dev/null

# The SQL Server stand-in on 1433, loading db/ into fresh databases.
nohup dotnet "$ROOT/stubs/SqlServerStandIn/bin/SqlServerStandIn.dll" --port 1433 \
  --pg "Host=127.0.0.1;Port=$PGPORT;Username=postgres" --load "$ROOT/db" >"$RUN/standin.log" 2>&1 &
echo $! >"$RUN/standin.pid"
for _ in $(seq 1 240); do
  grep -q ready "$RUN/standin.log" && break
  kill -0 "$(cat "$RUN/standin.pid")" 2>/dev/null || { cat "$RUN/standin.log" >&2; exit 1; }
  sleep 0.5
done
grep -q ready "$RUN/standin.log" || { echo "stand-in did not start" >&2; tail -n 30 "$RUN/standin.log" >&2; exit 1; }

# Mono's ASP.NET behind nginx.
nohup fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:$FCGI_PORT \
  >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"
mkdir -p "$RUN/nginx"
# Links in the code spell file names in other cases (showshop.aspx, vipuser/...); Windows ignores
# case, Linux does not: every file of web/ is also reached under any spelling of its path.
(cd "$ROOT/web" && find . -type f ! -path './bin/*' | sed 's#^\.\(.*\)#    "~*^\\Q\1\\E$" "\1";#') >"$RUN/nginx-paths.conf"
cat >"$RUN/nginx.conf" <<EOF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
  map_hash_bucket_size 256;
  map \$uri \$site_path {
    default "";
    include $RUN/nginx-paths.conf;
  }
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT/web;
    location / {
      if (\$site_path != "") { rewrite ^ \$site_path break; }
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      fastcgi_index Default.aspx;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
EOF
nginx -c "$RUN/nginx.conf" -p "$RUN/nginx" -e "$RUN/nginx-error.log"
wait_port "$FCGI_PORT" fastcgi-mono-server4 "$RUN/fastcgi.log"
wait_port "$PORT" nginx "$RUN/nginx-error.log"
echo "The site runs at http://127.0.0.1:$PORT/ (back office: /admin/, member centre: /VipUser/)"
