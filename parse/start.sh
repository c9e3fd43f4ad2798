#!/bin/bash
# Starts the game's Parse backend on this machine: PostgreSQL (Debian's cluster "main"), its role
# and database, and parse-server on 127.0.0.1; then seeds what the game reads (seed/).
# A second start leaves running servers and seeded data as they are.
# "start.sh stop" stops parse-server and the PostgreSQL cluster.
# Settings (environment): PARSE_PORT, PARSE_APP_ID, PARSE_MASTER_KEY, PARSE_REST_KEY,
# PARSE_DB, PARSE_DB_USER, PARSE_DB_PASSWORD, PARSE_RUN_DIR (pid and logs).
set -e
cd "$(dirname "$0")"
: "${PARSE_PORT:=1337}" "${PARSE_APP_ID:=localApp}" "${PARSE_MASTER_KEY:=localMasterKey}" "${PARSE_REST_KEY:=localRestKey}"
: "${PARSE_DB:=parse}" "${PARSE_DB_USER:=parse}" "${PARSE_DB_PASSWORD:=parse}" "${PARSE_RUN_DIR:=$PWD/.run}"
ver=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
url=http://127.0.0.1:$PARSE_PORT/parse
pidfile=$PARSE_RUN_DIR/parse-server.pid

if [ "$1" = stop ]; then
	if [ -f "$pidfile" ]; then kill "$(cat "$pidfile")" 2>/dev/null || true; rm -f "$pidfile"; fi
	pg_ctlcluster "$ver" main stop 2>/dev/null || true
	exit 0
fi

mkdir -p "$PARSE_RUN_DIR"
[ -d "/etc/postgresql/$ver/main" ] || pg_createcluster "$ver" main
pg_ctlcluster "$ver" main status >/dev/null 2>&1 || pg_ctlcluster "$ver" main start
pgport=$(pg_lsclusters -h | awk -v v="$ver" '$1 == v && $2 == "main" { print $3 }')

(cd / && runuser -u postgres -- psql -q -p "$pgport" -v ON_ERROR_STOP=1 \
	-v user="$PARSE_DB_USER" -v pw="$PARSE_DB_PASSWORD" -v db="$PARSE_DB") <<'SQL'
SELECT format('CREATE ROLE %I LOGIN PASSWORD %L', :'user', :'pw')
	WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = :'user') \gexec
SELECT format('CREATE DATABASE %I OWNER %I', :'db', :'user')
	WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = :'db') \gexec
SQL

if ! curl -sf "$url/health" >/dev/null; then
	(cd "$PARSE_RUN_DIR" && exec nohup node "$OLDPWD/node_modules/parse-server/bin/parse-server" --host 127.0.0.1 --port "$PARSE_PORT" \
		--appId "$PARSE_APP_ID" --masterKey "$PARSE_MASTER_KEY" --restAPIKey "$PARSE_REST_KEY" \
		--serverURL "$url" \
		--databaseURI "postgres://$PARSE_DB_USER:$PARSE_DB_PASSWORD@127.0.0.1:$pgport/$PARSE_DB" \
		>parse-server.log 2>&1) &
	echo $! >"$pidfile"
	for i in $(seq 60); do curl -sf "$url/health" >/dev/null && break; sleep 1; done
	curl -sf "$url/health" >/dev/null || { cat "$PARSE_RUN_DIR/parse-server.log"; exit 1; }
fi

api() { curl -sf -X "$1" "$url/$2" -H "X-Parse-Application-Id: $PARSE_APP_ID" \
	-H "X-Parse-Master-Key: $PARSE_MASTER_KEY" -H "Content-Type: application/json" "${@:3}"; }
api GET schemas/SingleRank >/dev/null || api POST schemas/SingleRank -d @seed/SingleRank.json >/dev/null
api GET 'classes/Notice?limit=1' | grep -q '"results":\[\]' && api POST classes/Notice -d @seed/notice.json >/dev/null
api PUT config -d @seed/config.json >/dev/null
echo "parse-server ready at $url"
