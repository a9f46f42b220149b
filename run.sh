#!/usr/bin/env bash
# Builds, tests, starts and stops the parts of Security (see README.md).
# ./run.sh build | test | psid | ldap | ws | web | stop
set -eu
ROOT=$(cd "$(dirname "$0")" && pwd)
cd "$ROOT"
INSTALL=${INSTALL:-$ROOT/install}
LDAP_PORT=${LDAP_PORT:-3890}
WS_PORT=62819
WEB_PORT=${WEB_PORT:-8080}
FCGI_BASE=${FCGI_BASE:-9000}

env_for() { export MONO_EVENTLOG_TYPE=local:$INSTALL/logs/eventlog; mkdir -p "$INSTALL/logs/eventlog" "$INSTALL/run"; }

build() { dotnet build Security.sln -nologo -v q -clp:ErrorsOnly; }

psid() { env_for; cd "$INSTALL/bin" && exec mono PsidWrapper.exe; }

ldap() {
	env_for
	local d=$INSTALL/run/ldap
	rm -rf "$d" && mkdir -p "$d/data"
	sed "s|@DATA@|$d/data|g" stubs/ldap/slapd.conf > "$d/slapd.conf"
	slapadd -q -f "$d/slapd.conf" -l stubs/ldap/users.ldif
	slapd -f "$d/slapd.conf" -h "ldap://127.0.0.1:$LDAP_PORT/"
	for i in $(seq 50); do ldapsearch -x -H "ldap://127.0.0.1:$LDAP_PORT/" -b "" -s base >/dev/null 2>&1 && return 0; sleep 0.2; done
	echo "slapd did not start" >&2; return 1
}

# site NAME SITE_DIR PORT FASTCGI_PORT PAGE: mono-fastcgi-server4 behind nginx, run in the bin folder.
site() {
	env_for
	local d=$INSTALL/run/$1
	mkdir -p "$d/tmp"
	cat > "$d/nginx.conf" <<CONF
daemon off;
pid $d/nginx.pid;
error_log $d/nginx-error.log;
events {}
http {
	access_log off;
	client_body_temp_path $d/tmp; fastcgi_temp_path $d/tmp; proxy_temp_path $d/tmp; uwsgi_temp_path $d/tmp; scgi_temp_path $d/tmp;
	server {
		listen 127.0.0.1:$3;
		root $2;
		location / {
			fastcgi_pass 127.0.0.1:$4;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
		}
	}
}
CONF
	(cd "$INSTALL/bin" && exec fastcgi-mono-server4 "/applications=/:$2" "/socket=tcp:127.0.0.1:$4" > "$d/fastcgi.log" 2>&1) &
	echo $! > "$d/fastcgi.pid"
	nginx -c "$d/nginx.conf" > "$d/nginx.out" 2>&1 &
	for i in $(seq 120); do curl -sf -o /dev/null "http://127.0.0.1:$3/$5" && return 0; sleep 1; done
	echo "$1 did not start" >&2; return 1
}

ws() { site ws "$ROOT/PSIDServer" $WS_PORT $((FCGI_BASE + 1)) "UserService.asmx?wsdl"; }

web() { site web "$ROOT/PsidWebApplication" $WEB_PORT $((FCGI_BASE + 2)) "Default.aspx"; }

stop() {
	for p in "$INSTALL"/run/*/*.pid "$INSTALL"/run/ldap/data/slapd.pid; do
		[ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null; rm -f "$p"
	done
	return 0
}

# The tests get their own install folder, ports and configuration under tests/run.
test() {
	build
	INSTALL=$ROOT/tests/run LDAP_PORT=13890 WEB_PORT=18080 FCGI_BASE=19000
	rm -rf "$INSTALL" && mkdir -p "$INSTALL" && cp -r install/bin "$INSTALL/bin"
	sed -i "s|<RadiusPort>.*<|<RadiusPort>11812<|; s|127.0.0.1:3890|127.0.0.1:$LDAP_PORT|" "$INSTALL/bin/Configuration3.xml"
	trap stop EXIT
	ldap && ws && web
	local rc=0
	PSID_TEST_BIN=$INSTALL/bin PSID_TEST_WEB=http://127.0.0.1:$WEB_PORT/ \
		mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
		tests/Security.Tests/bin/Security.Tests.dll -noshadow -xml "$INSTALL/results.xml" || rc=$?
	sed -n 's/.*<assembly [^>]*passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' "$INSTALL/results.xml"
	return $rc
}

"${1:-build}"
