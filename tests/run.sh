#!/usr/bin/env bash
# Builds everything and runs all tests under Mono with a private Xvfb display.
# The last line is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build DtmGuiLibrary.sln -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

dfile=$(mktemp)
Xvfb -displayfd 3 -screen 0 1024x768x24 -nolisten tcp -noreset 3>"$dfile" >/dev/null 2>&1 &
xvfb_pid=$!
for _ in $(seq 1 100); do [ -s "$dfile" ] && break; sleep 0.1; done
export DISPLAY=":$(tr -d '[:space:]' < "$dfile")"
export MONO_IOMAP=all

runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
# A runner that ends without its summary (Mono died or hung) is started once more.
for _ in 1 2; do
  timeout -k 10 600 mono "$runner" tests/DtmGuiLibrary.Tests/bin/Debug/net48/DtmGuiLibrary.Tests.dll -parallel none -noshadow 2>&1 | tee "$out"
  summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$out" | tail -1)
  [ -n "$summary" ] && break
done
kill "$xvfb_pid" 2>/dev/null
rm -f "$dfile"

rm -f "$out"
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$summary" ]; then
  echo "0 passed, 1 failed"
  exit 1
fi
passed=$((total - failed - skipped))
failed=$((failed + errors))
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
