#!/usr/bin/env bash
# Starts the tray program with the stand-ins it needs, under xvfb-run where there is no display.
set -e
cd "$(dirname "$0")"
bash stubs/services.sh
dotnet build -nologo -v q src
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
	exec mono src/bin/Debug/net48/trayBlueADL2WEB.exe
else
	exec xvfb-run -a mono src/bin/Debug/net48/trayBlueADL2WEB.exe
fi
