#!/usr/bin/env bash
# Builds the site and serves it in the foreground on 127.0.0.1:$PORT (8080 by default):
# nginx hands every request to fastcgi-mono-server4, which runs src/. Both stop when this script ends.
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8080}
dotnet build src -nologo -v quiet
run=$(mktemp -d)
sed -e "s|@PORT@|$PORT|" -e "s|@ROOT@|$PWD/src|" -e "s|@RUN@|$run|" nginx.conf > "$run/nginx.conf"
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=unix:"$run/fastcgi.socket" &
nginx -e stderr -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$PORT/"
wait -n
