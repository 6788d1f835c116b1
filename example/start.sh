#!/usr/bin/env bash
# Builds elsaVia and serves this example site through ASP.NET on Mono (fastcgi-mono-server4)
# behind nginx: http://127.0.0.1:8080/Default.aspx. Stop it with Ctrl+C.
set -e
cd "$(dirname "$0")"
dotnet build ../src -c Release
mkdir -p bin
cp ../src/bin/Release/net48/elsaVia.dll bin/
if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null; then
	apt-get update && apt-get install -y mono-fastcgi-server4 nginx-light
fi
fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -p "$PWD/" -c nginx.conf -g 'daemon off;'
