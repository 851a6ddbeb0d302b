#!/usr/bin/env bash
# Builds the whole solution, then runs every test assembly under Mono with xunit's console
# runner (an X display must be up: see .ci/servers.sh). Ends with "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
runner="$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=tests/results
rm -rf "$out" && mkdir -p "$out"
if ! dotnet build ZalvoNor.sln -nologo -v q -clp:ErrorsOnly; then
    echo "0 passed, 1 failed"
    exit 1
fi
crashed=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
    name=$(basename "$dll" .dll)
    (cd "$(dirname "$dll")" && timeout 1200 mono "$runner" "$name.dll" -xml "../../../../results/$name.xml" -noshadow)
    [ -s "$out/$name.xml" ] || { echo "$name: no results"; crashed=$((crashed + 1)); }
done
awk -F'"' -v c="$crashed" '/<assembly /{for(i=1;i<NF;i++){if($i~/ passed=$/)p+=$(i+1); if($i~/ failed=$/)f+=$(i+1)}} END{printf "%d passed, %d failed\n",p,f+c; exit (f+c>0)}' /dev/null "$out"/*.xml
