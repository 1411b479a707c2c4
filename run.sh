#!/usr/bin/env bash
# Builds the program, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433 with a
# fresh database from db/schema.sql, then "test" runs the tests and "start" serves ZalriLorServer.exe;
# the stand-in stops with either.
set -e
cd "$(dirname "$0")"
dotnet build stubs/SqlServer -nologo -v q
dotnet build tests -nologo -v q
log=$(mktemp)
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll db/schema.sql 1433 > "$log" 2>&1 &
stub=$!
trap 'kill $stub $server 2>/dev/null; rm -f "$log"' EXIT
trap 'exit 130' INT TERM
until grep -q listening "$log"; do kill -0 $stub || { cat "$log"; exit 1; }; sleep 0.2; done
case "$1" in
	start) mono Server/bin/Debug/net48/ZalriLorServer.exe & server=$!; wait $server ;;
	*) dotnet test tests --no-build ;;
esac
