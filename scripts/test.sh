#!/usr/bin/env bash
# Builds the site, loads a fresh database, starts the site, runs the tests against it over HTTP, and stops the site.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Cap_Web.csproj -nologo -v q
FRESH_DB=1 scripts/start.sh
trap scripts/stop.sh EXIT
dotnet test tests/Cap_Web.Tests.csproj -nologo
