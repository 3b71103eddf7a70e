#!/usr/bin/env bash
# Builds the library, the example and the tests, then runs the tests under Mono on a virtual
# display. The last line it prints is "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"

dotnet build example/DockingFrames.Example/DockingFrames.Example.csproj -c Release -nologo -v q
dotnet build tests/DockingFrames.Tests/DockingFrames.Tests.csproj -c Release -nologo -v q

runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
status=0
xvfb-run -a mono "$runner" tests/DockingFrames.Tests/bin/Release/net48/DockingFrames.Tests.dll \
    -noshadow -parallel none -xml tests/DockingFrames.Tests/bin/results.xml || status=$?

python3 - tests/DockingFrames.Tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
exit $status
