#!/bin/sh
# Compila y pasa las pruebas (xunit bajo Mono) contra la base dalrazo de PostgreSQL.
set -e
. "$(dirname "$0")/preparar.sh"
dotnet build tests/Dalrazo.Api.Tests.csproj
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Dalrazo.Api.Tests.dll
