#!/bin/sh
set -e
r=$(mktemp -d)
mkdir -p $r/DATA $r/XML/Talk $r/XML/Tactics $r/BIN
put() { for n; do [ $n = c ] && printf '\1\0\0\0' || head -c $n /dev/zero | tr '\0' $f; done; }
f='\0' put c 412 c 408 c 560 c 404 c 408 >$r/DATA/Talk.bin
f=A put c 24 c 1160 c 16 c 4 c 28 4 c 4 c 8 c 4 c 44 c 4 c 4 c 12 c 4 c 8 >$r/DATA/Tactics.bin
out=$(dotnet run --project src/BinXmlConverter2 -- $r)
echo "$out"
[ $(echo "$out" | grep -cxE 'TalkCounts=1(,1){4}|TacticsCounts=1(,1){7}|.*firstDiff:-1') = 4 ] && echo '1 passed, 0 failed'
