#!/usr/bin/env bash
# ./run.sh install | build | start | stop | test
#   install  Debian packages (Mono, fastcgi-mono-server4, nginx, PostgreSQL)
#   build    all projects (NuGet restore included)
#   start    PostgreSQL + demo databases, the stand-ins of stubs/, fastcgi-mono-server4 and nginx
#   test     build, start, run the tests through the host, stop
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/run
SITE_PORT=${SITE_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SQLSERVER_PORT=${SQLSERVER_PORT:-14330}
PG_PORT=${PG_PORT:-5432}
export SITE_URL=${SITE_URL:-http://127.0.0.1:$SITE_PORT}

install() {
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mono-fastcgi-server4 nginx postgresql curl libjs-jquery
}

build() {
    for p in web/FundAllocation.csproj stubs/sqlserver/SqlServerStandIn.csproj stubs/odin/OdinStandIn.csproj \
             stubs/backoffice/BackOfficeStandIn.csproj stubs/signin/SignIn.csproj ebuzz/eBuzz.csproj; do
        [ -f "$ROOT/$p" ] && dotnet build "$ROOT/$p" -nologo -v q
    done
    return 0
}

wait_port() {
    for _ in $(seq 1 120); do
        (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
        sleep 0.5
    done
    echo "nothing listens on port $1" >&2
    return 1
}

daemon() {
    local name=$1; shift
    nohup "$@" >"$RUN/$name.log" 2>&1 &
    echo $! >"$RUN/$name.pid"
    disown
}

start() {
    mkdir -p "$RUN"
    pg_ctlcluster 15 main start 2>/dev/null || true
    wait_port "$PG_PORT"
    bash "$ROOT/db/load.sh" >"$RUN/db-load.log"
    daemon sqlserver dotnet "$ROOT/stubs/sqlserver/bin/SqlServerStandIn.dll" --port "$SQLSERVER_PORT" --pghost 127.0.0.1 --pgport "$PG_PORT"
    wait_port "$SQLSERVER_PORT"
    [ -f "$ROOT/stubs/odin/bin/OdinStandIn.dll" ] && daemon odin dotnet "$ROOT/stubs/odin/bin/OdinStandIn.dll"
    [ -f "$ROOT/stubs/backoffice/bin/BackOfficeStandIn.dll" ] && daemon backoffice dotnet "$ROOT/stubs/backoffice/bin/BackOfficeStandIn.dll"
    local apps="/:$ROOT/web"
    [ -d "$ROOT/ebuzz/bin" ] && apps="$apps,/ebuzz:$ROOT/ebuzz"
    daemon fastcgi fastcgi-mono-server4 /applications="$apps" /socket=tcp:127.0.0.1:"$FASTCGI_PORT"
    sed -e "s#@RUN@#$RUN#g" -e "s#@ROOT@#$ROOT#g" -e "s#@SITE_PORT@#$SITE_PORT#g" -e "s#@FASTCGI_PORT@#$FASTCGI_PORT#g" \
        "$ROOT/conf/nginx.conf" >"$RUN/nginx.conf"
    nginx -c "$RUN/nginx.conf"
    wait_port "$FASTCGI_PORT"
    wait_port "$SITE_PORT"
    echo "site: $SITE_URL/"
}

stop() {
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    for f in "$RUN"/*.pid; do
        [ -f "$f" ] && [ "$(basename "$f")" != nginx.pid ] && kill "$(cat "$f")" 2>/dev/null || true
        rm -f "$f"
    done
}

test() {
    build
    stop
    start
    dotnet test "$ROOT/tests/FundAllocation.Tests/FundAllocation.Tests.csproj" -nologo | tee "$RUN/test.log"
    local rc=${PIPESTATUS[0]}
    stop
    sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/tests: \2 passed, \1 failed/p' "$RUN/test.log"
    return $rc
}

"${1:-start}"
