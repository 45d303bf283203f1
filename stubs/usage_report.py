#!/usr/bin/env python3
"""Stand-in for the maker's usage-report server (version.php), which can't be had here.

The program's reportUsing() fetches
http://beacon-tools.example/software/pi4-tx/version.php?pi4message=...&cwmessage=...
Start this on 127.0.0.1 and set http_proxy=http://127.0.0.1:PORT for the program: the request
then comes here as a proxy request. Each report is answered and appended to the log as one line:
time (UTC), pi4message, cwmessage, tab-separated and URL-decoded.

usage: usage_report.py [PORT [LOGFILE]]   (defaults 8099 and usage_report.log)
"""
import sys
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8099
LOG = sys.argv[2] if len(sys.argv) > 2 else "usage_report.log"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if not url.path.endswith("/version.php"):
            self.send_error(404)
            return
        query = parse_qs(url.query, keep_blank_values=True)
        line = "\t".join([time.strftime("%Y-%m-%d %H:%M:%S", time.gmtime()),
                          query.get("pi4message", [""])[0], query.get("cwmessage", [""])[0]])
        with open(LOG, "a") as log:
            log.write(line + "\n")
        body = b"OK\n"
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
