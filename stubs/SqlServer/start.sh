#!/bin/bash
# Starts what the StoreMan programs need of a database server on this machine: PostgreSQL, the
# storeman database loaded from Database/*.sql (Database/load.sh), and this SQL Server stand-in in
# the background on 127.0.0.1:$SQLSTANDIN_PORT (1433). Returns once the stand-in listens.
# Log: $SQLSTANDIN_LOG (/tmp/storeman-sqlserver.log); pid: $SQLSTANDIN_PIDFILE (/tmp/storeman-sqlserver.pid).
# SKIP_LOAD=1 keeps the database as it is.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(cd "$HERE/../.." && pwd)
PORT=${SQLSTANDIN_PORT:-1433}
LOG=${SQLSTANDIN_LOG:-/tmp/storeman-sqlserver.log}
PIDFILE=${SQLSTANDIN_PIDFILE:-/tmp/storeman-sqlserver.pid}

# PostgreSQL: Debian's package and cluster (pg_ctlcluster), else the service.
if ! command -v pg_lsclusters >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
if ! pg_isready -q -h 127.0.0.1 -p "${PGPORT:-5432}"; then
    read -r VER NAME _ < <(pg_lsclusters -h | awk -v p="${PGPORT:-5432}" '$3 == p' | head -1)
    if [ -n "$VER" ]; then pg_ctlcluster "$VER" "$NAME" start; else service postgresql start; fi
    for _ in $(seq 60); do pg_isready -q -h 127.0.0.1 -p "${PGPORT:-5432}" && break; sleep 0.5; done
fi

[ "${SKIP_LOAD:-0}" = 1 ] || "$ROOT/Database/load.sh"

# The stand-in: stop the one this script started before, build, run in the background.
if [ -f "$PIDFILE" ]; then kill "$(cat "$PIDFILE")" 2>/dev/null || true; rm -f "$PIDFILE"; sleep 0.5; fi
dotnet build "$HERE/SqlServer.csproj" -nologo -v q -clp:"ErrorsOnly;NoSummary" -o "$HERE/bin/run"
nohup dotnet "$HERE/bin/run/SqlServerStandIn.dll" --port="$PORT" --databasedir="$ROOT/Database" >"$LOG" 2>&1 &
echo $! >"$PIDFILE"
for _ in $(seq 120); do
    if (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then echo "SQL Server stand-in listening on 127.0.0.1:$PORT (log $LOG)"; exit 0; fi
    kill -0 "$(cat "$PIDFILE")" 2>/dev/null || break
    sleep 0.5
done
echo "SQL Server stand-in did not start; see $LOG" >&2
cat "$LOG" >&2
exit 1
