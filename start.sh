#!/usr/bin/env bash
# Builds the page and serves it on http://127.0.0.1:8080/ until stopped.
cd "$(dirname "$0")" || exit 1
dotnet build src -nologo -v q || exit 1
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p . -c nginx.conf
