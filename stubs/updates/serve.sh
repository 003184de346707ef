#!/bin/sh
# Stand-in for the firmware update server: serves FirmwareAutoUpdates.xml and one zip per file in
# files/ (zipped at start, so no binaries are kept) on 127.0.0.1.
# Run the program with CYLAVAN_UPDATE_URL=http://127.0.0.1:<port>/
set -e
cd "$(dirname "$0")"
PORT=${1:-8765}
OUT=$(mktemp -d)
cp FirmwareAutoUpdates.xml "$OUT/"
for f in files/*; do
    n=$(basename "$f")
    python3 -m zipfile -c "$OUT/${n%.*}.zip" "$f"
done
exec python3 -m http.server --bind 127.0.0.1 "$PORT" --directory "$OUT"
