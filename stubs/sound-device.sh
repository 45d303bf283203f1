#!/usr/bin/env bash
# Stand-in for the sound device: these machines have no sound card. Starts JACK with its dummy
# driver at the program's 12000 Hz, paced in real time, unless a JACK server already runs.
# PortAudio then lists host API "JACK Audio Connection Kit" with one device, "system".
# The pid of a jackd started here is written to /tmp/pi4-tx-jackd.pid.
export JACK_NO_START_SERVER=1
if [ "$(jack_wait -c 2>/dev/null)" != "running" ]; then
  jackd -r -d dummy -r 12000 -p 1000 >/tmp/pi4-tx-jackd.log 2>&1 &
  echo $! >/tmp/pi4-tx-jackd.pid
  jack_wait -w -t 10 >/dev/null 2>&1
fi
