#!/usr/bin/env bash
# Builds the solution and runs its tests under Mono, on an Xvfb display when none is set.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build aktool.sln -v:q -nologo
export MONO_IOMAP=all
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow "$@"
fi
exec mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow "$@"
