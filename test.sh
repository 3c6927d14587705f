#!/usr/bin/env bash
# Builds PromoNet and its tests, starts the example site with the stand-in service
# (example/start.sh), runs every test under Mono, and prints "N passed, N failed".
set -u
cd "$(dirname "$0")"
dotnet build tests/PromoNet.Tests -c Release -v quiet -nologo || exit 1

# The service and site tests talk to the example site and the stand-in service that it starts.
example/start.sh &
site=$!
trap 'kill $site; wait $site' EXIT
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8790/Default.aspx && break; sleep 1; done

results=$(mktemp)
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/PromoNet.Tests/bin/Release/net48/PromoNet.Tests.dll | tee "$results"
status=${PIPESTATUS[0]}

summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$results" | tail -n 1)
rm -f "$results"
read -r total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
total=${total:-0}
echo "$((total - ${errors:-0} - ${failed:-0} - ${skipped:-0})) passed, $((${errors:-0} + ${failed:-0})) failed"
[ "$status" -eq 0 ] && [ "$total" -gt 0 ]
