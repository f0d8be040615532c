# reflector.py - a stand-in for a D-STAR reflector (DCS and DPlus protocols),
# used for local runs and tests. It is not a real reflector.
#
# Usage: python3 stubs/reflector.py [--host 127.0.0.1] [--dcs-port 30051]
#            [--dplus-port 20001] [--timeout 30] [--dplus-name REF001]
#
# DCS clients link to one module (ACK, NAK if the module is not A-Z) and get
# a poll every second; DPlus clients connect, log in (OKRW) and get a
# keepalive every second. A client silent for --timeout seconds is dropped.
# A stream goes to the module in RPT2 byte 7; it is relayed to the DCS clients
# linked to that module and to every DPlus client (not back to the sender).
# A stream to module E is played back to its sender when it ends.
# One line on stdout per event:
#   listening DCS 127.0.0.1:30051 DPLUS 127.0.0.1:20001 (REF001)
#   DCS link PA0ABC B -> DCS001 C from 127.0.0.1:40000
#   DCS link refused PA0ABC B -> DCS001 ' ' from 127.0.0.1:40000
#   DPLUS link PA0ABC from 127.0.0.1:40001
#   DCS unlink PA0ABC / DPLUS unlink PA0ABC
#   DCS drop PA0ABC (silence) / DPLUS drop PA0ABC (silence)
#   DCS stream from PA0ABC: RPT2=DCS001 C RPT1=PA0ABC B UR=CQCQCQ MY=PA0ABC/TEST
#   DCS stream end: 42 frames[, text 'Hello'][ (no last frame)]
#   DCS echo to PA0ABC: 42 frames
#   stopped
# SIGTERM / SIGINT stop it.

import argparse
import os
import select
import signal
import socket
import sys
import threading
import time

AMBE_SILENCE = bytes([0x9E, 0x8D, 0x32, 0x88, 0x26, 0x1A, 0x3F, 0x61, 0xE8])
SCRAMBLE = bytes([0x70, 0x4F, 0x93])
END_SLOW = bytes([0x55, 0x55, 0x55])
END_TAIL = bytes([0x55, 0x55, 0x55, 0x55, 0xC8, 0x7A])
DSVT_HEADER = b'DSVT\x10\x00\x00\x00\x20\x00\x01\x02'
DSVT_VOICE = b'DSVT\x20\x00\x00\x00\x20\x00\x01\x02'
DPLUS_CONNECT = b'\x05\x00\x18\x00\x01'
DPLUS_DISCONNECT = b'\x05\x00\x18\x00\x00'
DPLUS_LOGIN = b'\x1c\xc0\x04\x00'
DPLUS_KEEPALIVE = b'\x03\x60\x00'


def say(line):
    print(line, flush=True)


def text(b):
    """Callsign field bytes as printable ASCII, padding removed."""
    return ''.join(chr(c) if 32 <= c < 127 else '?' for c in b.rstrip(b' \0'))


def where(addr):
    return '%s:%d' % addr[:2]


def callfield(name, module):
    """8-byte field: name padded to 7, then the module letter."""
    return (name[:7].ljust(7) + module).encode('latin-1')


def with_rpt2(hdr, name, module):
    # hdr = flags(3) RPT2(8) RPT1(8) UR(8) MY(8) MY2(4), 39 bytes
    return hdr[:3] + callfield(name, module) + hdr[11:]


