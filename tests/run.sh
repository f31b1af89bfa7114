#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono from the test output folder
# (Application.StartupPath is the runner's folder). Needs a DISPLAY and the stand-in server.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo DocListUploader.Tests.csproj
out=bin/Debug/net48
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$out"/
cd "$out"
status=0
MONO_IOMAP=all mono xunit.console.exe DocListUploader.Tests.dll -noappdomain -parallel none "$@" | tee ../xunit.log || status=$?
awk '/Total:/ { gsub(",", ""); print $3 - $5 - $7 " passed, " $5 + $7 " failed" }' ../xunit.log
exit $status
