#!/bin/sh
# Runs the given command against the stand-ins in stubs/: the two hosts that Sender.Soc opens a
# socket to map to 127.0.0.1 (added once to /etc/hosts), every request goes through the gateway
# on 127.0.0.1:80 as its proxy, and where there is no display, Xvfb with openbox gives one (the
# wait form is activated only under a window manager).
grep -q ' www.beeline.ru ' /etc/hosts || echo '127.0.0.1 www.beeline.ru www.freesms.mts.by ' >> /etc/hosts
if [ -z "$DISPLAY" ]; then
    n=77
    while [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
    Xvfb :$n -screen 0 800x600x24 >/dev/null 2>&1 & xvfb=$!
    export DISPLAY=:$n
    sleep 2
    openbox >/dev/null 2>&1 & wm=$!
    sleep 1
fi
http_proxy=http://127.0.0.1:80 "$@"
status=$?
[ -n "$xvfb" ] && kill $wm $xvfb
exit $status
