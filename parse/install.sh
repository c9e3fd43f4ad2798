#!/bin/bash
# Installs what start.sh needs when it is missing: PostgreSQL and curl (Debian's packages) and
# the npm packages of package-lock.json.
set -e
cd "$(dirname "$0")"
if ! command -v pg_ctlcluster >/dev/null || ! command -v curl >/dev/null; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql curl
fi
[ -d node_modules/parse-server ] || npm ci
