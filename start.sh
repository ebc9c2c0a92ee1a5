#!/bin/bash
# Starts the CydaLio back end: PostgreSQL and its database when missing, the build when needed,
# the exchange-rate feed's stand-in (stubs/KurServisi, port 8734), then the program under Mono (it
# prepares the kurum of appSettings "User" and hosts the services).
set -e
cd "$(dirname "$0")"
. ./vt.sh
vt_hazirla
[ -f src/bin/Release/net48/CydaLio.exe ] || dotnet build src/CydaLio.csproj -c Release
python3 stubs/KurServisi/kurservisi.py 8734 &
kur_pid=$!
trap 'kill $kur_pid 2>/dev/null' EXIT
cd src/bin/Release/net48
mono CydaLio.exe