def crc_x25(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8408 if crc & 1 else crc >> 1
    return (crc ^ 0xFFFF).to_bytes(2, 'little')


def dcs_voice(hdr, sid, seq, ambe, slow, count):
    return (b'0001' + hdr + sid + bytes([seq]) + ambe + slow
            + (count & 0xFFFFFF).to_bytes(3, 'little') + b'\x01\x00' + bytes(37))


def dplus_header(hdr, sid):
    return b'\x3a\x80' + DSVT_HEADER + sid + b'\x80' + hdr + crc_x25(hdr)


def dplus_voice(sid, seq, ambe, slow):
    if seq & 0x40:
        return b'\x20\x80' + DSVT_VOICE + sid + bytes([seq]) + ambe + END_TAIL
    return b'\x1d\x80' + DSVT_VOICE + sid + bytes([seq]) + ambe + slow


def slow_text(frames):
    """The 20-character text message in the slow data, or None."""
    chars, pending, found = [' '] * 20, None, False
    for seq, _, slow in frames:
        s = seq & 0x1F
        if seq & 0x40 or s == 0:
            pending = None
            continue
        data = bytes(a ^ b for a, b in zip(slow, SCRAMBLE))
        if s % 2:
            pending = (s, data)
        elif pending and pending[0] == s - 1:
            block, pending = pending[1] + data, None
            if 0x40 <= block[0] <= 0x43:
                i = (block[0] - 0x40) * 5
                chars[i:i + 5] = [chr(c) if 32 <= c < 127 else ' ' for c in block[1:6]]
                found = True
    return ''.join(chars).rstrip() if found else None


class Reflector:
    def __init__(self, args):
        self.args = args
        self.dcs_sock = self.bind(args.dcs_port)
        self.dplus_sock = self.bind(args.dplus_port)
        self.dcs = {}      # addr -> dict(call, mod, rmod, name, seen)
        self.dplus = {}    # addr -> dict(call, seen); call '' until login
        self.streams = {}  # (proto, addr) -> stream dict
        self.stop = threading.Event()

    def bind(self, port):
        s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        try:
            s.bind((self.args.host, port))
        except OSError as e:
            sys.exit('cannot bind %s:%d: %s' % (self.args.host, port, e))
        return s

    def send(self, sock, data, addr):
        try:
            sock.sendto(data, addr)
        except OSError:
            pass

    # ---- DCS ----
    def on_dcs(self, data, addr, now):
        c = self.dcs.get(addr)
        if c:
            c['seen'] = now
        n = len(data)
        if n == 519:
            call, cmod, rmod = text(data[:7]), chr(data[8]), chr(data[9])
            name = text(data[11:18]) or 'DCS001'
            ok = 'A' <= rmod <= 'Z'
            self.send(self.dcs_sock, data[:7] + b' ' + data[8:10]
                      + (b'ACK' if ok else b'NAK') + b'\0', addr)
            if ok:
                self.dcs[addr] = dict(call=call, mod=cmod, rmod=rmod, name=name, seen=now)
                say('DCS link %s %s -> %s %s from %s' % (call, cmod, name, rmod, where(addr)))
            else:
                say('DCS link refused %s %s -> %s %r from %s' % (call, cmod, name, rmod, where(addr)))
        elif n in (11, 19) and data[9] == 0x20:
            self.send(self.dcs_sock, data[:7] + b' ' + data[8:9] + b' NAK\0', addr)
            if self.dcs.pop(addr, None):
                say('DCS unlink %s' % c['call'])
        elif n == 100 and data[:4] == b'0001' and c:
            key, sid = ('DCS', addr), data[43:45]
            self.start(key, c['call'], data[4:43], sid, c['name'])
            self.frame(key, sid, data[45], data[46:55], data[55:58])

    # ---- DPlus ----
    def on_dplus(self, data, addr, now):
        c = self.dplus.get(addr)
        if c:
            c['seen'] = now
        n = len(data)
        if data == DPLUS_CONNECT:
            self.send(self.dplus_sock, data, addr)
            if not c:
                self.dplus[addr] = dict(call='', seen=now)
        elif data == DPLUS_DISCONNECT:
            self.send(self.dplus_sock, data, addr)
            c = self.dplus.pop(addr, None)
            if c and c['call']:
                say('DPLUS unlink %s' % c['call'])
        elif n == 28 and data[:4] == DPLUS_LOGIN:
            call = text(data[4:20].split(b'\0')[0]).strip()
            self.send(self.dplus_sock, b'\x08\xc0\x04\x00' + (b'OKRW' if call else b'BUSY'), addr)
            if call:
                self.dplus[addr] = dict(call=call, seen=now)
                say('DPLUS link %s from %s' % (call, where(addr)))
        elif c and c['call'] and n in (58, 29, 32) and data[2:6] == b'DSVT':
            key, sid = ('DPLUS', addr), data[14:16]
            if n == 58:
                self.start(key, c['call'], data[17:56], sid, self.args.dplus_name)
            else:
                self.frame(key, sid, data[16], data[17:26], data[26:29])

    # ---- streams ----
    def start(self, key, call, hdr, sid, name):
        old = self.streams.get(key)
        if old and old['sid'] == sid:
            return
        if old:
            self.end(old, cut=True)
        my = text(hdr[27:35]) + ('/' + text(hdr[35:39]) if text(hdr[35:39]) else '')
        say('%s stream from %s: RPT2=%s RPT1=%s UR=%s MY=%s' % (
            key[0], call, text(hdr[3:11]), text(hdr[11:19]), text(hdr[19:27]), my))
        self.streams[key] = dict(key=key, call=call, hdr=hdr, sid=sid, name=name,
                                 mod=chr(hdr[10]), frames=[], last=time.time(), heard=set())

    def frame(self, key, sid, seq, ambe, slow):
        st = self.streams.get(key)
        if not st or st['sid'] != sid:
            return
        self.relay(st, seq, ambe, slow)
        st['frames'].append((seq, ambe, slow))
        st['last'] = time.time()
        if seq & 0x40:
            self.end(st)

    def relay(self, st, seq, ambe, slow):
        mod, sid, count = st['mod'], st['sid'], len(st['frames'])
        for addr, c in list(self.dcs.items()):
            if ('DCS', addr) != st['key'] and c['rmod'] == mod:
                hdr = with_rpt2(st['hdr'], c['name'], mod)
                self.send(self.dcs_sock, dcs_voice(hdr, sid, seq, ambe, slow, count), addr)
        hdr = with_rpt2(st['hdr'], self.args.dplus_name, mod)
        for addr, c in list(self.dplus.items()):
            if ('DPLUS', addr) == st['key'] or not c['call']:
                continue
            if addr not in st['heard']:
                st['heard'].add(addr)
                for _ in range(2):
                    self.send(self.dplus_sock, dplus_header(hdr, sid), addr)
            self.send(self.dplus_sock, dplus_voice(sid, seq, ambe, slow), addr)

    def end(self, st, cut=False):
        self.streams.pop(st['key'], None)
        frames = st['frames']
        if cut and frames:  # close the relayed stream with a last frame
            self.relay(st, (frames[-1][0] + 1) % 21 | 0x40, AMBE_SILENCE, END_SLOW)
        line = '%s stream end: %d frames' % (st['key'][0], len(frames))
        msg = slow_text(frames)
        if msg is not None:
            line += ", text '%s'" % msg
        say(line + (' (no last frame)' if cut else ''))
        if st['mod'] == 'E' and frames:
            threading.Thread(target=self.echo, args=(st,), daemon=True).start()

    def echo(self, st):
        proto, addr = st['key']
        frames = st['frames']
        time.sleep(0.5)
        sid = st['sid']
        while sid == st['sid']:
            sid = os.urandom(2)
        hdr = with_rpt2(st['hdr'], st['name'], 'E')
        say('%s echo to %s: %d frames' % (proto, st['call'], len(frames)))
        if proto == 'DPLUS':
            for _ in range(2):
                self.send(self.dplus_sock, dplus_header(hdr, sid), addr)
        t0 = time.time()
        for i, (seq, ambe, slow) in enumerate(frames):
            if self.stop.is_set():
                return
            seq = seq & 0x1F | (0x40 if i == len(frames) - 1 else 0)
            if proto == 'DCS':
                self.send(self.dcs_sock, dcs_voice(hdr, sid, seq, ambe, slow, i), addr)
            else:
                self.send(self.dplus_sock, dplus_voice(sid, seq, ambe, slow), addr)
            time.sleep(max(0.0, t0 + (i + 1) * 0.02 - time.time()))

    # ---- once a second ----
    def tick(self, now):
        for addr, c in list(self.dcs.items()):
            if now - c['seen'] > self.args.timeout:
                del self.dcs[addr]
                say('DCS drop %s (silence)' % c['call'])
                continue
            poll = (callfield(c['name'], c['rmod']) + b' ' + c['call'][:7].ljust(7).encode()
                    + b' ' + c['mod'].encode('latin-1') + b'\x0a\x00  ')
            self.send(self.dcs_sock, poll, addr)
        for addr, c in list(self.dplus.items()):
            if now - c['seen'] > self.args.timeout:
                del self.dplus[addr]
                say('DPLUS drop %s (silence)' % (c['call'] or where(addr)))
                continue
            self.send(self.dplus_sock, DPLUS_KEEPALIVE, addr)

    def run(self):
        handlers = {self.dcs_sock: self.on_dcs, self.dplus_sock: self.on_dplus}
        next_tick = time.time()
        while not self.stop.is_set():
            ready, _, _ = select.select(list(handlers), [], [], 0.05)
            now = time.time()
            for sock in ready:
                try:
                    data, addr = sock.recvfrom(2048)
                except OSError:  # e.g. ICMP port unreachable reported on Windows
                    continue
                handlers[sock](data, addr, now)
            for st in list(self.streams.values()):
                if now - st['last'] > 1.0:
                    self.end(st, cut=True)
            if now >= next_tick:
                next_tick = now + 1.0
                self.tick(now)


def main():
    ap = argparse.ArgumentParser(description='Stand-in D-STAR reflector (DCS + DPlus) for tests.')
    ap.add_argument('--host', default='127.0.0.1')
    ap.add_argument('--dcs-port', type=int, default=30051)
    ap.add_argument('--dplus-port', type=int, default=20001)
    ap.add_argument('--timeout', type=float, default=30.0,
                    help='seconds of silence before a client is dropped')
    ap.add_argument('--dplus-name', default='REF001')
    args = ap.parse_args()
    refl = Reflector(args)
    signal.signal(signal.SIGTERM, lambda *_: refl.stop.set())
    signal.signal(signal.SIGINT, lambda *_: refl.stop.set())
    say('listening DCS %s:%d DPLUS %s:%d (%s)' % (
        args.host, args.dcs_port, args.host, args.dplus_port, args.dplus_name))
    try:
        refl.run()
    except KeyboardInterrupt:
        pass
    finally:
        refl.stop.set()
        refl.dcs_sock.close()
        refl.dplus_sock.close()
        say('stopped')


if __name__ == '__main__':
    main()
