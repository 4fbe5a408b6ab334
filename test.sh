#!/bin/bash
# Builds and starts the site on ports of its own, checks its jobs with curl, then stops it.
cd "$(dirname "$0")"
URL=http://127.0.0.1:18080 PAGE=$(mktemp) PASS=0 FAIL=0
PNG=iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC
set -m
PORT=18080 FCGI=19000 ./start.sh > /dev/null 2>&1 &
disown
trap "kill -- -$!; rm -f $PAGE* src/files/test-*.png" EXIT
check()
{
    if eval "$2"; then PASS=$((PASS + 1)); else FAIL=$((FAIL + 1)); echo "FAIL: $1"; fi
}
post()
{
    curl -s -o /dev/null -w '%{http_code}' --data-urlencode contentType=image/png --data-urlencode base64=$PNG --data-urlencode "fileName=$1" $URL/api/export/file
}
for i in $(seq 120); do curl -sf -o $PAGE $URL/WebForm1.aspx && break; sleep 1; done

check "page shows six rows, one chart each" '[ $(grep -c "_rowid\"" $PAGE) = 6 ] && [ $(grep -c "class=\"RadHtmlChart\"" $PAGE) = 6 ]'
check "every data cell has a 1px #e7e7e7 border" '[ $(grep -o "border-color:#E7E7E7;border-width:1px" $PAGE | wc -l) = 72 ]'
check "row 2's chart shows prowid 2's values" '[ "$(grep -o "ctl01_RadHtmlChart1.*" $PAGE | grep -o "height=\"[0-9]*\" f" | tr -dc "0-9\n" | xargs)" = "20 50 70 80 5" ]'
check "proxy saves a .png" '[ $(post test-a.png) = 200 ] && [ "$(base64 -w0 src/files/test-a.png)" = $PNG ]'
check "proxy refuses a .txt and an empty name" '[ $(post test-a.txt) = 400 ] && [ $(post "") = 400 ]'
check "proxy keeps a name with folders in src/files" '[ $(post ../x/test-b.png) = 200 ] && [ -f src/files/test-b.png ]'
content()
{
    python3 -c "import re, sys, zlib; print(zlib.decompressobj().decompress(re.search(b'stream\r?\n(.*?)endstream', open(sys.argv[1], 'rb').read(), re.S).group(1)).decode())" $1 2> /dev/null
}
for id in $(grep -o "RadGrid1_ctl0._RadHtmlChart1" $PAGE); do post $id.png > /dev/null; done
curl -s -D $PAGE.h -o $PAGE.pdf -d __EVENTTARGET=RadGrid1 -d __EVENTARGUMENT=ExportToPdf --data-urlencode __VIEWSTATE=$(sed -n 's/.*id="__VIEWSTATE" value="\([^"]*\)".*/\1/p' $PAGE) $URL/WebForm1.aspx
content $PAGE.pdf > $PAGE.c
check "ExportToPdf answers the grid as a PDF: cell texts, one image a row" 'grep -qi "^content-type: application/pdf" $PAGE.h && [ "$(head -c4 $PAGE.pdf)" = %PDF ] && [ $(grep -c " Do" $PAGE.c) = 6 ] && grep -q "(Arun) Tj" $PAGE.c'

echo "$PASS passed, $FAIL failed"
[ $FAIL = 0 ]
