#!/usr/bin/env bash
# Builds Drabera (net48 WPF), its stand-ins in stubs/ and the tests, then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Drabera.Tests.csproj -c Release -nologo -v q
out=tests/bin/Release/net48
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all mono "$runner" "$out/Drabera.Tests.dll" -parallel none "$@"
