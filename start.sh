#!/bin/bash
# Starts the CydaLio back end: PostgreSQL and its database when missing, the build when needed,
# then the program under Mono (it prepares the kurum of appSettings "User" and hosts the services).
set -e
cd "$(dirname "$0")"
. ./vt.sh
vt_hazirla
[ -f src/bin/Release/net48/CydaLio.exe ] || dotnet build src/CydaLio.csproj -c Release
cd src/bin/Release/net48
exec mono CydaLio.exe
