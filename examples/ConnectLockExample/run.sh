#!/bin/sh
# Builds and runs the ConnectLock example against the stand-ins in stubs/, starting the SMTP
# stand-in first and showing the notice it received.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q .
rm -rf bin/mail && mkdir -p bin/mail
/usr/bin/python3 ../../stubs/smtp_server.py --port 2525 --user desk@hotel.test --password secret --outdir bin/mail > bin/smtp.out 2>&1 &
server=$!
trap 'kill $server' EXIT
until grep -q ready bin/smtp.out; do sleep 0.2; done
MONO_IOMAP=all mono bin/Debug/net48/ConnectLockExample.exe
cat bin/mail/*
