#!/bin/sh
# Builds the program, runs it once on two folder trees made under a temporary folder, and checks both are gone.
dotnet build src -nologo -v q || exit 1
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
mkdir -p "$tmp/a/sub" "$tmp/b"
touch "$tmp/a/file" "$tmp/a/sub/file" "$tmp/b/file"
mkdir "$tmp/kept" && touch "$tmp/kept/file" && ln -s "$tmp/kept" "$tmp/a/link"
dotnet run --no-build --project src -- "$tmp/a" "$tmp/b"
if [ ! -e "$tmp/a" ] && [ ! -e "$tmp/b" ] && [ -e "$tmp/kept/file" ]; then
    echo "1 passed, 0 failed"
else
    echo "0 passed, 1 failed"
    exit 1
fi
