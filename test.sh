#!/usr/bin/env bash
# Installs what is missing, builds the game and runs its tests against the real game window.
cd "$(dirname "$0")" && . ./setup.sh || exit 1
dotnet test tests/GameTests
