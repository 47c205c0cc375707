#!/usr/bin/env bash
# Starts the program: builds it, packs the sample into run/, starts the CDN stand-in on this
# machine and runs the start-up scene with http_proxy pointing at it; the CDN stand-in stops when
# the scene ends. Downloads land in run/xiyouResources and stay for the next run.
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/game -v q -nologo -clp:NoSummary
dotnet build example -v q -nologo -clp:NoSummary
python3 stubs/cdn/pack.py stubs/cdn/sample run stubs/game/bin/Debug/net10.0
port=${CDN_PORT:-8765}
python3 stubs/cdn/server.py run/cdn "$port" &
trap 'kill $!' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.1; done
http_proxy="http://127.0.0.1:$port" dotnet example/bin/Debug/net10.0/example.dll run/client/Assets
