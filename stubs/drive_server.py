#!/usr/bin/env python3
"""Stand-in for the Google Drive v3 server (not the real service, which cannot be had here).

Serves what the helper's client library sends for the calls in 001_PushGdrive/src/GDrive.cs:
files get (metadata with the fields asked for, content with alt=media), files list with its q
forms, and files create and update through the resumable upload. Files and their metadata are
kept in the folder it is given. Only the token written by google_signin.py is accepted.
Usage: python3 stubs/drive_server.py DATA_FOLDER [PORT]   (listens on 127.0.0.1, default 8765)
"""
import datetime
import gzip
import json
import os
import re
import secrets
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

from google_signin import read_token

DATA = None
UPLOADS = {}


def now():
    return datetime.datetime.now(datetime.timezone.utc).strftime("%Y-%m-%dT%H:%M:%S.%f")[:-3] + "Z"


def root_id():
    path = os.path.join(DATA, "root.id")
    if not os.path.exists(path):
        with open(path, "w") as f:
            f.write(secrets.token_urlsafe(12))
    with open(path) as f:
        return f.read().strip()


def meta_path(file_id):
    return os.path.join(DATA, file_id + ".json")


def load(file_id):
    if not re.fullmatch(r"[\w-]+", file_id) or not os.path.exists(meta_path(file_id)):
        return None
    with open(meta_path(file_id), encoding="utf-8") as f:
        return json.load(f)


def save(meta, content):
    with open(meta_path(meta["id"]), "w", encoding="utf-8") as f:
        json.dump(meta, f)
    with open(os.path.join(DATA, meta["id"] + ".bin"), "wb") as f:
        f.write(content)


def all_files():
    return [load(n[:-5]) for n in sorted(os.listdir(DATA)) if n.endswith(".json")]


def split_fields(fields):
    """'a, b, files(c, d)' -> {'a': None, 'b': None, 'files': 'c, d'}"""
    result, depth, start = {}, 0, 0
    for i, ch in enumerate(fields + ","):
        depth += ch == "("
        depth -= ch == ")"
        if ch == "," and depth == 0:
            part = fields[start:i].strip()
            start = i + 1
            if part:
                name, _, sub = part.partition("(")
                result[name.strip()] = sub[:-1] if sub else None
    return result


def select(meta, fields):
    if not fields:
        return {k: meta[k] for k in ("kind", "id", "name", "mimeType")}
    return {k: meta[k] for k in split_fields(fields) if k in meta}


def tokenize(q):
    return re.findall(r"'(?:\\.|[^'\\])*'|!=|[=<>{}]|[\w.]+", q)


def unquote(tok):
    return re.sub(r"\\(.)", r"\1", tok[1:-1])


def parse_query(q):
    """Terms joined by 'and': name op 'value', trashed=false, properties has {key=.. and value=..}."""
    toks, terms, i = tokenize(q), [], 0
    while i < len(toks):
        if toks[i] == "and":
            i += 1
        elif toks[i] == "properties" and toks[i + 1] == "has":
            t = toks[i + 2:i + 11]
            if t[0] != "{" or t[1:3] != ["key", "="] or t[4:7] != ["and", "value", "="] or t[8] != "}":
                raise ValueError("Invalid properties query")
            terms.append(("property", unquote(t[3]), unquote(t[7])))
            i += 11
        else:
            field, op, value = toks[i:i + 3]
            value = unquote(value) if value.startswith("'") else value == "true"
            terms.append((op, field, value))
            i += 3
    return terms


def matches(meta, terms):
    for kind, a, b in terms:
        if kind == "property":
            if (meta.get("properties") or {}).get(a) != b:
                return False
        elif (meta.get(a) == b) != (kind == "="):
            return False
    return True


