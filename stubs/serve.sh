#!/usr/bin/env bash
# Runs a command (the program or its tests) with the stand-ins it talks to started beside it, and
# stops them when the command ends: the SQL Server stand-in on 127.0.0.1,14330, its databases in
# $NORRIVEX_DB (build/db by default), and the web folder of the modules (build/web) served over
# HTTP on 127.0.0.1:18080.
set -u
top=$(cd "$(dirname "$0")/.." && pwd)
dotnet "$top/build/stubs/SqlServer/SqlServer.dll" 14330 "${NORRIVEX_DB:-$top/build/db}" "$top/db/norrivex.sql" &
sql=$!
python3 -m http.server 18080 --bind 127.0.0.1 --directory "$top/build/web" > /dev/null 2>&1 &
web=$!
trap 'kill $sql $web 2>/dev/null' EXIT
for port in 14330 18080; do
    for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
done
kill -0 $sql $web || { echo "serve.sh: a stand-in did not start (port in use?)" >&2; exit 1; }
"$@"
