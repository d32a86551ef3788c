#!/usr/bin/env bash
# Builds everything, starts the trace agent and the BizTalk host stand-ins that the scenario tests
# drive, runs every test project one after the other (they share one trace session), then stops them.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Acme.sln || exit 1
mono stubs/TraceMonitor/bin/Debug/net48/BTS.Testing.TraceMonitor.exe /agent &
agent=$!
mono stubs/BizTalkHost/bin/Debug/net48/BizTalkHost.exe &
host=$!
trap 'kill $agent $host 2>/dev/null' EXIT
for port in 8731 8732; do
    for attempt in $(seq 100); do
        (exec 3<>"/dev/tcp/localhost/$port") 2>/dev/null && break
        sleep 0.2
    done
done
dotnet test Acme.sln --no-build -m:1
