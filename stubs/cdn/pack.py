#!/usr/bin/env python3
"""Packs the sample content for a run (part of the CDN stand-in).

Copies SAMPLE to OUT. Every *.ab or *.unity3d file of SAMPLE is the source of an asset bundle
and becomes the bundle itself: a zip file with one entry, named by the file's stem (the asset's
name). An .ab source holds the asset's JSON; a .unity3d source names a built file in BIN (the
game's DLL), whose bytes are the asset.

Usage: pack.py SAMPLE OUT BIN
"""
import os
import shutil
import sys
import zipfile


def main():
    sample, out, built = sys.argv[1:4]
    for folder, _, files in os.walk(sample):
        target = os.path.join(out, os.path.relpath(folder, sample))
        os.makedirs(target, exist_ok=True)
        for name in files:
            source, dest = os.path.join(folder, name), os.path.join(target, name)
            stem, ext = os.path.splitext(name)
            if ext in (".ab", ".unity3d"):
                if ext == ".unity3d":
                    with open(source) as f:
                        source = os.path.join(built, f.read().strip())
                with zipfile.ZipFile(dest, "w") as bundle:
                    bundle.write(source, stem + os.path.splitext(source)[1])
            else:
                shutil.copyfile(source, dest)


if __name__ == "__main__":
    main()
