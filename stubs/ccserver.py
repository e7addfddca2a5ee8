"""Stand-in for the CC server, an outside server that can't be had here: the REST API that
src/ElteLor/CCServerClientAPI.cs calls, on 127.0.0.1, with everything kept in memory.
Usage: python3 stubs/ccserver.py PORT USERNAME PASSWORD PARTNER"""
import datetime
import json
import re
import secrets
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

port, credentials = int(sys.argv[1]), sys.argv[2:5]
tokens, contacts, next_id = set(), {}, [1]
NOT_FOUND, UNAUTHORIZED = {"errors": ["Not found"]}, {"errors": ["Unauthorized"]}


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def contact_id(self):
        """Answers 404 or 401 itself and returns False, else the id in the path (None for all contacts)."""
        # The client sends its paths with a doubled leading slash.
        match = re.fullmatch(r"/*api/v1/contacts(?:/(\d+))?", self.path)
        if not match:
            return self.reply(404, NOT_FOUND) or False
        auth = self.headers.get("Authorization", "")
        if not (auth.startswith("Bearer ") and auth[7:] in tokens):
            return self.reply(401, UNAUTHORIZED) or False
        return match.group(1) and int(match.group(1))

    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        if re.fullmatch(r"/*api/v1/access_token", self.path):
            if [body.get(key) for key in ("username", "password", "partner")] != credentials:
                return self.reply(401, UNAUTHORIZED)
            token = secrets.token_hex(16)
            tokens.add(token)
            return self.reply(200, {"access_token": token})
        id = self.contact_id()
        if id is False:
            return
        if id is not None:
            return self.reply(404, NOT_FOUND)
        name = body.get("name")
        if not name:
            return self.reply(422, {"errors": ["name is required"]})
        if any(contact["name"] == name for contact in contacts.values()):
            return self.reply(409, {"errors": ["a contact named " + name + " already exists"]})
        now = datetime.datetime.now(datetime.timezone.utc).isoformat()
        contacts[next_id[0]] = contact = dict(body, id=next_id[0], created_at=now, updated_at=now)
        next_id[0] += 1
        self.reply(200, {"errors": [], "data": contact})

    def do_GET(self):
        id = self.contact_id()
        if id is None:
            self.reply(200, {"errors": [], "data": list(contacts.values())})
        elif id in contacts:
            self.reply(200, {"errors": [], "data": contacts[id]})
        elif id is not False:
            self.reply(404, NOT_FOUND)

    def do_DELETE(self):
        id = self.contact_id()
        if id in contacts:
            self.reply(200, {"errors": [], "data": contacts.pop(id)})
        elif id is not False:
            self.reply(404, NOT_FOUND)


HTTPServer(("127.0.0.1", port), Handler).serve_forever()
