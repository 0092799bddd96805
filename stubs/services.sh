#!/usr/bin/env bash
# Starts what the program needs besides itself, each a stand-in (see README.md): MariaDB for the
# local SQL Server database, loaded with src/schema.sql and src/seed.sql when it is new, and the
# portal's web-service stand-in (stubs/PortalService) on 127.0.0.1:8731.
set -e
cd "$(dirname "$0")/.."
if ! mysqladmin ping >/dev/null 2>&1; then
	mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
	(mysqld_safe >/tmp/mysqld_safe.log 2>&1 &)
	for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
if ! mysql -e 'USE BlueADL' 2>/dev/null; then
	mysql < src/schema.sql
	mysql BlueADL < src/seed.sql
fi
mysql -e 'USE Portal' 2>/dev/null || mysql < stubs/PortalService/portal.sql
if ! (exec 3<>/dev/tcp/127.0.0.1/8731) 2>/dev/null; then
	dotnet build -nologo -v q stubs/PortalService >/tmp/portal-build.log
	(nohup mono stubs/PortalService/bin/Debug/net48/PortalService.exe >/tmp/portal-service.log 2>&1 &)
	for i in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/8731) 2>/dev/null && break; sleep 1; done
fi
