#!/bin/bash
# Stand-in for the shell of a SimPad / LinkBox / CPU module (the device ObbeNor services over ssh/scp).
# sshd runs it as ForceCommand with the folder that plays the device's root file system:
#   ForceCommand /path/device-shell.sh /tmp/simpad-root
# Absolute device paths in the command are moved under that folder; device programs (vs2, nvram,
# sp-sysinfo, vs2-sysinfo, systemctl, systemd-run, sudo) run as the stand-ins in bin/.
ROOT="$1"
BIN="$(cd "$(dirname "$0")" && pwd)/bin"
export SIMPAD_ROOT="$ROOT"
export PATH="$BIN:$PATH"
cmd=$(printf '%s' "$SSH_ORIGINAL_COMMAND" | sed -E "s#(^|[ ;'\"])/#\1$ROOT/#g")
echo "$SSH_ORIGINAL_COMMAND" >> "$ROOT/commands.log"
first=${cmd%% *}
if [ ! -x "$first" ] && [ -x "$BIN/$(basename "$first")" ]; then
    cmd="$BIN/$(basename "$first")${cmd:${#first}}"
fi
exec bash -c "$cmd"
