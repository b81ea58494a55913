#!/usr/bin/env bash
# Construit puis lance LannevioV3 sous Mono (sous Xvfb quand il n'y a pas d'écran).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build LannevioV3.csproj -v q -nologo
cd bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then
	exec mono LannevioV3.exe "$@"
else
	exec xvfb-run -a -s "-screen 0 1280x900x24" mono LannevioV3.exe "$@"
fi
