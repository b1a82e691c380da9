#!/usr/bin/env bash
# Starts PostgreSQL and, unless one already answers on the port, the SQL Server stand-in in the background
# (PID in /tmp/obvora-sqlserver-PORT.pid, log in /tmp/obvora-sqlserver-PORT.log).
# Usage: stubs/SqlServer/start.sh [port [npgsql-connection-string]]; defaults from App.config (14330).
set -euo pipefail
cd "$(dirname "$0")"
port=${1:-$(sed -n 's/.*key="Port" value="\([0-9]*\)".*/\1/p' App.config)}
up() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
service postgresql start >/dev/null
su postgres -c "psql -qc \"ALTER USER postgres PASSWORD 'postgres'\""
up && exit 0
dotnet build -nologo -v q SqlServer.csproj >/dev/null
mono bin/Debug/net48/ObvoRa.Stubs.SqlServer.exe "$port" "${@:2}" >"/tmp/obvora-sqlserver-$port.log" 2>&1 &
echo $! >"/tmp/obvora-sqlserver-$port.pid"
for _ in $(seq 100); do up && exit 0; sleep 0.2; done
cat "/tmp/obvora-sqlserver-$port.log" >&2; exit 1
