#!/usr/bin/env bash
# The stand-in for SQL Server over PostgreSQL: starts a PostgreSQL cluster on 127.0.0.1:55432 (data in
# stubs/SqlServerStandIn/.pgdata, ignored by git), recreates database "draledex" and loads
# src/Database/Tables.sql, then src/Database/Procedures/*.sql, stopping at the first SQL error.
# Run as root from any directory; running it again gives a fresh database.
set -euo pipefail

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
root="$(cd "$here/../.." && pwd)"
data="$here/.pgdata"
port=55432

find_bindir() {
    local dir
    dir="$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1)"
    if [ -z "$dir" ] && command -v pg_ctl >/dev/null && command -v initdb >/dev/null; then
        dir="$(dirname "$(command -v pg_ctl)")"
    fi
    echo "$dir"
}
bindir="$(find_bindir)"
if [ -z "$bindir" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
    bindir="$(find_bindir)"
fi

as_postgres() { runuser -u postgres -- "$@"; }

make_data() { mkdir -p "$data" && chown postgres:postgres "$data" && chmod 700 "$data"; }
make_data
if ! as_postgres test -w "$data"; then
    # A parent folder is closed to user postgres (a clone under /root, say): keep the cluster in /tmp.
    data="/tmp/draledex-pgdata"
    make_data
fi
if [ ! -f "$data/cluster/PG_VERSION" ]; then
    as_postgres "$bindir/initdb" -D "$data/cluster" -U postgres --auth=trust --encoding=UTF8 --locale=C.UTF-8 >/dev/null
fi
if ! as_postgres "$bindir/pg_ctl" -D "$data/cluster" status >/dev/null 2>&1; then
    as_postgres "$bindir/pg_ctl" -D "$data/cluster" -l "$data/server.log" -w start \
        -o "-c listen_addresses=127.0.0.1 -p $port -k /tmp"
fi

# The SQL files go through stdin, read by root, so postgres needs no access to them. Function bodies are
# checked when they run, not when they load, so that a procedure may call one from a file loaded later.
psql_db() { PGOPTIONS="-c client_min_messages=warning -c check_function_bodies=off" psql -X -q -h 127.0.0.1 -p "$port" -U postgres -v ON_ERROR_STOP=1 "$@"; }
psql_db -d postgres -c 'DROP DATABASE IF EXISTS draledex WITH (FORCE)' -c 'CREATE DATABASE draledex'

for file in "$root/src/Database/Tables.sql" $(ls "$root"/src/Database/Procedures/*.sql 2>/dev/null | sort); do
    echo "loading ${file#"$root"/}"
    psql_db -d draledex < "$file"
done
echo "database draledex ready on 127.0.0.1:$port"
