#!/usr/bin/env bash
# Starts the program with the reader stand-in: a socat pty pair whose program end is linked as /dev/ttyUSB<n>
# (a name Mono lists), the stand-in on the other end (and on 127.0.0.1:<port> for the Bluetooth stand-in with
# --tcp), and the program with the pty ioctl shim and the null sound device, under xvfb-run when there is no
# DISPLAY. The stand-in's console stays in this terminal ("tag 3D9.236B43BD15", "scan 5 1000", "help"); "quit"
# ends everything.
# Usage: stubs/run-with-reader.sh <reader type, e.g. IS1001, "HPR Plus", BLEASR650> [--n 7] [--tcp 7001]
set -euo pipefail
cd "$(dirname "$0")/.."
type=${1:?usage: stubs/run-with-reader.sh <reader type> [--n <ttyUSB number>] [--tcp <port>]}
shift
n=7
tcp=
while [ $# -gt 0 ]; do
    case $1 in
        --n) n=$2; shift 2 ;;
        --tcp) tcp=$2; shift 2 ;;
        *) echo "unknown option: $1" >&2; exit 2 ;;
    esac
done

shim=$PWD/stubs/serial/libptyioctl.so
[ -f "$shim" ] || gcc -shared -fPIC -o "$shim" stubs/serial/ptyioctl.c -ldl
dotnet build stubs/reader/ReaderStandIn.csproj -v q -nologo
exe=bin/Debug/net48/CylaVan.exe
emu=stubs/reader/bin/Debug/net48/ReaderStandIn.exe

port=/dev/ttyUSB$n
emuport=/tmp/cylavan-reader-$n
[ -L "$port" ] && rm -f "$port"
socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$emuport" &
socat_pid=$!
prog_pid=
trap 'set +e; [ -n "$prog_pid" ] && kill -- -"$prog_pid" 2>/dev/null; kill "$socat_pid" 2>/dev/null' EXIT
for _ in $(seq 50); do [ -e "$port" ] && [ -e "$emuport" ] && break; sleep 0.1; done

args=(--type "$type" --port "$emuport")
if [ -n "$tcp" ]; then
    args+=(--tcp "127.0.0.1:$tcp")
    export CYLAVAN_BT_DEVICES="MicroLogger.0000$n=127.0.0.1:$tcp"
fi
run=(env LD_PRELOAD="$shim" ALSA_CONFIG_PATH="$PWD/stubs/asound.conf" MONO_IOMAP=all mono "$exe")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
setsid "${run[@]}" &
prog_pid=$!
echo "Program started; in it choose the reader type and port $port (or Bluetooth), then Connect."
mono "$emu" "${args[@]}"
