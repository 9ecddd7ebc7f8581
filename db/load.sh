#!/bin/sh
# Creates the role netnet and (re)creates the databases netnet, netnet_om (and ebuzz),
# then loads schema.sql, ft.sql (if present), procedures.sql and demo.sql into netnet and netnet_om,
# and ebuzz.sql (if present) into ebuzz.  Runs psql as the postgres user.
set -e
cd "$(dirname "$0")"

pg() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"
    else sudo -u postgres psql -X -q -v ON_ERROR_STOP=1 "$@"; fi
}

pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start

pg -d postgres <<'EOF'
set client_min_messages = warning;
do $$ begin
    if not exists (select 1 from pg_roles where rolname = 'netnet') then
        create role netnet login password 'netnet';
    end if;
end $$;
alter role netnet login password 'netnet';
drop database if exists netnet with (force);
drop database if exists netnet_om with (force);
drop database if exists ebuzz with (force);
create database netnet owner netnet;
create database netnet_om owner netnet;
create database ebuzz owner netnet;
EOF

for db in netnet netnet_om; do
    { echo 'set role netnet;'; cat schema.sql; [ -f ft.sql ] && cat ft.sql; cat procedures.sql demo.sql; } | pg -d $db
done

if [ -f ebuzz.sql ]; then
    { echo 'set role netnet;'; cat ebuzz.sql; } | pg -d ebuzz
fi
echo "databases loaded"
