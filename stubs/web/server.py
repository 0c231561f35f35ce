# Stand-in for the web services that MovieRenamer calls and that cannot be reached here:
# www.wikidata.org (wbsearchentities, wbgetentities P577), api.tvmaze.com (singlesearch/shows,
# shows/{id}/episodebynumber), deploy.vendor.example (the Updater's files), api.vendor.example
# (the Updater's POST product-version) and google.com (Utilities.IsInternetAvailable's check).
# One HTTPS server on 127.0.0.1:443, chosen by Host header.
# Wikidata and TVmaze answers are searched in data.json; start.sh makes the certificate and starts it.
# Usage: server.py CERT KEY DEPLOY_DIR   (POSTs are appended to DEPLOY_DIR/product-version.log)
import json, os, ssl, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs, unquote

HERE = os.path.dirname(os.path.abspath(__file__))
CERT, KEY, DEPLOY = sys.argv[1], sys.argv[2], os.path.realpath(sys.argv[3])


def data():
    with open(os.path.join(HERE, "data.json"), encoding="utf-8") as f:
        return json.load(f)


def found(items, key, text):
    text = text.strip().lower()
    return [i for i in items if text and text in i[key].lower()]


def wikidata(path, q):
    if path != "/w/api.php":
        return 404, {"error": "not found"}
    films, action = data()["films"], q.get("action", "")
    if action == "wbsearchentities":
        hits = found(films, "label", q.get("search", ""))
        return 200, {"search": [{"id": f["id"], "label": f["label"], "description": f["description"]}
                                for f in hits], "success": 1}
    if action == "wbgetentities":
        entities = {}
        for qid in q.get("ids", "").split("|"):
            film = next((f for f in films if f["id"] == qid), None)
            entities[qid] = {"id": qid, "missing": ""} if film is None else {"id": qid, "claims": {"P577": [
                {"mainsnak": {"datavalue": {"value": {"time": film["released"]}, "type": "time"}}}]}}
        return 200, {"entities": entities, "success": 1}
    return 400, {"error": {"code": "badvalue", "info": "unknown action"}}


def tvmaze(path, q):
    shows, parts = data()["shows"], path.strip("/").split("/")
    if parts == ["singlesearch", "shows"]:
        text = q.get("q", "").strip().lower()
        hits = [s for s in shows if s["name"].lower() == text] or found(shows, "name", text)
        if hits:
            return 200, {"id": hits[0]["id"], "name": hits[0]["name"]}
    elif len(parts) == 3 and parts[0] == "shows" and parts[2] == "episodebynumber":
        show = next((s for s in shows if str(s["id"]) == parts[1]), None)
        for e in show["episodes"] if show else []:
            if str(e["season"]) == q.get("season") and str(e["number"]) == q.get("number"):
                return 200, e
    return 404, {"name": "Not Found", "status": 404}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body, ctype="application/json"):
        if not isinstance(body, bytes):
            body = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        host = (self.headers.get("Host") or "").split(":")[0].lower()
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if host == "www.wikidata.org":
            return self.reply(*wikidata(url.path, q))
        if host == "api.tvmaze.com":
            return self.reply(*tvmaze(url.path, q))
        if host == "google.com":
            return self.reply(200, b"", "text/html")
        if host == "deploy.vendor.example":
            file = os.path.realpath(os.path.join(DEPLOY, unquote(url.path).lstrip("/")))
            if file.startswith(DEPLOY + os.sep) and os.path.isfile(file):
                with open(file, "rb") as f:
                    ctype = "application/json" if file.endswith(".json") else "application/octet-stream"
                    return self.reply(200, f.read(), ctype)
        self.reply(404, {"error": "not found"})

    def do_POST(self):
        host = (self.headers.get("Host") or "").split(":")[0].lower()
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8", "replace")
        if host != "api.vendor.example" or not urlsplit(self.path).path.endswith("product-version"):
            return self.reply(404, {"error": "not found"})
        entry = {"time": time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime()), "path": self.path,
                 "x-api-key": self.headers.get("x-api-key", ""), "body": body}
        with open(os.path.join(DEPLOY, "product-version.log"), "a", encoding="utf-8") as f:
            f.write(json.dumps(entry) + "\n")
        self.reply(200, {"status": "recorded"})


os.makedirs(DEPLOY, exist_ok=True)
server = ThreadingHTTPServer(("127.0.0.1", 443), Handler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(CERT, KEY)
server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()
