#!/usr/bin/env bash
# The README's test command: builds the solution, then runs every test under Mono in Xvfb,
# with HOME pointed at a folder of the run's own so the tests' registry is their own.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build PrireFen.slnx -nologo -v q -clp:ErrorsOnly
PKGS=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
RUNNER="$PKGS/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
TESTHOME=$(mktemp -d)
rc=0
HOME="$TESTHOME" MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$RUNNER" tests/bin/Debug/net48/PrireFen.Tests.dll -noshadow -parallel none -xml "$TESTHOME/results.xml" "$@" || rc=$?
python3 - "$TESTHOME/results.xml" <<'PY' || true
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $rc
