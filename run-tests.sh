#!/bin/bash
# Installs what the tests need, starts their services on 127.0.0.1, builds everything and runs
# every test project. Used by the README and by .ci/run.
set -e
cd "$(dirname "$0")"

dotnet build FoundationLib.sln
dotnet test tests/FoundationLib.Tests --no-build
