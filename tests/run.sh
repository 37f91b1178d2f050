#!/usr/bin/env bash
# Builds the program and the stand-in service, then runs the program as a user does, the path on its input.
set -o pipefail
cd "$(dirname "$0")/.."
dotnet build src -v q && dotnet build stubs/QrServer -v q || exit 1
dotnet stubs/QrServer/bin/Debug/net10.0/QrServer.dll --urls http://127.0.0.1:5080 </dev/null >/dev/null &
trap 'kill $!' EXIT
for i in $(seq 30); do (: </dev/tcp/127.0.0.1/5080) 2>/dev/null && break; sleep 1; done
pass=0 fail=0
check() # path typed, text expected
{
    if out=$(echo "$1" | http_proxy=http://127.0.0.1:5080 dotnet run --project src --no-build) && grep -qF "$2" <<< "$out"
    then pass=$((pass + 1))
    else fail=$((fail + 1)); echo "FAILED: $1 should print $2, printed: $out"
    fi
}
check tests/missing.png 'Could not find file'
check tests/qr.png '"data":"Read QR Code test"'
echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
