#!/usr/bin/env python3
"""Stand-in for the image site that NiconicoSeigaHelper talks to: a small HTTP server on
127.0.0.1 serving the works listed in works.tsv (number, illustrator ID, illustrator name,
title, space-separated tags) in the markup that SearchForm.GetImagesBy reads.

    python3 stubs/image_site.py PORT MAIL PASSWORD [PAGE_SIZE]

POST /login            form mail, password: the one account given here gets a session cookie
GET  /search/WORD      keyword search over titles (?page=N)
GET  /tag/WORD         tag search over tags (?page=N)
GET  /user/illust/ID   an illustrator's works (?page=N)
GET  /image/NUMBER     a PNG made from the work's number, only with a session cookie
"""
import html, http.cookies, http.server, os, secrets, struct, sys, urllib.parse, zlib

PORT, MAIL, PASSWORD = int(sys.argv[1]), sys.argv[2], sys.argv[3]
PAGE_SIZE = int(sys.argv[4]) if len(sys.argv) > 4 else 0
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "works.tsv"), encoding="utf-8") as f:
    WORKS = [line.rstrip("\n").split("\t") for line in f if line.strip()]
SESSIONS = set()
HOST_LINK = "http://seiga.nicovideo.jp/seiga/im"
HOST_THUMB = "http://lohas.nicoseiga.jp/thumb/"


def png(number):
    """A 16x16 PNG whose colour comes from the work's number."""
    n = int(number)
    rgb = bytes(((n >> 16) & 255, (n >> 8) & 255, n & 255))
    raw = b"".join(b"\x00" + rgb * 16 for _ in range(16))
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 16, 16, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


class Handler(http.server.BaseHTTPRequestHandler):
    def send(self, status, body, content_type="text/html; charset=utf-8", cookie=None):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        if cookie:
            self.send_header("Set-Cookie", "user_session=%s; Path=/" % cookie)
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        form = urllib.parse.parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode())
        cookie = None
        if self.path == "/login" and form.get("mail") == [MAIL] and form.get("password") == [PASSWORD]:
            cookie = secrets.token_hex(16)
            SESSIONS.add(cookie)
        self.send(200, b"<html><body>login</body></html>", cookie=cookie)

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        parts = [urllib.parse.unquote(p) for p in url.path.split("/")[1:]]
        page = int(urllib.parse.parse_qs(url.query).get("page", ["1"])[0])
        if parts[0] == "image" and len(parts) == 2:
            cookies = http.cookies.SimpleCookie(self.headers.get("Cookie", ""))
            if "user_session" not in cookies or cookies["user_session"].value not in SESSIONS:
                return self.send(403, b"forbidden")
            if not any(w[0] == parts[1] for w in WORKS):
                return self.send(404, b"not found")
            return self.send(200, png(parts[1]), "image/png")
        if parts[0] == "search" and len(parts) == 2:
            word = parts[1]
            found = [w for w in WORKS if word in w[3]]
            header = ('<div><a href="/search/%s?track=seiga_illust_keyword&target=illust">イラスト(%d)</a></div>'
                      % (urllib.parse.quote_plus(word), len(found)))
            track, site_page = "?track=seiga_illust_keyword", 20
        elif parts[0] == "tag" and len(parts) == 2:
            found = [w for w in WORKS if parts[1] in w[4].split()]
            header = '画像数：<strong class="search_total">%d件</strong>' % len(found)
            track, site_page = "", 20
        elif parts[:2] == ["user", "illust"] and len(parts) == 3:
            found = [w for w in WORKS if w[1] == parts[2]]
            name = found[0][2] if found else ""
            header = ('<a id="nicodic_user_%s" title="%s" href="#">%s</a>\n'
                      '<span class="title_text">このユーザーの投稿イラスト一覧&nbsp;(%d枚)</span>'
                      % (html.escape(parts[2]), html.escape(name), html.escape(name), len(found)))
            track, site_page = "", 25
        else:
            return self.send(404, b"not found")
        size = PAGE_SIZE or site_page
        shown = found[(page - 1) * size:page * size]
        items = ['<li><a href="%s%s%s" ><img src="%s%sq?" alt=""></a>%s</li>'
                 % (HOST_LINK, w[0], track, HOST_THUMB, w[0], html.escape(w[3])) for w in shown]
        if page * size >= len(found):
            pager = '<span class="nolink">&nbsp;次の%d件&gt;&gt;</span>' % site_page
        else:
            pager = '<a href="?page=%d">&nbsp;次の%d件&gt;&gt;</a>' % (page + 1, site_page)
        body = "<html><body>\n%s\n<ul>\n%s\n</ul>\n%s\n</body></html>\n" % (header, "\n".join(items), pager)
        self.send(200, body.encode("utf-8"))


http.server.ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
