#!/bin/sh
# Serial-device stand-in: echoes every byte at /tmp/ttySIM0 while the given command runs.
gcc -shared -fPIC -o /tmp/ttysim.so "$(dirname "$0")/ttysim.c" -ldl
socat pty,raw,echo=0,link=/tmp/ttySIM0 exec:cat &
sleep 1
LD_PRELOAD=/tmp/ttysim.so "$@"
r=$?
kill $!
exit $r
