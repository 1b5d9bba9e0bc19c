#!/bin/sh
# Builds everything (both programs and, off Windows, the native stand-ins in stubs/), then runs
# the tests under Mono on a virtual display with a window manager. Saved settings go to a
# temporary home, so the user's own stay untouched.
set -e
cd "$(dirname "$0")"

dotnet build src/LosslessScaling.csproj
dotnet build tests/Tests.csproj

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
home=$(mktemp -d)
HOME="$home" xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & sleep 1; mono "$1" tests/bin/Debug/net48/Tests.dll -noshadow' sh "$runner"
