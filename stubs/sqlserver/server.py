#!/usr/bin/env python3
"""Stand-in for SQL Server: a small TDS listener on 127.0.0.1 that checks the one SQL login it
was started with and hands each SQL batch to an in-memory sqlite3 database.

Plain: login with user name and password, one statement per batch, int and text columns, sqlite
errors sent back as TDS errors; no encryption, no Windows authentication, nothing more.

    python3 server.py --port 14330 --user sa --password secret

Port 0 takes a free port; the first line printed is "listening on PORT".
"""
import argparse
import socketserver
import sqlite3
import struct
import sys
import threading

PRELOGIN, LOGIN7, SQL_BATCH, REPLY = 0x12, 0x10, 0x01, 0x04
DONE_ERROR, DONE_COUNT = 0x02, 0x10
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])


def b_varchar(text):
    data = text.encode("utf-16-le")
    return bytes([len(text)]) + data


def us_varchar(text):
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


class Session(socketserver.BaseRequestHandler):
    def setup(self):
        self.tds72 = True

    def read_exact(self, count):
        data = b""
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def read_message(self):
        """A whole message: the payloads of its packets up to the one marked end of message."""
        kind, payload = None, b""
        while True:
            kind, status, length = struct.unpack(">BBH", self.read_exact(8)[:4])
            payload += self.read_exact(length - 8)
            if status & 0x01:
                return kind, payload

    def send(self, payload, size=4096):
        chunks = [payload[i:i + size - 8] for i in range(0, len(payload), size - 8)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            last = number == len(chunks)
            header = struct.pack(">BBHHBB", REPLY, 1 if last else 0, len(chunk) + 8, 0, number % 256, 0)
            self.request.sendall(header + chunk)

    def done(self, status, count=0):
        return b"\xFD" + struct.pack("<HH", status, 0) + struct.pack("<Q" if self.tds72 else "<I", count)

    def error(self, number, severity, message):
        body = struct.pack("<IBB", number, 1, severity) + us_varchar(message) + b_varchar("sqlserver-stand-in") + b_varchar("")
        body += struct.pack("<I" if self.tds72 else "<H", 1)
        return b"\xAA" + struct.pack("<H", len(body)) + body

    def handle(self):
        try:
            while True:
                kind, payload = self.read_message()
                if kind == PRELOGIN:
                    self.send(b"\xFF")
                elif kind == LOGIN7:
                    if not self.login(payload):
                        return
                elif kind == SQL_BATCH:
                    self.batch(payload)
                else:
                    return
        except (EOFError, ConnectionError):
            pass

    def login(self, payload):
        self.tds72 = struct.unpack("<I", payload[4:8])[0] >= 0x72000000
        def field(offset, password=False):
            start, count = struct.unpack("<HH", payload[offset:offset + 4])
            data = bytearray(payload[start:start + count * 2])
            if password:
                data = bytearray((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in data)
            return data.decode("utf-16-le")
        user, password = field(40), field(44, True)
        if (user, password) != (self.server.user, self.server.password):
            self.send(self.error(18456, 14, "Login failed for user '%s'." % user) + self.done(DONE_ERROR))
            return False
        body = bytes([1]) + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar("sqlserver-stand-in") + bytes([1, 0, 0, 0])
        self.send(b"\xAD" + struct.pack("<H", len(body)) + body + self.done(0))
        return True

    def batch(self, payload):
        if self.tds72 and len(payload) >= 4:
            payload = payload[struct.unpack("<I", payload[:4])[0]:]
        text = payload.decode("utf-16-le")
        try:
            with self.server.lock:
                cursor = self.server.database.execute(text)
                rows = cursor.fetchall()
                columns = [d[0] for d in cursor.description] if cursor.description else None
                count = len(rows) if columns else max(cursor.rowcount, 0)
                self.server.database.commit()
        except sqlite3.Error as e:
            self.send(self.error(50000, 16, str(e)) + self.done(DONE_ERROR))
            return
        self.send((self.result(columns, rows) if columns else b"") + self.done(DONE_COUNT, count))

    def result(self, columns, rows):
        kinds = []
        for i in range(len(columns)):
            values = [row[i] for row in rows]
            present = [v for v in values if v is not None]
            numeric = bool(present) and all(isinstance(v, int) and -2**31 <= v < 2**31 for v in present)
            kinds.append(("int" if len(present) == len(values) else "intn") if numeric else "text")
        usertype = b"\0\0\0\0" if self.tds72 else b"\0\0"
        meta = b"\x81" + struct.pack("<H", len(columns))
        for name, kind in zip(columns, kinds):
            if kind == "int":
                meta += usertype + b"\0\0" + b"\x38"
            elif kind == "intn":
                meta += usertype + b"\x01\0" + b"\x26\x04"
            else:
                meta += usertype + b"\x01\0" + b"\xE7" + struct.pack("<H", 8000) + COLLATION
            meta += b_varchar(name or "")
        data = b""
        for row in rows:
            data += b"\xD1"
            for value, kind in zip(row, kinds):
                if kind == "int":
                    data += struct.pack("<i", value)
                elif kind == "intn":
                    data += b"\0" if value is None else b"\x04" + struct.pack("<i", value)
                elif value is None:
                    data += b"\xFF\xFF"
                else:
                    encoded = str(value).encode("utf-16-le")
                    data += struct.pack("<H", len(encoded)) + encoded
        return meta + data


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=14330)
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    args = parser.parse_args()
    server = Server(("127.0.0.1", args.port), Session)
    server.user, server.password = args.user, args.password
    server.database = sqlite3.connect(":memory:", check_same_thread=False)
    server.lock = threading.Lock()
    print("listening on %d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
