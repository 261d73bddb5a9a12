#!/usr/bin/env python3
"""Stand-in for the POS program's SQL Server database (not the real server).

Listens on 127.0.0.1:1433 and speaks just enough of SQL Server's TDS protocol for Mono's
SqlClient to log in without TLS and run a SQL batch. The SQL itself runs in SQLite, loaded
from seed.sql beside this file. Usage: python3 stubs/sqlserver.py
"""
import os
import socketserver
import sqlite3
import struct
import threading

HOST, PORT = "127.0.0.1", 1433
REPLY, LAST = 0x04, 0x01
MAX_PAYLOAD = 4096 - 8

db = sqlite3.connect(":memory:", check_same_thread=False)
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "seed.sql"), encoding="utf-8") as seed:
    db.executescript(seed.read())
db_lock = threading.Lock()


def utf16(text):
    return text.encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text)]) + utf16(text)


def done(status=0, count=0):
    return struct.pack("<BHHQ", 0xFD, status, 0, count)


def prelogin_reply():
    options = [(0, 6), (1, 1), (2, 1), (3, 0), (4, 1)]
    data = bytes([16, 0, 0, 0, 0, 0]) + bytes([0x02, 0x00, 0x00])
    table, offset = b"", len(options) * 5 + 1
    for token, length in options:
        table += struct.pack(">BHH", token, offset, length)
        offset += length
    return table + b"\xff" + data


def login_reply():
    body = b"\x01" + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar("sqlserver.py") + bytes([1, 0, 0, 0])
    return struct.pack("<BH", 0xAD, len(body)) + body + done()


def error_reply(message):
    body = struct.pack("<IBB", 50000, 1, 16) + struct.pack("<H", len(message)) + utf16(message)
    body += b_varchar("sqlserver.py") + b_varchar("") + struct.pack("<I", 1)
    return struct.pack("<BH", 0xAA, len(body)) + body + done(0x0002)


def is_int(value):
    return isinstance(value, int) and -2**31 <= value < 2**31


def result_reply(cursor, rows):
    if cursor.description is None:
        return done(0x0010, max(cursor.rowcount, 0))
    names = [d[0] for d in cursor.description]
    ints = [bool(rows) and all(r[i] is None or is_int(r[i]) for r in rows) for i in range(len(names))]
    out = struct.pack("<BH", 0x81, len(names))
    for name, integer in zip(names, ints):
        out += struct.pack("<IH", 0, 0x0009)
        out += b"\x26\x04" if integer else b"\xe7" + struct.pack("<H", 8000) + bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
        out += b_varchar(name)
    for row in rows:
        out += b"\xd1"
        for value, integer in zip(row, ints):
            if integer:
                out += b"\x00" if value is None else b"\x04" + struct.pack("<i", value)
            elif value is None:
                out += b"\xff\xff"
            else:
                text = utf16(str(value))
                out += struct.pack("<H", len(text)) + text
    return out + done(0x0010, len(rows))


def run_batch(payload):
    headers_length = struct.unpack_from("<I", payload)[0]
    query = payload[headers_length:].decode("utf-16-le")
    with db_lock:
        try:
            cursor = db.execute(query)
            rows = cursor.fetchall()
            db.commit()
        except sqlite3.Error as ex:
            return error_reply(str(ex))
    return result_reply(cursor, rows)


class TdsHandler(socketserver.BaseRequestHandler):
    def read_exact(self, count):
        data = b""
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                raise ConnectionError
            data += chunk
        return data

    def read_message(self):
        payload = b""
        while True:
            kind, status, length = struct.unpack(">BBH", self.read_exact(8)[:4])
            payload += self.read_exact(length - 8)
            if status & LAST:
                return kind, payload

    def send_message(self, payload):
        chunks = [payload[i:i + MAX_PAYLOAD] for i in range(0, len(payload), MAX_PAYLOAD)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            status = LAST if number == len(chunks) else 0
            header = struct.pack(">BBHHBB", REPLY, status, len(chunk) + 8, 0, number % 256, 0)
            self.request.sendall(header + chunk)

    def handle(self):
        try:
            while True:
                kind, payload = self.read_message()
                if kind == 0x12:
                    self.send_message(prelogin_reply())
                elif kind == 0x10:
                    self.send_message(login_reply())
                elif kind == 0x01:
                    self.send_message(run_batch(payload))
                else:
                    self.send_message(error_reply("sqlserver.py: unsupported message type %d" % kind))
        except ConnectionError:
            pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    with Server((HOST, PORT), TdsHandler) as server:
        print("sqlserver.py listening on %s:%d" % (HOST, PORT), flush=True)
        server.serve_forever()
