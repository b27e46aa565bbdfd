#!/usr/bin/python3
"""Stand-in for the NavEngine (processing unit) that the configuration utility (004) talks to.

The real NavEngine is a server that commands other machines; this plain stand-in lets the
utility's code run on this machine:
- the ICD command port (TCP): proprietary sentences $PSXNC,<seq>,<CMD>,... answered with
  $PSXNR,<seq>,<CMD>,... as 009's TaltezoICD / ICDConnectState expect (PING, INFO, SETPARAM,
  USEPARAM, APPCONTROL, HWPCONTROL, BASELINE, ASYNCLIST, ETHERLIST, ANALOGLIST, EVTHIST, EVENT,
  MUTE, TIME, TIMECFG; anything else gets INVALID);
- the configuration store: the file the utility opens through the swlibDLL stand-in's configlib
  (SWLIB_CONFIG_FILE); made from configuration.xml on the first start, its time is TIMECFG;
- FTP (pyftpdlib) over a folder, for vessel images, .svm files and calibration logs.
Settings (host, ports, FTP account, answers) are in navengine.ini beside this file.
Run: /usr/bin/python3 stubs/NavEngine/navengine.py [settings.ini]
"""
import configparser, datetime, os, shutil, socketserver, sys, threading, time

HERE = os.path.dirname(os.path.abspath(__file__))
cfg = configparser.ConfigParser()
cfg.read(sys.argv[1] if len(sys.argv) > 1 else os.path.join(HERE, 'navengine.ini'))
srv = cfg['server']
path = lambda p: os.path.join(HERE, p)
STORE = path(srv['store'])
GPS_EPOCH = datetime.datetime(1980, 1, 6)

lock = threading.Lock()
state = {'engine': 'RUNNING', 'muted': False}
pending, in_use, events = {}, {}, []


def log_event(severity, text, ident=0x100):
    """Adds to the event history that EVTHIST serves (time tag: seconds since the GPS epoch)."""
    with lock:
        tt = int((datetime.datetime.utcnow() - GPS_EPOCH).total_seconds())
        events.append([tt, 'NavEngine', '%08X' % (ident + len(events)), '0', severity, '3', '1', '1', text])


def sentence(fields):
    body = ','.join(['PSXNR'] + [str(f) for f in fields])
    cs = 0
    for c in body:
        cs ^= ord(c)
    return '$%s*%02X\r\n' % (body, cs)


def split_list(name):
    return [item.split() for item in cfg['lists'][name].split(',') if item.strip()]


def time_fields(t):
    return [t.year, t.month, t.day, t.hour, t.minute, '%06.3f' % (t.second + t.microsecond / 1e6)]


