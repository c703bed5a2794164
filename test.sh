#!/usr/bin/env bash
# Builds the solution and runs its tests under Mono, on an Xvfb display when none is set.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build aktool.sln -v:q -nologo
export MONO_IOMAP=all
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
run=(mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow "$@")
if [ -z "${DISPLAY:-}" ]; then
  run=(xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}")
fi
log=$(mktemp)
rc=0
"${run[@]}" | tee "$log" || rc=$?
# The runner's summary as one plain closing line.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
  while read -r total errors failed skipped; do
    echo "xunit: $((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
  done
rm -f "$log"
exit $rc
