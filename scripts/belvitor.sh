#!/bin/bash
# Starts BelviTor under Mono; arguments are passed on (e.g. -setdb shows the database settings again).
cd "$(dirname "$0")/.."
export USERPROFILE=${USERPROFILE:-$HOME}
exec mono belvitor/bin/Debug/BelviTor.exe "$@"
