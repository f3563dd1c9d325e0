#!/usr/bin/env bash
# Builds RegServer, then runs the real RegServer.exe under Mono with its answers on standard input,
# against a fresh registry folder (MONO_REGISTRY_PATH), never /etc/mono/registry.
set -u
cd "$(dirname "$0")/.."
dotnet build -nologo -v q RegServer.csproj >/dev/null || { echo "build failed"; exit 1; }
export MONO_REGISTRY_PATH=$(mktemp -d)
trap 'rm -rf "$MONO_REGISTRY_PATH"' EXIT
run() { printf "$1" | mono bin/Debug/net48/RegServer.exe 2>&1; }
has() { grep -qF -- "$2" <<<"$1" || { echo "no '$2' in:"; echo "$1"; return 1; }; }

register() {
  has "$(run 'alpha\nsalesdb\ndb1\n\n')" "Server (alpha) Registered successfully..." &&
  local out=$(run 'alpha\n\n\n\n\n') &&
  has "$out" "Database (salesdb)" && has "$out" "Database Server address (db1)" &&
  has "$out" "File Server address (ftp://db1/)"
}
update() {
  run 'beta\nhrdb\nold\n\n' >/dev/null
  run 'beta\nyes\n\nnew\n\n' >/dev/null
  local out=$(run 'beta\n\n\n\n\n')
  has "$out" "Database (hrdb)" && has "$out" "Database Server address (new)"
}
delete() {
  run 'gamma\nx\ny\n\n' >/dev/null
  has "$(run 'gamma\nYes\n')" "Server Registration deleted successfully..." &&
  ! has "$(run 'gamma\n\n\n\n')" "already exists" >/dev/null
}
error() { has "$(MONO_REGISTRY_PATH=/dev/null/registry run 'delta\n')" "Error :"; }

passed=0 failed=0
for t in register update delete error; do
  if $t; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $t"; fi
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
