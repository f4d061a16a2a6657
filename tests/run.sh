#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, starts the local servers (tests/servers.sh)
# and runs every csUnit fixture (the first commit's, inside the program, and tests/) under Xvfb.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
cd "$top"
dotnet build tests/tests.csproj -nologo -v q
bash tests/servers.sh
cd tests/bin/Debug/net48
# the settings an installation has in Tools.datapath() (a folder of that name under the working directory)
mkdir -p zenlelio/obd && cp -n defaults/Maintenance.ini zenlelio/obd/
# the first commit's fixtures were written in Central European time (Tools_tests.ReadXMLTimestamp_01)
export TZ=Europe/Berlin
xvfb-run -a mono csUnit.exe OBDMaintenanceWizard.exe tests.dll "$@"
