#!/bin/bash
# Builds everything and runs the tests under Xvfb; ends with the line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")/.."
export DOTNET_NOLOGO=1 DOTNET_CLI_TELEMETRY_OPTOUT=1
dotnet build BelviTor.sln -nologo -v:q || exit 1
export USERPROFILE=${USERPROFILE:-$(mktemp -d /tmp/belvitor-user.XXXXXX)}
PACKAGES=$(dotnet nuget locals global-packages -l | sed -n 's/^global-packages: *//p')
RUNNER=${PACKAGES%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
rm -f /tmp/belvitor-tests.xml
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" tests/BelviTor.Tests/bin/Debug/BelviTor.Tests.dll \
	-noshadow -parallel none -appdomains denied -xml /tmp/belvitor-tests.xml 2>&1 | tee /tmp/belvitor-tests.log
# the totals come from the runner's XML (Mono may fail while finalizing WinForms objects after the run)
python3 - <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse('/tmp/belvitor-tests.xml').getroot().find('assembly')
    failed = int(a.get('failed')) + int(a.get('errors', '0'))
    print("%s passed, %d failed" % (a.get('passed'), failed))
    sys.exit(1 if failed or int(a.get('total')) == 0 else 0)
except Exception as e:
    print("0 passed, 1 failed")
    sys.exit(1)
PY
