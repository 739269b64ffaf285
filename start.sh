#!/usr/bin/env bash
# Starts the server stand-in, then the app on the phone stand-in; the server stops when the app quits.
# Arguments go to the phone, e.g. --data FOLDER (its settings and files).
set -euo pipefail
cd "$(dirname "$0")"
port=${HOUSING_PORT:-5080}
dotnet build stubs/HousingServer/HousingServer.csproj -nologo -v q >/dev/null
dotnet build stubs/Phone/Phone.csproj -nologo -v q >/dev/null
dotnet stubs/HousingServer/bin/Debug/net10.0/HousingServer.dll --urls "http://127.0.0.1:$port" >/dev/null &
server=$!
trap 'kill $server' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll --server "http://127.0.0.1:$port/" "$@"
