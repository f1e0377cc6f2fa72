#!/bin/bash
# Starts the SQL Server stand-in (127.0.0.1:1433), fastcgi-mono-server4 (127.0.0.1:9000) and nginx,
# which serves the site on http://127.0.0.1:8080/. Build first: dotnet build MicroERP.sln
# The database file is run/MicroERP.db (or $MICROERP_DB); it is made from db/MicroERP.sql when missing.
cd "$(dirname "$0")"
root=$(pwd)
mkdir -p run
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap 'exit 0' INT TERM
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "${MICROERP_DB:-run/MicroERP.db}" db/MicroERP.sql &
until (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null; do sleep 0.2; done
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$root/src/" /socket=tcp:127.0.0.1:9000 &
nginx -p "$root" -c nginx.conf -g 'daemon off;' &
echo "MicroERP on http://127.0.0.1:8080/"
wait
