#!/bin/bash
# Starts PostgreSQL, slapd and an SMTP server that prints what it receives on 127.0.0.1, builds
# the example and runs it.
set -e
. "$(dirname "$0")/services.sh"

/usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$SMTPPORT" > "$RUN/smtp.log" 2>&1 &
SMTPPID=$!
trap 'kill $SMTPPID 2>/dev/null; cleanup' EXIT

dotnet build example/FoundationLib.Example -nologo > "$RUN/build.log" || { cat "$RUN/build.log"; exit 1; }
fill_ports example
(cd example/FoundationLib.Example/bin/Debug/net10.0 && dotnet FoundationLib.Example.dll)

sleep 1
echo "--- what the SMTP server received:"
cat "$RUN/smtp.log"
