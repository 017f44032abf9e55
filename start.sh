#!/usr/bin/env bash
# Builds the blog, creates its database when missing, and serves it on http://127.0.0.1:8080
# (fastcgi-mono-server4 behind nginx). Ctrl+C, or stopping this script, stops both servers.
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-complete libmono-system-web-mvc3.0-cil mono-fastcgi-server4 nginx-light sqlite3"
if ! dpkg -s $packages > /dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages > /dev/null
fi
dotnet build YABE/YABE.csproj
[ -f YABE/src/App_Data/Yabe.sdf ] || sqlite3 YABE/src/App_Data/Yabe.sdf < YABE/src/App_Data/Yabe.sql
fastcgi-mono-server4 /applications=/:"$PWD/YABE/src" /socket=tcp:127.0.0.1:9000 &
trap 'kill $(jobs -p) 2> /dev/null' EXIT
nginx -p "$PWD/" -c nginx.conf &
echo "Serving http://127.0.0.1:8080 ; Ctrl+C stops it."
wait
