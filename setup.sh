#!/usr/bin/env bash
# Installs what a fresh machine lacks to build, run and test the game (xdotool clicks the mouse for
# the editor's test); does nothing where all is there. Sourced by game.sh and test.sh, it also gives
# them a display and a sound output: Xvfb where there is no DISPLAY, and OpenAL's null output where
# there is no sound device.
packages="libfreeimage-dev libfreetype6 fonts-dejavu-core ffmpeg libsdl2-2.0-0 libopenal-dev xvfb xdotool"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || exit 1
fi
# The content tool runs ffmpeg under these names.
for t in ffprobe ffmpeg; do
    command -v mgcb-$t >/dev/null || ln -sf "$(command -v $t)" /usr/local/bin/mgcb-$t
done
(cd "$(dirname "${BASH_SOURCE[0]}")" && dotnet tool restore >/dev/null) || exit 1

if [ -z "$DISPLAY" ]; then
    export DISPLAY=:99
    if ! kill -0 $(cat /tmp/.X99-lock 2>/dev/null) 2>/dev/null; then
        rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
        Xvfb :99 -screen 0 1280x720x24 >/dev/null 2>&1 &
        for i in $(seq 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.1; done
    fi
fi
ls /dev/snd/pcm* >/dev/null 2>&1 || export ALSOFT_DRIVERS=null
