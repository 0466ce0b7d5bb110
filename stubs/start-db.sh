#!/bin/bash
# Stand-in for SQL Server: starts MariaDB on 127.0.0.1 (when it is not running), creates the user of Lorvavex.ini
# and each database of Projects.sys, and loads schema.sql into each.
set -e
cd "$(dirname "$0")/../src/BlackListsNET"
data=/var/tmp/blacklistsnet-db
sql() { mariadb --socket="$data/mysqld.sock" -uroot "$@"; }
if ! sql -e 'select 1' >/dev/null 2>&1; then
  [ -d "$data/mysql" ] || mariadb-install-db --user=root --datadir="$data" --auth-root-authentication-method=socket >/dev/null
  mariadbd --user=root --datadir="$data" --socket="$data/mysqld.sock" --bind-address=127.0.0.1 --port=3306 \
    --lower-case-table-names=1 --skip-name-resolve --log-error="$data/error.log" 2>/dev/null &
  for i in $(seq 60); do sql -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
fi
setting() { sed -n "s/^$1=//p" Lorvavex.ini | tr -d '\r'; }
sql -e "CREATE USER IF NOT EXISTS '$(setting Username)'@'%' IDENTIFIED BY '$(setting Password)';
  GRANT ALL ON *.* TO '$(setting Username)'@'%'"
for db in $(grep -o 'Database>[^<]*' Projects.sys | cut -d'>' -f2 | sort -u); do
  sql -e "CREATE DATABASE IF NOT EXISTS $db"
  sql "$db" < schema.sql
done
