#!/usr/bin/env bash
# Construit puis lance LannevioV3 sous Mono (sous Xvfb quand il n'y a pas d'écran).
set -euo pipefail
ici="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$ici/LannevioV3.csproj" -v q -nologo
"$ici/stubs/servers" start
# services web Apicrypt : le stand-in sert de mandataire
export http_proxy=http://127.0.0.1:8090
# dossier Apicrypt par défaut (Préconfigurer, clefs quand les options n'en donnent pas) : celui des comptes de test
export APICRYPT_KEYPATH="${APICRYPT_KEYPATH:-$ici/stubs/run/apicrypt}"
exe="$ici/bin/Debug/net48/LannevioV3.exe"
if [ -n "${DISPLAY:-}" ]; then
	exec mono "$exe" "$@"
else
	exec xvfb-run -a -s "-screen 0 1280x900x24" mono "$exe" "$@"
fi
