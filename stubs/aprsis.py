# aprsis.py - a stand-in for an APRS-IS server, for local runs and tests.
#
# Usage: python3 stubs/aprsis.py [--host 127.0.0.1] [--port 14580]
# Prints one line per event to stdout:
#   connect <addr> / close <addr>
#   login CALL verified|unverified, then vers NAME VERSION
#   packet <line>
# Sends "# keepalive" to every client every 20 s.

import argparse
import socketserver
import threading
import time

clients = set()
clients_lock = threading.Lock()


def passcode(call):
    h = 0x73E2
    for i, c in enumerate(call.split('-')[0].upper()):
        h ^= ord(c) << 8 if i % 2 == 0 else ord(c)
    return h & 0x7FFF


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        addr = '%s:%d' % self.client_address[:2]
        print('connect ' + addr, flush=True)
        with clients_lock:
            clients.add(self.request)
        try:
            self.request.sendall(b'# aprsis-standin 1.0\r\n')
            for raw in self.rfile:
                line = raw.decode('latin-1').rstrip('\r\n')
                if line.startswith('user '):
                    self.login(line.split())
                elif line and not line.startswith('#'):
                    print('packet ' + line, flush=True)
        except OSError:
            pass
        finally:
            with clients_lock:
                clients.discard(self.request)
            print('close ' + addr, flush=True)

    def login(self, words):
        def after(key, n=1):
            i = words.index(key) if key in words else len(words)
            return ' '.join(words[i + 1:i + 1 + n])
        call = after('user')
        ok = after('pass') == str(passcode(call))
        state = 'verified' if ok else 'unverified'
        self.request.sendall(('# logresp %s %s, server STANDIN\r\n'
                              % (call, state)).encode('latin-1'))
        print('login %s %s' % (call, state), flush=True)
        print('vers ' + after('vers', 2), flush=True)


def keepalive():
    while True:
        time.sleep(20)
        with clients_lock:
            for sock in list(clients):
                try:
                    sock.sendall(b'# keepalive\r\n')
                except OSError:
                    pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--host', default='127.0.0.1')
    ap.add_argument('--port', type=int, default=14580)
    opts = ap.parse_args()
    threading.Thread(target=keepalive, daemon=True).start()
    with Server((opts.host, opts.port), Handler) as server:
        try:
            server.serve_forever()
        except KeyboardInterrupt:
            pass


if __name__ == '__main__':
    main()
