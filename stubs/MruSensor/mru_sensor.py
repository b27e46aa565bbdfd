#!/usr/bin/python3
"""Stand-in for an MRU motion sensor on the network (the device the MRC tool, 002/003, configures
and monitors). It is not the device's firmware: it serves what the tool's IMruConnection reaches.

- Commands over TCP (--port), one NMEA-style line each way, "$PSXNC,<seq>,<CMD>[,<arg>]*hh":
  INFO,<KEY> -> "$PSXNR,<seq>,INFO,<KEY>,1,<value>*hh" (KEY: CLOCK, MRUTYPE, SW_VER, STATUS,
  VARIANT; another key answers status 0); PING; CLOCK,<unix seconds> sets the clock; SYSFILE
  writes the status file; RESET reads the configuration file again.
- Files by FTP (--ftp-port, user/password --user/--password) from a working folder that starts as
  a copy of files/: the configuration file mru.cfu, the address file address.cfu, and
  status.txt after SYSFILE.
- Data: for every UDPn (n > 1) line of mru.cfu with protocol NMEAP, "$PSXN,23,roll,pitch,heading,
  heave*hh" datagrams to the line's address (none or broadcast: --data-host) and port, every
  <interval> ms; for COM1 with NMEAP the same sentences to --serial (a pty end made by socat).
"""
import argparse, math, os, re, shutil, socket, socketserver, tempfile, threading, time

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


def checksum(body):
    c = 0
    for ch in body.encode('latin-1'):
        c ^= ch
    return '%02X' % c


def sentence(body):
    return '$%s*%s\r\n' % (body, checksum(body))


class Sensor:
    def __init__(self, args):
        self.args = args
        self.clock_offset = 0.0
        self.lock = threading.Lock()
        self.outputs = []
        self.generation = 0
        self.load()

    def path(self, name):
        return os.path.join(self.args.root, name)

    def load(self):
        outputs = []
        try:
            with open(self.path('mru.cfu'), encoding='cp1252') as f:
                lines = f.read().splitlines()
        except OSError:
            lines = []
        for line in lines:
            line = line.split('%')[0].strip()
            m = re.match(r'^udp([2-9])\s+(\d+)(?:\s+(\d+\.\d+\.\d+\.\d+))?\s+(\w+)(?:\s+(\d+))?', line, re.I)
            if m and m.group(4).upper() == 'NMEAP':
                host = m.group(3)
                if not host or host.endswith('.255'):
                    host = self.args.data_host
                outputs.append(('udp', (host, int(m.group(2))), int(m.group(5) or 100)))
            m = re.match(r'^com1\s+\d+\s+\S+\s+(\w+)(?:\s+(\d+))?', line, re.I)
            if m and m.group(1).upper() == 'NMEAP' and self.args.serial:
                outputs.append(('serial', self.args.serial, int(m.group(2) or 100)))
        with self.lock:
            self.outputs = outputs
            self.generation += 1
        for out in outputs:
            threading.Thread(target=self.send, args=(out, self.generation), daemon=True).start()

    def info(self, key):
        values = {'CLOCK': str(int(time.time() + self.clock_offset)), 'MRUTYPE': self.args.type,
                  'SW_VER': self.args.sw_ver, 'STATUS': '1', 'VARIANT': '0'}
        return values.get(key)

    def command(self, line):
        m = re.match(r'^\$PSXNC,(\d+),(\w+)(?:,([^*]*))?\*([0-9A-Fa-f]{2})$', line.strip())
        if not m or checksum(line.strip()[1:line.strip().index('*')]) != m.group(4).upper():
            return None
        seq, cmd, arg = m.group(1), m.group(2).upper(), m.group(3) or ''
        if cmd == 'INFO':
            value = self.info(arg.upper())
            return sentence('PSXNR,%s,INFO,%s,%d,%s' % (seq, arg.upper(), value is not None, value or ''))
        if cmd == 'PING':
            return sentence('PSXNR,%s,PING,1' % seq)
        if cmd == 'CLOCK' and arg.isdigit():
            self.clock_offset = int(arg) - time.time()
            return sentence('PSXNR,%s,CLOCK,1' % seq)
        if cmd == 'SYSFILE':
            self.write_status()
            return sentence('PSXNR,%s,SYSFILE,1' % seq)
        if cmd == 'RESET':
            self.load()
            return sentence('PSXNR,%s,RESET,1' % seq)
        return sentence('PSXNR,%s,%s,0' % (seq, cmd))

    def write_status(self):
        now = time.strftime('%Y-%m-%d %H:%M:%S', time.gmtime(time.time() + self.clock_offset))
        with open(self.path('status.txt'), 'w', encoding='cp1252') as f:
            f.write('% MRU status file\n')
            f.write('Product : MRU %s\n' % self.args.type)
            f.write('SW version : %s\n' % self.args.sw_ver)
            f.write('Serial no. : 1234\n')
            f.write('Uptime (s) : %d\n' % int(time.time() - self.started))
            f.write('Data outputs : %s\n' % ' '.join('%s:%s' % (o[0], o[1][1] if o[0] == 'udp' else o[1]) for o in self.outputs))
            f.write('%s Status file written\n' % now)

    def send(self, out, generation):
        kind, target, interval = out
        sock = None
        tty = None
        if kind == 'udp':
            sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        else:
            tty = open(target, 'wb', buffering=0)
        while self.generation == generation:
            t = time.time()
            body = 'PSXN,23,%.2f,%.2f,%.2f,%.2f' % (5 * math.sin(t / 2), 2 * math.sin(t / 3),
                                                     (10 * t) % 360, 0.5 * math.sin(t))
            data = sentence(body).encode('latin-1')
            try:
                if sock:
                    sock.sendto(data, target)
                else:
                    tty.write(data)
            except OSError:
                pass
            time.sleep(max(interval, 10) / 1000.0)


class CommandHandler(socketserver.StreamRequestHandler):
    def handle(self):
        for raw in self.rfile:
            reply = self.server.sensor.command(raw.decode('latin-1'))
            if reply:
                self.wfile.write(reply.encode('latin-1'))


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument('--host', default='127.0.0.1')
    p.add_argument('--port', type=int, default=5602)
    p.add_argument('--ftp-port', type=int, default=2121)
    p.add_argument('--user', default='mru')
    p.add_argument('--password', default='mru')
    p.add_argument('--data-host', default='127.0.0.1')
    p.add_argument('--serial', help='pty end for the COM1 output')
    p.add_argument('--type', default='5+', help='MRUTYPE answer: 5+ for an MRU 5+, R3 for an MGC')
    p.add_argument('--sw-ver', default='530')
    p.add_argument('--root', help='working folder (default: a temporary copy of files/)')
    args = p.parse_args()
    if not args.root:
        args.root = tempfile.mkdtemp(prefix='mrusensor-')
        for name in os.listdir(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'files')):
            shutil.copy(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'files', name), args.root)
    sensor = Sensor(args)
    sensor.started = time.time()

    authorizer = DummyAuthorizer()
    authorizer.add_user(args.user, args.password, args.root, perm='elradfmw')
    handler = FTPHandler
    handler.authorizer = authorizer
    handler.passive_ports = range(args.ftp_port + 1, args.ftp_port + 20)
    ftp = FTPServer((args.host, args.ftp_port), handler)
    threading.Thread(target=ftp.serve_forever, daemon=True).start()

    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer((args.host, args.port), CommandHandler)
    server.daemon_threads = True
    server.sensor = sensor
    print('MRU sensor stand-in: commands %s:%d, FTP %d, folder %s' % (args.host, args.port, args.ftp_port, args.root), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
