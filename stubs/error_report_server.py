#!/usr/bin/env python3
"""Stand-in for the error report receiver (not the real service, which cannot be had here).

Takes the form POST that ShowError.SendErrorMessage sends (fields errorMessage, info, version)
and keeps each report as a JSON file in the folder it is given; answers "OK".
Usage: python3 stubs/error_report_server.py FOLDER [PORT]   (listens on 127.0.0.1, default 8766)
"""
import json
import os
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

FOLDER = None


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        report = {k: v[0] for k, v in urllib.parse.parse_qs(body, keep_blank_values=True).items()}
        report["path"] = self.path
        count = len([n for n in os.listdir(FOLDER) if n.endswith(".json")])
        with open(os.path.join(FOLDER, "report-%d.json" % (count + 1)), "w", encoding="utf-8") as f:
            json.dump(report, f, ensure_ascii=False)
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", "2")
        self.end_headers()
        self.wfile.write(b"OK")


def main():
    global FOLDER
    FOLDER = os.path.abspath(sys.argv[1])
    os.makedirs(FOLDER, exist_ok=True)
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8766
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("Error report stand-in on http://127.0.0.1:%d/ keeping reports in %s" % (server.server_address[1], FOLDER), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
