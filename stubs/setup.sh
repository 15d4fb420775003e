#!/usr/bin/env bash
# Sets up the stand-ins that replace what this machine lacks, for the tests and for a run of the
# program under Mono:
#   - installs Mono, Xvfb and what the stand-ins need from Debian's packages;
#   - builds libwinspool.drv.so (the spooler API, winspool.c) and libptyserial.so (modem-control
#     ioctls on a pty, ptyserial.c) here in stubs/;
#   - the label printer: starts cupsd, adds the raw queue "Barcode" whose device is
#     socket://127.0.0.1:9100, where socat appends each job it receives to $DEVCTRL/barcode.out;
#   - the scale: a pty pair made by socat, the program's end at /dev/ttyUSB0, the scale's end at
#     $DEVCTRL/scale.
# Run it again at any time: it restarts the listener and the pair.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
DEVCTRL=/tmp/devctrl

need=()
for cmd in mono:mono-devel xvfb-run:xvfb xauth:xauth cupsd:cups lp:cups-client socat:socat gcc:gcc; do
    command -v "${cmd%%:*}" >/dev/null || need+=("${cmd#*:}")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

gcc -shared -fPIC -O2 -o "$here/libwinspool.drv.so" "$here/winspool.c"
gcc -shared -fPIC -O2 -o "$here/libptyserial.so" "$here/ptyserial.c" -ldl

mkdir -p "$DEVCTRL"
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done

pkill -f "socat.*TCP-LISTEN:9100" || true
pkill -f "socat.*$DEVCTRL/scale" || true
sleep 0.2
: > "$DEVCTRL/barcode.out"
setsid socat -u TCP-LISTEN:9100,bind=127.0.0.1,reuseaddr,fork "OPEN:$DEVCTRL/barcode.out,creat,append" </dev/null >/dev/null 2>&1 &
lpadmin -p Barcode -E -v socket://127.0.0.1:9100 2>/dev/null
setsid socat PTY,link=/dev/ttyUSB0,raw,echo=0 "PTY,link=$DEVCTRL/scale,raw,echo=0" </dev/null >/dev/null 2>&1 &
for i in $(seq 50); do [ -e /dev/ttyUSB0 ] && [ -e "$DEVCTRL/scale" ] && break; sleep 0.1; done
