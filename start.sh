#!/bin/bash
# Starts PrireFen as Outlook would host it: builds the Outlook stand-in (stubs/Outlook, which loads the add-in)
# and the SMS gateway stand-in (stubs/SmsGateway), starts the gateway on a free port and runs the host against it.
# Needs an X display; on a headless machine: xvfb-run -a bash start.sh
set -e
cd "$(dirname "$0")"
dotnet build stubs/SmsGateway/SmsGateway.csproj -nologo -v q
dotnet build stubs/Outlook/Outlook.csproj -nologo -v q

LOG=$(mktemp)
mono stubs/SmsGateway/bin/Debug/net48/SmsGateway.exe --port 0 >"$LOG" 2>&1 &
GATEWAY_PID=$!
trap 'kill $GATEWAY_PID 2>/dev/null; rm -f "$LOG"' EXIT
URL=
for i in $(seq 1 100); do
	URL=$(sed -n 's|^listening on \(http://[^ ]*\)/$|\1|p' "$LOG")
	[ -n "$URL" ] && break
	kill -0 $GATEWAY_PID 2>/dev/null || { cat "$LOG" >&2; exit 1; }
	sleep 0.2
done
[ -n "$URL" ] || { echo "gateway stand-in did not start" >&2; cat "$LOG" >&2; exit 1; }
echo "gateway stand-in: $URL"
MONO_IOMAP=all mono stubs/Outlook/bin/Debug/net48/OutlookHost.exe --gateway "$URL" --data stubs/Office/OutlookStore.json "$@"
