#!/bin/bash
# Builds everything and runs all tests on a clean checkout.
# Installs Mono and Xvfb from Debian when they are missing; the tests start the stand-ins they need.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb >/dev/null
fi
export MONO_IOMAP=all
# Mono's file dialogs open in the desktop folder and refuse a typed path while it is missing.
mkdir -p "$HOME/Desktop"
dotnet build Torlafen.slnx -nologo -v:minimal
# Each test is listed as it ends. A test that runs for 10 minutes is taken as hung: the test host is
# stopped and the test named. Then the other tests run once more, and the hung one alone after them:
# it must run and pass, and a test that failed in the first run fails the whole run still.
# A test host that doesn't exit once all its tests have passed is stopped, and the run stands.
log=$(mktemp)
run_tests() {
  timeout -k 30s 60m xvfb-run -a dotnet test tests/Torlafen.Tests/Torlafen.Tests.csproj --no-build -nologo -v:minimal \
    --logger "console;verbosity=normal" --blame-hang-timeout 10m --blame-hang-dump-type none "$@" 2>&1 | tee "$log" && return 0
  grep -q "Finished: *Torlafen.Tests" "$log" && ! grep -q "^  Failed \|\[FAIL\]" "$log" && echo "All tests passed; the test host was stopped."
}
# The failed tests are named again at the end, where a cut log still shows them.
fail_naming_failed() { echo "Failed:"; grep "^  Failed " "$log"; exit 1; }
if ! run_tests; then
  grep -q "inactivity time" "$log" || fail_naming_failed
  hung=$(grep -A1 "The test running when the crash occurred" "$log" | tail -1 | sed 's/^[[:space:]]*//; s/[[:space:]]*$//' || true)
  # A test host that hangs before any test has ended (Mono, now and then, while xunit starts) runs them all once more.
  if [ -z "$hung" ] && ! grep -q "^  Passed \|^  Failed " "$log"; then
    echo "The test host hung before any test ended: the tests run once more."
    run_tests || fail_naming_failed
    exit 0
  fi
  [ -n "$hung" ] || fail_naming_failed
  failed=$(grep "^  Failed \|\[FAIL\]" "$log" || true)
  echo "$hung hung: the other tests run once more, then $hung alone."
  run_tests --filter "FullyQualifiedName!=${hung%%(*}"
  run_tests --filter "FullyQualifiedName=${hung%%(*}"
  grep -qF "  Passed $hung [" "$log" || { echo "$hung did not run alone."; exit 1; }
  [ -z "$failed" ] || { echo "Failed in the first run:"; echo "$failed"; exit 1; }
fi
