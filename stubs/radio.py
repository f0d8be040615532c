# radio.py - a stand-in for an ICOM D-STAR radio in terminal mode on a serial
# line, for local runs and tests.
#
# Usage: python3 stubs/radio.py DEVICE      (DEVICE = one end of a pty pair)
#   socat pty,raw,echo=0,link=/tmp/doozy0 pty,raw,echo=0,link=/tmp/doozy1
#   the program opens /tmp/doozy0, this script /tmp/doozy1.
#
# Frames from the program are printed to stdout, one line each:
#   header RPT2=.. RPT1=.. UR=.. MY=CALL[/SUFFIX]
#   voice seq=N ambe=<18 hex> slow=<6 hex>
#   end
#   frame <hex>                  (anything else; pings are answered, not printed)
# Each line on stdin makes the radio transmit to the program:
#   CALL[/SUFFIX] message text [| GPS]
# GPS is an NMEA sentence (starts with "$") or a TNC2 packet (sent as D-PRS).
# After a transmission it prints "sent N frames". EOF on stdin does not stop
# the script; SIGTERM / SIGINT do.

import os
import signal
import sys
import termios
import threading
import time
import tty

AMBE_SILENCE = bytes([0x9E, 0x8D, 0x32, 0x88, 0x26, 0x1A, 0x3F, 0x61, 0xE8])
SYNC = bytes([0x55, 0x2D, 0x16])
SCRAMBLE = bytes([0x70, 0x4F, 0x93])
FILLER = bytes([0x66] * 6)
FRAME_TIME = 0.020

write_lock = threading.Lock()
print_lock = threading.Lock()


def say(text):
    with print_lock:
        print(text, flush=True)


def send(fd, data):
    with write_lock:
        os.write(fd, data)


def crc_x25(data):
    """CRC-16/X-25: poly 0x8408 (reflected 0x1021), init 0xFFFF, xorout 0xFFFF."""
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8408 if crc & 1 else crc >> 1
    return crc ^ 0xFFFF


def field(raw):
    return raw.decode('latin-1').rstrip()


def handle_frame(fd, f):
    if f == b'\x02\x02\xff':
        send(fd, b'\x03\x03\x00\xff')
    elif len(f) == 42 and f[1] == 0x20 and f[-1] == 0xFF:
        h = f[2:41]
        my = field(h[24:32])
        my2 = field(h[32:36])
        if my2:
            my += '/' + my2
        say('header RPT2=%s RPT1=%s UR=%s MY=%s'
            % (field(h[0:8]), field(h[8:16]), field(h[16:24]), my))
    elif len(f) == 17 and f[1] == 0x22 and f[-1] == 0xFF:
        seq = f[3]
        if seq & 0x40:
            say('end')
        else:
            say('voice seq=%d ambe=%s slow=%s' % (seq, f[4:13].hex(), f[13:16].hex()))
    else:
        say('frame ' + f.hex())


def reader(fd):
    buf = b''
    while True:
        try:
            data = os.read(fd, 1024)
        except OSError as e:
            data = b''
            sys.stderr.write('radio: read error: %s\n' % e)
        if not data:
            sys.stderr.write('radio: device closed\n')
            sys.stderr.flush()
            os._exit(1)
        buf += data
        while buf:
            if buf[0] == 0xFF:          # reset burst / filler between frames
                buf = buf[1:]
                continue
            n = buf[0] + 1
            if len(buf) < n:
                break
            frame, buf = buf[:n], buf[n:]
            handle_frame(fd, frame)


def slow_blocks(message, gps):
    """The 6-byte slow-data blocks: 4 text blocks, then the GPS data."""
    text = message.encode('ascii', 'replace')
    blocks = [bytes([0x40 + i]) + text[i * 5:i * 5 + 5] for i in range(4)]
    for i in range(0, len(gps), 5):
        chunk = gps[i:i + 5]
        blocks.append((bytes([0x30 + len(chunk)]) + chunk).ljust(6, b'\x66'))
    return blocks


def gps_data(gps):
    if not gps:
        return b''
    if gps.startswith('$'):
        return gps.encode('ascii', 'replace') + b'\r\n'
    packet = gps.encode('ascii', 'replace') + b'\r'
    return b'$$CRC%04X,' % crc_x25(packet) + packet


def transmit(fd, line):
    left, _, gps = line.partition('|')
    parts = left.strip().split(None, 1)
    if not parts:
        return
    call, _, suffix = parts[0].upper().partition('/')
    message = (parts[1].strip() if len(parts) > 1 else '')[:20].ljust(20)
    blocks = slow_blocks(message, gps_data(gps.strip()))

    header = (bytes([0x2C, 0x10, 0, 0, 0]) + b' ' * 16 + b'CQCQCQ  '
              + call.encode('ascii', 'replace')[:8].ljust(8)
              + suffix.encode('ascii', 'replace')[:4].ljust(4)
              + bytes(3) + b'\xff')
    send(fd, header)

    # Block k goes out in superframe k // 10, frames (k % 10) * 2 + 1 and + 2.
    last = len(blocks) - 1
    count = max(42, (last // 10) * 21 + (last % 10) * 2 + 3)
    start = time.monotonic()
    for i in range(count + 1):
        seq = i % 21
        if i == count:
            slow = bytes(3)                     # end of transmission
        elif seq == 0:
            slow = SYNC
        else:
            k = (i // 21) * 10 + (seq - 1) // 2
            block = blocks[k] if k < len(blocks) else FILLER
            half = block[3:] if seq % 2 == 0 else block[:3]
            slow = bytes(a ^ b for a, b in zip(half, SCRAMBLE))
        delay = start + (i + 1) * FRAME_TIME - time.monotonic()
        if delay > 0:
            time.sleep(delay)
        send(fd, bytes([0x10, 0x12, i & 0xFF, seq]) + AMBE_SILENCE + slow + b'\xff')
    say('sent %d frames' % (count + 1))


def main():
    if len(sys.argv) != 2:
        sys.stderr.write('usage: python3 radio.py DEVICE\n')
        sys.exit(2)
    fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd, termios.TCSANOW)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    threading.Thread(target=reader, args=(fd,), daemon=True).start()
    try:
        for line in sys.stdin:
            if line.strip():
                transmit(fd, line.strip())
        while True:                             # stdin closed: keep answering
            time.sleep(3600)
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
