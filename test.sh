#!/usr/bin/env bash
# Builds everything and runs every test under Mono; the tests start the site and its services
# once (./start.sh) and this script stops them again if it was not running before.
# Ends with the line "N passed, N failed".
set -uo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
cd "$ROOT"
export MONO_IOMAP=all
dotnet build CRMS.sln -v q -nologo -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
for stub in SqlServer/SqlServer LicenceServer/LicenceServer; do
  dotnet build -c Release -v q -nologo -clp:ErrorsOnly stubs/$stub.csproj || { echo "0 passed, 1 failed"; exit 1; }
done
was_running=0; ./start.sh status 2>/dev/null | grep -q "nginx running" && was_running=1
[ $was_running = 1 ] || trap './start.sh stop >/dev/null 2>&1' EXIT
[ $was_running = 1 ] || ./start.sh fresh >/dev/null || { echo "0 passed, 1 failed"; exit 1; }
RUNNER=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$RUNNER" tests/bin/Lorrolio.CRMS.Tests.dll -noshadow -parallel none -xml "$ROOT/.run/tests.xml" "$@" >"$ROOT/.run/tests.out" 2>&1 </dev/null
rc=$?
cat "$ROOT/.run/tests.out"
python3 - "$ROOT/.run/tests.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find('assembly')
    total, failed = int(a.get('total')), int(a.get('failed')) + int(a.get('errors', 0))
    print(f"{total - failed - int(a.get('skipped'))} passed, {failed} failed" + (f", {a.get('skipped')} skipped" if int(a.get('skipped')) else ""))
except Exception as e:
    print("0 passed, 1 failed")
PY
exit $rc