class Handler(BaseHTTPRequestHandler):
    def send_json(self, code, body, headers=None):
        data = json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json; charset=UTF-8")
        self.send_header("Content-Length", str(len(data)))
        for k, v in (headers or {}).items():
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(data)

    def error(self, code, message, reason):
        self.send_json(code, {"error": {"code": code, "message": message,
                                        "errors": [{"domain": "global", "reason": reason, "message": message}]}})

    def body(self):
        data = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        return gzip.decompress(data) if self.headers.get("Content-Encoding") == "gzip" else data

    def route(self):
        url = urllib.parse.urlsplit(self.path)
        query = dict(urllib.parse.parse_qsl(url.query))
        if self.headers.get("Authorization") != "Bearer " + read_token():
            self.body()
            self.error(401, "Invalid Credentials", "authError")
            return None
        return url.path, query

    def do_GET(self):
        route = self.route()
        if not route:
            return
        path, query = route
        if path == "/drive/v3/files":
            try:
                terms = parse_query(query.get("q", ""))
            except (ValueError, IndexError):
                return self.error(400, "Invalid Value", "invalid")
            sub = split_fields(query.get("fields", "files(id, name)")).get("files")
            files = [select(m, sub) for m in all_files() if matches(m, terms)]
            return self.send_json(200, {"kind": "drive#fileList", "files": files})
        m = re.fullmatch(r"/drive/v3/files/([^/]+)", path)
        meta = load(m.group(1)) if m else None
        if meta is None:
            return self.error(404, "File not found: %s." % (m.group(1) if m else path), "notFound")
        if query.get("alt") == "media":
            with open(os.path.join(DATA, meta["id"] + ".bin"), "rb") as f:
                content = f.read()
            self.send_response(200)
            self.send_header("Content-Type", meta.get("mimeType") or "application/octet-stream")
            self.send_header("Content-Length", str(len(content)))
            self.end_headers()
            self.wfile.write(content)
            return
        self.send_json(200, select(meta, query.get("fields")))

    def start_upload(self, file_id):
        route = self.route()
        if not route:
            return
        path, query = route
        body = self.body()
        sent = json.loads(body) if body else {}
        if file_id is not None and load(file_id) is None:
            return self.error(404, "File not found: %s." % file_id, "notFound")
        upload_id = secrets.token_urlsafe(16)
        UPLOADS[upload_id] = {"file_id": file_id, "meta": sent, "data": b"",
                              "fields": query.get("fields")}
        host = "http://%s:%d" % self.server.server_address[:2]
        self.send_response(200)
        self.send_header("Location", host + path + "?uploadType=resumable&upload_id=" + upload_id)
        self.send_header("Content-Length", "0")
        self.end_headers()

    def do_POST(self):
        if urllib.parse.urlsplit(self.path).path != "/upload/drive/v3/files":
            self.body()
            return self.error(404, "Not Found", "notFound")
        self.start_upload(None)

    def do_PATCH(self):
        m = re.fullmatch(r"/upload/drive/v3/files/([^/?]+)", urllib.parse.urlsplit(self.path).path)
        if not m:
            self.body()
            return self.error(404, "Not Found", "notFound")
        self.start_upload(m.group(1))

    def do_PUT(self):
        route = self.route()
        if not route:
            return
        upload = UPLOADS.get(route[1].get("upload_id"))
        if upload is None:
            self.body()
            return self.error(404, "Upload not found", "notFound")
        upload["data"] += self.body()
        total = (self.headers.get("Content-Range") or "*/*").rpartition("/")[2]
        if total == "*" or len(upload["data"]) < int(total):
            self.send_response(308)
            if upload["data"]:
                self.send_header("Range", "bytes=0-%d" % (len(upload["data"]) - 1))
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        del UPLOADS[route[1]["upload_id"]]
        sent, stamp = upload["meta"], now()
        if upload["file_id"] is None:
            meta = {"kind": "drive#file", "id": secrets.token_hex(16),
                    "parents": [root_id()], "trashed": False, "createdTime": stamp, "properties": {}}
        else:
            meta = load(upload["file_id"])
        props = meta.get("properties") or {}
        for k, v in (sent.get("properties") or {}).items():
            if v is None:
                props.pop(k, None)
            else:
                props[k] = v
        for k in ("name", "mimeType", "description", "originalFilename"):
            if k in sent:
                meta[k] = sent[k]
        meta.update(properties=props, modifiedTime=stamp)
        save(meta, upload["data"])
        self.send_json(200, select(meta, upload["fields"]))


def main():
    global DATA
    DATA = os.path.abspath(sys.argv[1])
    os.makedirs(DATA, exist_ok=True)
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("Drive stand-in on http://127.0.0.1:%d/drive/v3/ with %s" % (server.server_address[1], DATA), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
