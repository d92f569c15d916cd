#!/usr/bin/env bash
# Starts the page with start.sh, posts to it as CDSL would and checks what comes back.
cd "$(dirname "$0")/.." || exit 1
rm -f src/ErrorLog.txt
setsid bash start.sh > /tmp/pledge-start.log 2>&1 &
trap "kill -- -$! 2>/dev/null" EXIT
url=http://127.0.0.1:8080/PledgeCDSLResponse.aspx
for i in $(seq 150); do [ "$(curl -s -o /dev/null -w '%{http_code}' $url)" = 200 ] && break; sleep 2; done
passed=0 failed=0
ok() { if [ $? = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $1"; fi; }
post() { out=$(curl -s $url "$@" | sed 's/&quot;/"/g'); }
has() { grep -qF -- "$1" <<< "$out"; }
logged() { grep -cF -- "$1" src/ErrorLog.txt; }

post -d reqid=R1 -d pledgeidentifier=P1 --data-urlencode 'pledgeresdtls=[{"isin":"INE009A01021","quantity":"40","status":"success"},{"isin":"INE040A01034","quantity":"7","status":""}]'
first=$out
has '<div id="divMessage">Pledge request R1: 1 of 2 ISINs accepted by CDSL</div>' \
    && [ "$(grep -o '<td>[^<]*</td>' <<< "$out" | tr -d '\n')" = "<td>INE009A01021</td><td>40</td><td>INPROGRESS</td><td>INE040A01034</td><td>7</td><td>FAILURE</td>" ] \
    && has 'value="[{"ISIN":"INE009A01021","Quantity":"40","Status":"success"},{"ISIN":"INE040A01034","Quantity":"7","Status":""}]"' \
    && [ "$(logged 'CDSL Pledge response:reqid=R1&')" = 1 ]
ok "the job: message, grid, MTFResponse and log"

post -d reqid=R2 --data-urlencode 'pledgeresdtls=[{"isin":"INE009A01021","quantity":"1","status":"Success"}]'
has '<div id="divMessage"></div>' && ! has '<table'
ok "a post without pledgeidentifier is not processed"

post -d reqid=R3 -d pledgeidentifier=P3 -d pledgeresdtls=notjson
has 'Your Pledge request is failed due to some error, Kindly contact the Administrator' && [ "$(logged 'CDSL Pledge Response Exceeption')" = 1 ]
ok "pledgeresdtls that is not JSON shows the failure message and is logged"

field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\)\".*/\1/p" <<< "$first"; }
post --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" -d btn_ok=OK
has '<td>INE009A01021</td><td>40</td><td>INPROGRESS</td>' && has '<div id="divMessage"></div>' && [ "$(logged 'CDSL Pledge response:')" = 3 ]
ok "OK posts back: grid stays, message empty, nothing processed again"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
