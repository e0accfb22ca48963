#!/usr/bin/env bash
# Builds the program, its stand-in library and the tests, then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v gcc >/dev/null || [ ! -e /usr/lib/mono/gac/Microsoft.VisualC ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-microsoft-visualc10.0-cil gcc >/dev/null
fi
dotnet build tests/Viewer.Tests.csproj -nologo -v quiet
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Viewer.Tests.dll -parallel none -noshadow
