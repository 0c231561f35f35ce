#!/usr/bin/env bash
# Stops the web stand-in (server.py) and the mail stand-in (stubs/smtp/server.py) that stubs/web/start.sh
# started; its CA, hosts lines and files stay.
here=$(cd "$(dirname "$0")" && pwd)
for run in "$here/.run" "$here/../smtp/.run"; do
if [ -f "$run/server.pid" ]; then
  pid=$(cat "$run/server.pid")
  kill "$pid" 2>/dev/null || true
  while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
  rm -f "$run/server.pid"
fi
done