def answer(fields):
    """Returns the reply sentences for one command (fields without the address)."""
    seq, cmd, args = fields[0], fields[1].upper(), fields[2:]
    ok = lambda *rest: [sentence([seq, cmd] + list(rest))]
    if cmd == 'PING':
        return ok()
    if cmd == 'INFO':
        kind = args[0] if args else ''
        if kind not in cfg['info']:
            return [sentence([seq, 'FAIL', cmd])]
        return ok(kind, args[1] if len(args) > 1 else '', cfg['info'][kind])
    if cmd == 'SETPARAM' and len(args) >= 2:
        with lock:
            pending[args[0]] = args[1]
        return ok(args[0], args[1])
    if cmd == 'USEPARAM':
        with lock:
            applied = dict(pending) if args and args[0] == '1' else {}
            in_use.update(applied)
            pending.clear()
        if applied:
            log_event('I', 'NavEngine: parameters in use: ' + ' '.join('%s=%s' % kv for kv in applied.items()))
        return ok(*args)
    if cmd in ('APPCONTROL', 'HWPCONTROL') and args:
        action = args[0].upper()
        if action not in ('START', 'STOP', 'RESTART'):
            return [sentence([seq, 'INVALID', cmd])]
        state['engine'] = 'STOPPED' if action == 'STOP' else 'RUNNING'
        log_event('W', 'NavEngine: %s %s' % (cmd.lower(), action.lower()))
        return ok(action)
    if cmd == 'BASELINE':
        b = cfg['baseline']
        now = (datetime.datetime.utcnow() - GPS_EPOCH).total_seconds()
        return ok('%.1f' % now, b['gnss_heading'], b['gyro_heading'], b['length'], b['height_diff'])
    if cmd in ('ASYNCLIST', 'ETHERLIST', 'ANALOGLIST'):
        rows = split_list({'ASYNCLIST': 'async', 'ETHERLIST': 'ether', 'ANALOGLIST': 'analog'}[cmd])
        out = []
        for i, row in enumerate(rows, 1):
            extra = [i] if cmd == 'ASYNCLIST' else []
            out += ok(i, len(rows), *(extra + row + [''] * (4 - len(row))))
        return out or [sentence([seq, 'FAIL', cmd])]
    if cmd == 'EVTHIST':
        lo = int(args[0]) if args and args[0].isdigit() else 0
        hi = int(args[1]) if len(args) > 1 and args[1].isdigit() else 1 << 32
        with lock:
            rows = [e for e in events if lo <= e[0] <= hi]
        return [sentence([seq, cmd, i, len(rows)] + e) for i, e in enumerate(rows, 1)] or [sentence([seq, 'FAIL', cmd])]
    if cmd == 'EVENT' and len(args) >= 3:
        with lock:
            for e in events:
                if e[2] == args[0].upper() and args[2] == '3':
                    e[5] = '1' if e[5] == '0' else '3'
        return ok(*args)
    if cmd == 'MUTE' and args:
        state['muted'] = args[0].upper() == 'ON'
        return ok(args[0])
    if cmd == 'TIME':
        return ok(*time_fields(datetime.datetime.utcnow()))
    if cmd == 'TIMECFG':
        return ok(*time_fields(datetime.datetime.utcfromtimestamp(os.path.getmtime(STORE))))
    return [sentence([seq, 'INVALID', cmd])]


class CommandHandler(socketserver.BaseRequestHandler):
    def handle(self):
        # A command comes as one sentence per send, with or without checksum and CR LF.
        while True:
            data = self.request.recv(4096)
            if not data:
                return
            for part in data.decode('ascii', 'replace').split('$'):
                if part.strip():
                    self.command('$' + part.strip())

    def command(self, line):
        if not line.startswith('$PSXNC,'):
            return
        fields = line.split('*')[0].split(',')[1:]
        if len(fields) < 2:
            return
        for reply in answer(fields):
            self.request.sendall(reply.encode('ascii'))
            time.sleep(0.01)


class CommandServer(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def ftp_server():
    from pyftpdlib.authorizers import DummyAuthorizer
    from pyftpdlib.handlers import FTPHandler
    from pyftpdlib.servers import FTPServer
    root = path(srv['ftp_root'])
    for d in srv['ftp_dirs'].split(','):
        os.makedirs(os.path.join(root, d.strip()), exist_ok=True)
    auth = DummyAuthorizer()
    auth.add_user(cfg['ftp']['username'], cfg['ftp']['password'], root, perm='elradfmwMT')
    handler = FTPHandler
    handler.authorizer = auth
    return FTPServer((srv['host'], int(srv['ftp_port'])), handler)


def main():
    if not os.path.exists(STORE):
        os.makedirs(os.path.dirname(STORE), exist_ok=True)
        shutil.copyfile(path(srv['store_template']), STORE)
    ftp = ftp_server()
    icd = CommandServer((srv['host'], int(srv['command_port'])), CommandHandler)
    threading.Thread(target=icd.serve_forever, daemon=True).start()
    log_event('I', 'NavEngine: started')
    print('NavEngine stand-in: ICD %s:%s, FTP %s:%s, store %s' % (srv['host'], srv['command_port'], srv['host'], srv['ftp_port'], STORE), flush=True)
    ftp.serve_forever()


if __name__ == '__main__':
    main()
