#!/usr/bin/env bash
# Installs and builds, makes the database cap anew from db/, starts the site, runs the tests, stops the site.
set -e
. "$(dirname "$0")/config.sh"
"$ROOT/scripts/install.sh"
"$ROOT/scripts/db.sh" fresh
"$ROOT/scripts/start.sh"
trap '"$ROOT/scripts/stop.sh"' EXIT
out="$RUN/test.log"
set +e
CAP_URL="http://127.0.0.1:$PORT/" dotnet test "$ROOT/tests/CAP.Tests.csproj" -nologo | tee "$out"
status=${PIPESTATUS[0]}
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$out"
exit $status
