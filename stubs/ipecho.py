#!/usr/bin/env python3
"""Stand-in for the public IP-echo web service that SystemInfoHelper.GetClientInternetIpAddress asks.
Answers each GET with the caller's address as plain text, on 127.0.0.1 at the port given (default 8765)."""
import http.server
import sys


class Echo(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = self.client_address[0].encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = http.server.HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Echo)
print("ready", flush=True)
server.serve_forever()
