#!/usr/bin/env bash
# Starts PostgreSQL; with "fresh" (or when it does not exist yet) makes the database cap anew from db/.
set -e
. "$(dirname "$0")/config.sh"
version=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$version" main start 2>/dev/null || pg_ctlcluster "$version" main status >/dev/null
psql_() { su postgres -c "psql -q -v ON_ERROR_STOP=1 $*"; }
psql_ "-tAc \"select 1 from pg_roles where rolname='cap'\"" | grep -q 1 || psql_ "-c \"create role cap login password 'cap'\""
if [ "$1" = fresh ] || ! psql_ "-tAc \"select 1 from pg_database where datname='cap'\"" | grep -q 1; then
    psql_ "-c 'drop database if exists cap with (force)'"
    psql_ "-c 'create database cap owner cap'"
    PGPASSWORD=cap psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U cap -d cap -f "$ROOT/db/schema.sql" -f "$ROOT/db/seed.sql"
fi
