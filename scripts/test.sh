#!/usr/bin/env bash
# Builds the solution and runs the tests on a clean checkout; installs Mono and PostgreSQL when they are missing.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v pg_ctlcluster >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete postgresql >/dev/null
fi
export MONO_IOMAP=all
dotnet build ObvoRa.sln -nologo -v q
# PostgreSQL and the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1,14330 for the database tests.
bash stubs/SqlServer/start.sh
dotnet test tests/ObvoRa.Tests/ObvoRa.Tests.csproj --no-build -nologo
