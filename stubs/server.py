#!/usr/bin/env python3
"""Stand-in for the maker's web server (obsaViaUserAgent.serverUrl), which can't be reached here.
The program reaches it as its http_proxy, so a request's path is the whole URL. It answers the
update check with playerversion.json beside it, the trial check with the whole days since it first
saw the id, and refuses every registration, as a licence server stand-in must."""
import argparse
import datetime
import http.server
import json
import os
import tempfile
import urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))


def days_since_first_seen(days_file, id):
    try:
        with open(days_file) as f:
            first_seen = json.load(f)
    except (OSError, ValueError):
        first_seen = {}
    now = datetime.datetime.now()
    if id not in first_seen:
        first_seen[id] = now.isoformat()
        with open(days_file, "w") as f:
            json.dump(first_seen, f)
    return (now - datetime.datetime.fromisoformat(first_seen[id])).days


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        query = urllib.parse.parse_qs(url.query, keep_blank_values=True)
        if url.path == "/videodownloader/playerversion.htm":
            with open(os.path.join(HERE, "playerversion.json"), "rb") as f:
                self.answer(200, f.read())
        elif url.path == "/register.php" and "id" in query:
            if "email" in query:
                self.answer(200, b"0")
            else:
                self.answer(200, str(days_since_first_seen(self.server.days_file, query["id"][0])).encode())
        else:
            self.answer(404, b"Not found")

    def answer(self, code, body):
        self.send_response(code)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__)
    parser.add_argument("--port", type=int, default=8088)
    parser.add_argument("--days-file", default=os.path.join(tempfile.gettempdir(), "register-days.json"),
                        help="where the first day each id was seen is kept")
    args = parser.parse_args()
    server = http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.days_file = args.days_file
    server.serve_forever()
