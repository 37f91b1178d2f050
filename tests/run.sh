#!/usr/bin/env bash
# Builds the program, then runs the program as a user does, the path on its input.
set -o pipefail
cd "$(dirname "$0")/.."
dotnet build src -v q || exit 1
pass=0 fail=0
check() # path typed, text expected
{
    if out=$(echo "$1" | dotnet run --project src --no-build) && grep -qF "$2" <<< "$out"
    then pass=$((pass + 1))
    else fail=$((fail + 1)); echo "FAILED: $1 should print $2, printed: $out"
    fi
}
check tests/missing.png 'Could not find file'
echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
