# Stand-in for the factory's SQL Server: speaks just enough TDS on 127.0.0.1 for Mono's SqlClient
# (PRELOGIN without encryption, LOGIN7 checked against the settings, SQL batches) and runs
# ClassServer's statements on sqlite3, seeded from factory.sql at start. Tables [Db].[dbo].[Table]
# are stored as [Db.dbo.Table]; a "(col)" right after the table name of a select is ignored. A select
# returns its rows as NVARCHAR columns, an insert stores a row, anything else gets a plain DONE.
import argparse
import configparser
import os
import re
import socketserver
import sqlite3
import struct
import tempfile
import threading

HERE = os.path.dirname(os.path.abspath(__file__))
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
PACKET_SIZE = 4096


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def us_varchar(text):
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


def token(kind, body):
    return bytes([kind]) + struct.pack("<H", len(body)) + body


def done(status=0, count=None):
    return struct.pack("<BHHQ", 0xFD, status | (0x10 if count is not None else 0), 0, count or 0)


def error(number, text, state=1, level=14):
    return token(0xAA, struct.pack("<iBB", number, state, level) + us_varchar(text)
                 + b_varchar("127.0.0.1") + b_varchar("") + struct.pack("<i", 1))


def env_change(kind, new, old):
    return token(0xE3, bytes([kind]) + new + old)


def login_field(data, offset_at):
    offset, length = struct.unpack_from("<HH", data, offset_at)
    return data[offset:offset + 2 * length]


def password(raw):
    return bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in raw).decode("utf-16-le")


def to_sqlite(sql):
    sql = re.sub(r"\[(\w+)\]\.\[dbo\]\.\[(\w+)\]", r"[\1.dbo.\2]", sql)
    if re.match(r"\s*select\b", sql, re.I):
        sql = re.sub(r"(\bfrom\s+\[[^\]]+\])\s*\([^)]*\)", r"\1", sql, flags=re.I)
    return sql


def result_set(cursor):
    columns = [column[0] for column in cursor.description]
    rows = cursor.fetchall()
    out = bytearray(b"\x81" + struct.pack("<H", len(columns)))
    for name in columns:
        out += struct.pack("<IHBH", 0, 0x0001, 0xE7, 8000) + COLLATION + b_varchar(name)
    for row in rows:
        out += b"\xD1"
        for value in row:
            if value is None:
                out += b"\xFF\xFF"
            else:
                data = str(value).encode("utf-16-le")
                out += struct.pack("<H", len(data)) + data
    return bytes(out) + done(count=len(rows))


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--config", default=os.path.join(HERE, "servers.ini"))
    parser.add_argument("--db", default=os.path.join(tempfile.gettempdir(), "flashtool-factory.db"),
                        help="sqlite file, made anew from the seed at start")
    parser.add_argument("--seed", default=os.path.join(HERE, "factory.sql"))
    args = parser.parse_args()
    settings = configparser.ConfigParser()
    settings.read(args.config)
    sql = settings["Sql"]
    if args.db != ":memory:" and os.path.exists(args.db):
        os.remove(args.db)
    db = sqlite3.connect(args.db, check_same_thread=False, isolation_level=None)
    with open(args.seed, encoding="utf-8") as seed:
        db.executescript(seed.read())
    lock = threading.Lock()

    def run(text):
        print("batch: " + text.strip(), flush=True)
        if not re.match(r"\s*(select|insert)\b", text, re.I):
            return done()
        try:
            with lock:
                cursor = db.execute(to_sqlite(text))
                return result_set(cursor) if cursor.description else done(count=cursor.rowcount)
        except sqlite3.Error as e:
            return error(208 if "no such table" in str(e) else 102, str(e), level=16) + done(0x02)

    class Handler(socketserver.BaseRequestHandler):
        def read_message(self):
            data, kind, status, first = b"", None, 0, None
            while not status & 0x01:
                header = self.read_exactly(8)
                if header is None:
                    return None, None, None
                kind, status, length = struct.unpack(">BBH", header[:4])
                first = status if first is None else first
                data += self.read_exactly(length - 8) or b""
            return kind, first, data

        def read_exactly(self, count):
            data = b""
            while len(data) < count:
                chunk = self.request.recv(count - len(data))
                if not chunk:
                    return None
                data += chunk
            return data

        def send(self, kind, payload):
            step = PACKET_SIZE - 8
            for start in range(0, max(len(payload), 1), step):
                part = payload[start:start + step]
                last = 0x01 if start + step >= len(payload) else 0x00
                self.request.sendall(struct.pack(">BBHHBB", kind, last, len(part) + 8, 0, 1, 0) + part)

        def handle(self):
            while True:
                kind, status, data = self.read_message()
                if kind is None:
                    return
                if kind == 0x12:  # PRELOGIN: version, encryption not supported, instance ok, no MARS
                    options = [(0x00, bytes([11, 0, 0x08, 0x34, 0, 0])), (0x01, b"\x02"), (0x02, b"\x00"), (0x04, b"\x00")]
                    offset, head, body = 5 * len(options) + 1, b"", b""
                    for option, value in options:
                        head += struct.pack(">BHH", option, offset + len(body), len(value))
                        body += value
                    self.send(0x04, head + b"\xFF" + body)
                elif kind == 0x10:  # LOGIN7
                    user = login_field(data, 40).decode("utf-16-le")
                    database = login_field(data, 68).decode("utf-16-le")
                    if user != sql["account"] or password(login_field(data, 44)) != sql["password"]:
                        print("login refused: " + user, flush=True)
                        self.send(0x04, error(18456, "Login failed for user '%s'." % user) + done(0x02))
                        return
                    version = struct.unpack("<I", data[4:8])[0]
                    self.send(0x04, env_change(1, b_varchar(database), b_varchar("master"))
                              + env_change(7, bytes([5]) + COLLATION, b"\x00")
                              + env_change(4, b_varchar(str(PACKET_SIZE)), b_varchar(str(PACKET_SIZE)))
                              + token(0xAD, b"\x01" + struct.pack(">I", version) + b_varchar("Microsoft SQL Server")
                                      + bytes([11, 0, 0x08, 0x34]))
                              + done())
                else:
                    reply = env_change(18, b"\x00", b"\x00") if status & 0x08 else b""
                    if kind == 0x01:  # SQL batch: ALL_HEADERS, then the UCS-2 text
                        skip = struct.unpack_from("<I", data)[0] if len(data) >= 4 else 0
                        reply += run(data[skip:].decode("utf-16-le"))
                    elif kind == 0x06:  # attention
                        reply += done(0x20)
                    else:
                        reply += done()
                    self.send(0x04, reply)

    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    with socketserver.ThreadingTCPServer(("127.0.0.1", int(sql["port"])), Handler) as server:
        print("SQL Server stand-in on 127.0.0.1:%s (db %s)" % (sql["port"], args.db), flush=True)
        server.serve_forever()


if __name__ == "__main__":
    main()
