#!/bin/bash
# Installs what the tests need, starts their services on 127.0.0.1, builds everything and runs
# every test project. Used by the README and by .ci/run.
set -e
. "$(dirname "$0")/services.sh"

dotnet build FoundationLib.sln
fill_ports tests

dotnet test tests/FoundationLib.Tests --no-build
dotnet test tests/FoundationLib.Web.Tests --no-build
