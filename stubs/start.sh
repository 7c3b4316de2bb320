#!/usr/bin/env bash
# Starts AnaCps against the radio stand-in: a socat pty pair, the stand-in (stubs/RadioStub) on one
# end, and the program, with the pty shim (stubs/ptyshim.c) preloaded, on the other.
# Usage: bash stubs/start.sh [MEMORYFILE [PASSWORD [MODEL]]]   (the stand-in's arguments)
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
dotnet build -v q
export LD_PRELOAD=$PWD/stubs/ptyshim.so
trap 'kill $(jobs -p) 2>/dev/null' EXIT
socat pty,raw,echo=0,link=/tmp/anacps-port pty,raw,echo=0,link=/tmp/anacps-radio &
while [ ! -e /tmp/anacps-radio ]; do sleep 0.1; done
mono stubs/RadioStub/bin/Debug/net48/RadioStub.exe /tmp/anacps-radio "${1:-/tmp/anacps-memory.bin}" "${@:2}" &
echo "Type this port into AnaCps: /tmp/anacps-port"
mono src/bin/Debug/net48/AnaCps.exe
