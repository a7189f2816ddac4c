#!/usr/bin/env bash
# Runs a command (the program or its tests) with the stand-ins it talks to started beside it, and
# stops them when the command ends: the SQL Server stand-in on 127.0.0.1,14330, its databases in
# $NORRIVEX_DB (build/db by default).
set -u
top=$(cd "$(dirname "$0")/.." && pwd)
dotnet "$top/build/stubs/SqlServer/SqlServer.dll" 14330 "${NORRIVEX_DB:-$top/build/db}" "$top/db/norrivex.sql" &
sql=$!
trap 'kill $sql 2>/dev/null' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.1; done
"$@"
