#!/usr/bin/env bash
# Writes the example's inputs into the folder given: a.mp3 (6 s), b.wav (4 s) and c.mp4 (5 s).
set -euo pipefail
mkdir -p "$1" && cd "$1"
for i in $(seq 231); do printf '\xff\xfb\x90\x00'; head -c 413 /dev/zero; done > a.mp3
{ printf 'RIFF\x24\x7d\x00\x00WAVEfmt \x10\x00\x00\x00\x01\x00\x01\x00\x40\x1f\x00\x00\x40\x1f\x00\x00\x01\x00\x08\x00data\x00\x7d\x00\x00'; head -c 32000 /dev/zero | tr '\0' '\200'; } > b.wav
{ printf '\x00\x00\x00\x14ftypisom\x00\x00\x02\x00isom\x00\x00\x00\x74moov\x00\x00\x00\x6cmvhd'; head -c 12 /dev/zero; printf '\x00\x00\x03\xe8\x00\x00\x13\x88'; head -c 80 /dev/zero; } > c.mp4
