#!/bin/sh
# Builds the site and serves it at http://127.0.0.1:$PORT/WebForm1.aspx (PORT 8080, FCGI 9000 unless set).
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
DIR=$(mktemp -d)
sed "s|DIR|$DIR|;s|PORT|${PORT:-8080}|;s|FCGI|${FCGI:-9000}|" nginx.conf > $DIR/nginx.conf
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:$PWD/src /socket=tcp:127.0.0.1:${FCGI:-9000} &
nginx -c $DIR/nginx.conf -g 'daemon off;' &
wait
