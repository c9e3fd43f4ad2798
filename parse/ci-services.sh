# Sourced by .ci/run from the repo root: installs and starts the services that the game's runs
# and tests reach on 127.0.0.1: parse-server on PostgreSQL (parse/start.sh; "bash parse/start.sh
# stop" stops it) and the coupon server (stubs/CouponServer; "kill $COUPON_PID" stops it), which
# starts with no code used yet.
bash parse/install.sh
bash parse/start.sh
# the tests start from empty single-map rankings
(cd / && runuser -u postgres -- psql -q -d "${PARSE_DB:-parse}" -c 'TRUNCATE "SingleRank"')
dotnet build stubs/CouponServer/CouponServer.csproj -nologo -v q
export COUPON_PORT=${COUPON_PORT:-8089}
export COUPON_URL=${COUPON_URL:-http://127.0.0.1:$COUPON_PORT/}
export COUPON_STATE=$(mktemp)
nohup dotnet stubs/CouponServer/bin/Debug/net10.0/CouponServer.dll >"$COUPON_STATE.log" 2>&1 &
COUPON_PID=$!
for i in $(seq 30); do curl -s -o /dev/null "$COUPON_URL" && break; sleep 1; done
