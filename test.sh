#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono with a virtual X display.
# A run that hangs is stopped after 25 minutes and fails (timeout's 124 comes through pipefail).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/BeldaviaDrawTool.Tests -c Release -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
timeout -k 60 1500 xvfb-run -a mono "$runner" tests/BeldaviaDrawTool.Tests/bin/Release/net48/BeldaviaDrawTool.Tests.dll -noshadow -parallel none | tee /tmp/beldavia-tests.log
