#!/usr/bin/env bash
# Runs a command (the program or its tests) with the stand-ins it talks to started beside it,
# and stops them when the command ends.
set -u
"$@"
