#!/bin/bash
# Installs what BelviTor needs on Debian (run as root) and starts the Firebird server with SYSDBA's password
# set to the program's default (masterkey).
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete xvfb xauth firebird3.0-server firebird3.0-utils imagemagick xdg-utils > /dev/null
if ! dotnet --version > /dev/null 2>&1; then
	echo "the .NET SDK (dotnet) is needed to build" >&2; exit 1
fi

# Firebird: stop a running server, set SYSDBA's password in the security database (embedded access), start the server
pkill -x fbguard 2>/dev/null || true
pkill -x firebird 2>/dev/null || true
sleep 1
echo "alter user SYSDBA password 'masterkey'; commit;" | \
	isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb > /dev/null
fbguard -daemon -forever
for i in $(seq 1 20); do
	(exec 3<>/dev/tcp/127.0.0.1/3050) 2> /dev/null && break
	sleep 0.5
done
echo "Firebird is running on localhost:3050 (SYSDBA/masterkey)"
