#!/bin/sh
# Creates the PostgreSQL role and database for StoreMan and loads every Database/*.sql file in name
# order into it (as that role, so it owns what the files create). Run as root or as postgres, with
# PostgreSQL running. Settings: STOREMAN_DB (storeman), STOREMAN_USER (storeman),
# STOREMAN_PASSWORD (storeman), PGPORT (5432).
set -e
export LC_ALL=C PGCLIENTENCODING=UTF8   # file order by bytes; files are UTF-8
cd "$(dirname "$0")"
DB=${STOREMAN_DB:-storeman}
DBUSER=${STOREMAN_USER:-storeman}
DBPASSWORD=${STOREMAN_PASSWORD:-storeman}
PORT=${PGPORT:-5432}
admin() {
    if [ "$(id -un)" = postgres ]; then psql -p "$PORT" -v ON_ERROR_STOP=1 -q -X "$@"
    else runuser -u postgres -- psql -p "$PORT" -v ON_ERROR_STOP=1 -q -X "$@"; fi
}
admin -d postgres -v u="$DBUSER" -v pw="$DBPASSWORD" <<'SQL'
SELECT format('CREATE ROLE %I LOGIN PASSWORD %L', :'u', :'pw')
WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = :'u') \gexec
SELECT format('ALTER ROLE %I LOGIN PASSWORD %L', :'u', :'pw') \gexec
SQL
admin -d postgres -c "DROP DATABASE IF EXISTS \"$DB\" WITH (FORCE)"
admin -d postgres -c "CREATE DATABASE \"$DB\" OWNER \"$DBUSER\" ENCODING 'UTF8' TEMPLATE template0"
for f in *.sql; do
    PGPASSWORD="$DBPASSWORD" psql -h 127.0.0.1 -p "$PORT" -U "$DBUSER" -d "$DB" -v ON_ERROR_STOP=1 -q -X -f "$f" \
        || { echo "load.sh: $f failed" >&2; exit 1; }
done
echo "load.sh: database $DB loaded from $(ls *.sql | wc -l) files"
