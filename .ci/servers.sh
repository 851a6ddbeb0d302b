#!/usr/bin/env bash
# Starts (start) or stops (stop) what the tests and a hand run need, all on 127.0.0.1:
# Xvfb on :99. Each PID is kept in $STATE and stopped by it.
set -u
STATE=${STATE:-/tmp/zalvonor-servers}
cd "$(dirname "$0")/.."

wait_port() { for _ in $(seq 1 100); do (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.2; done; echo "port $1 did not open"; return 1; }

start() {
    mkdir -p "$STATE"
    Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp -noreset > "$STATE/xvfb.log" 2>&1 &
    echo $! > "$STATE/xvfb.pid"
    for _ in $(seq 1 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.1; done
}

stop() {
    for f in "$STATE"/*.pid; do
        [ -e "$f" ] || continue
        kill "$(cat "$f")" 2>/dev/null
        rm -f "$f"
    done
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop"; exit 2 ;;
esac
