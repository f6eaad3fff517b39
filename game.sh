#!/usr/bin/env bash
# Builds and starts the game from its build output, so that its relative paths resolve.
# An argument picks another start: `final` for the final fight stage, `editor` for the level editor.
cd "$(dirname "$0")" && . ./setup.sh || exit 1
out=$(dotnet build src/Game.csproj -v q -nologo) || { echo "$out"; exit 1; }
cd src/bin/Debug/net10.0 && exec dotnet Game.dll "$@"
