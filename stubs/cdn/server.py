#!/usr/bin/env python3
"""Stand-in for the game's CDN (cdn.game.example): a static file server on 127.0.0.1.

It serves FOLDER, ignoring query strings, and also answers proxy-form requests
(GET http://cdn.game.example/path), so that with http_proxy=http://127.0.0.1:PORT the game's own
URLs reach it. PORT 0 takes a free port; the first line printed names the port.

Usage: server.py FOLDER PORT
"""
import functools
import sys
import urllib.parse
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class Handler(SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)


def main():
    folder, port = sys.argv[1], int(sys.argv[2])
    handler = functools.partial(Handler, directory=folder)
    with ThreadingHTTPServer(("127.0.0.1", port), handler) as server:
        print(f"CDN stand-in: serving {folder} on 127.0.0.1:{server.server_address[1]}", flush=True)
        server.serve_forever()


if __name__ == "__main__":
    main()
