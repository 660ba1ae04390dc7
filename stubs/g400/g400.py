#!/usr/bin/env python3
# A stand-in for a Cera-Chek G400 glucometer on a serial port, for the tests of GlukoChek's
# GlucometrConnection.Business.DeviceG400Connection (which Mono's System.IO.Ports.SerialPort drives).
#
# Usage (root, /dev/fuse): /usr/bin/python3 g400.py [--port /dev/ttyUSB<n>] [--records FILE] [--per-frame N]
#                                                  [--silent] [RECORD ...]
#   RECORD     13 digits YYMMDDhhmmVVV (20YY-MM-DD hh:mm, VVV mg/dl); FILE holds one record a line.
#   --silent   no glucometer: the port opens but nothing answers on it (an empty port).
# Prints "READY <port>" when the port is there and runs until its stdin closes (or SIGTERM), then
# undoes everything. One stand-in runs at a time (a lock file); a second one waits for the first.
#
# Why not a pseudo-terminal: Mono 6.8 (Debian's) opens a port with ioctl(TIOCMGET), which Linux 5.13+
# refuses on ptys with ENOTTY, so SerialPort.Open() throws (mono/mono#21203). The port is therefore
# a file of a small FUSE file system served here (Python only, the kernel's /dev/fuse): it takes the
# termios and modem-line ioctls, and FIONREAD (SerialPort.BytesToRead) gives what the device has sent
# and the host not yet read. The port is linked at /dev/ttyUSB<n>, where SerialPort.GetPortNames()
# finds it. The machine's own serial ports (/dev/ttyS*, ttyUSB*, ttyACM*, which that also lists and
# which, real but with nothing on them, would block SerialPort.ReadExisting() for ever under Mono) are
# covered by empty ports (bind mounts) while it runs, so only the stand-in can answer.
#
# The device (9600 8N1): it answers the alive command STX 'A' NUL NUL NUL 0x7F ETX with the same 7
# characters; the data command STX 'V' NUL NUL NUL 0x7F ETX at once with frames of up to --per-frame
# records (at least one frame): STX 'V', three digits (13 x records), a frame counter digit, the
# records, an XOR check character, ETX; then the end frame STX 'E' '0' '0' '0' 't' ETX.
import argparse, ctypes, errno, fcntl, os, re, signal, struct, sys, tempfile, threading

STX, ETX = b'\x02', b'\x03'
ALIVE = b'\x02A\x00\x00\x00\x7f\x03'
DATA = b'\x02V\x00\x00\x00\x7f\x03'
END = b'\x02E000t\x03'

libc = ctypes.CDLL(None, use_errno=True)
MS_NOSUID, MS_NODEV, MS_BIND, MNT_DETACH = 2, 4, 4096, 2


def mount(source, target, fstype, flags, options):
    if libc.mount(source.encode(), target.encode(), fstype and fstype.encode(), flags,
                  options and options.encode()) != 0:
        e = ctypes.get_errno()
        raise OSError(e, 'mount %s on %s: %s' % (source, target, os.strerror(e)))


def umount(target):
    libc.umount2(target.encode(), MNT_DETACH)


def answer(records, per_frame):
    """The device's answer to the data command."""
    out = b''
    chunks = [records[i:i + per_frame] for i in range(0, len(records), per_frame)] or [[]]
    for n, chunk in enumerate(chunks):
        body = ''.join(chunk).encode()
        check = 0
        for b in body:
            check ^= b
        out += STX + b'V' + b'%03d' % len(body) + str(n % 10).encode() + body + bytes([check]) + ETX
    return out + END


# ---- the FUSE file system: root (node 1) holding "port" (node 2) -------------------------------
LOOKUP, FORGET, GETATTR, SETATTR, OPEN, READ, WRITE, RELEASE, FLUSH, INIT = 1, 2, 3, 4, 14, 15, 16, 18, 25, 26
OPENDIR, READDIR, RELEASEDIR, INTERRUPT, IOCTL, BATCH_FORGET = 27, 28, 29, 36, 39, 42
NOTIFY_STORE, FOPEN_DIRECT_IO = 4, 1
IN_HEADER = struct.Struct('<IIQQIIIHH')


class Port:
    def __init__(self, fd, records, per_frame, silent):
        self.fd, self.records, self.per_frame, self.silent = fd, records, per_frame, silent
        self.opens = 0
        self.sent = bytearray()     # the connection as the file: host writes and device answers
        self.commands = b''

    def attr(self, node):
        size = len(self.sent) if node == 2 and self.opens else 0
        mode = 0o40755 if node == 1 else 0o100666
        return struct.pack('<QQQQQQIIIIIIIIII', node, size, 0, 0, 0, 0, 0, 0, 0, mode, 1, 0, 0, 0, 4096, 0)

    def reply(self, unique, data=b'', error=0):
        try:
            os.write(self.fd, struct.pack('<IiQ', 16 + len(data), -error, unique) + data)
        except OSError as e:
            if e.errno != errno.ENOENT:     # the request was interrupted meanwhile
                raise

    def send(self, data):
        """The device sends data: append it to the connection and tell the kernel its new size."""
        offset = len(self.sent)
        self.sent += data
        os.write(self.fd, struct.pack('<IiQQQII', 16 + 24 + len(data), NOTIFY_STORE, 0, 2, offset, len(data), 0) + data)

    def received(self, data):
        self.commands += data
        while len(self.commands) >= 7:
            if self.commands[:1] != STX:
                self.commands = self.commands[1:]
                continue
            command, self.commands = self.commands[:7], self.commands[7:]
            if self.silent:
                continue
            if command == ALIVE:
                self.send(ALIVE)
            elif command == DATA:
                self.send(answer(self.records, self.per_frame))

    def serve(self):
        while True:
            try:
                request = os.read(self.fd, 1 << 18)
            except OSError as e:
                if e.errno == errno.EINTR or e.errno == errno.ENOENT:
                    continue
                return              # ENODEV: unmounted
            length, opcode, unique, node = IN_HEADER.unpack_from(request)[:4]
            try:
                self.handle(opcode, unique, node, request[IN_HEADER.size:length])
            except Exception as e:                  # answer, so that no caller waits for ever
                print('g400: %r' % e, file=sys.stderr, flush=True)
                self.reply(unique, error=errno.EIO)

    def handle(self, opcode, unique, node, body):
        if opcode == INIT:
            major, minor, readahead = struct.unpack_from('<III', body)
            self.reply(unique, struct.pack('<IIIIHHIIHHI7I', 7, min(minor, 31), readahead, 0, 12, 10, 65536, 1, 0, 0, 0, *[0] * 7))
        elif opcode == LOOKUP:
            if body.rstrip(b'\0') == b'port':
                self.reply(unique, struct.pack('<QQQQII', 2, 0, 0, 0, 0, 0) + self.attr(2))
            else:
                self.reply(unique, error=errno.ENOENT)
        elif opcode in (GETATTR, SETATTR):
            self.reply(unique, struct.pack('<QII', 0, 0, 0) + self.attr(node))
        elif opcode in (OPEN, OPENDIR):
            if opcode == OPEN and self.opens == 0:
                self.sent, self.commands = bytearray(), b''   # a new connection
            self.opens += opcode == OPEN
            self.reply(unique, struct.pack('<QII', 0, FOPEN_DIRECT_IO if opcode == OPEN else 0, 0))
        elif opcode == READ:
            offset, size = struct.unpack_from('<QQI', body)[1:]
            self.reply(unique, bytes(self.sent[offset:offset + size]) if node == 2 else b'')
        elif opcode == WRITE:
            offset, size = struct.unpack_from('<QQI', body)[1:]
            data = body[40:40 + size]
            if len(self.sent) < offset + size:
                self.sent += bytes(offset + size - len(self.sent))
            self.sent[offset:offset + size] = data
            self.reply(unique, struct.pack('<II', size, 0))
            self.received(data)
        elif opcode == IOCTL:
            # termios and modem lines: accepted (a serial line has no settings to keep here)
            out_size = struct.unpack_from('<QIIQII', body)[5]
            self.reply(unique, struct.pack('<iIII', 0, 0, 0, 0) + bytes(out_size))
        elif opcode == RELEASE:
            self.opens -= 1
            self.reply(unique)
        elif opcode in (FLUSH, RELEASEDIR, READDIR):
            self.reply(unique)
        elif opcode not in (FORGET, BATCH_FORGET, INTERRUPT):
            self.reply(unique, error=errno.ENOSYS)


# ---- the machine's serial ports ---------------------------------------------------------------
def serial_ports():
    """What Mono's SerialPort.GetPortNames() lists once a /dev/ttyUSB<n> exists."""
    return sorted('/dev/' + n for n in os.listdir('/dev') if re.match(r'tty(S|USB|ACM)', n))


def remove_stale():
    """Undo what a stand-in killed before it could clean up left behind."""
    for line in reversed(open('/proc/self/mountinfo').read().splitlines()):
        fields = line.split()
        after = fields[fields.index('-') + 1:]
        if after[:2] == ['fuse', 'g400']:
            umount(fields[4])
            if os.path.isdir(fields[4]):
                os.rmdir(fields[4])
    for port in serial_ports():
        if os.path.islink(port) and '/g400-' in os.readlink(port) and not os.path.exists(port):
            os.unlink(port)


def start(port, folder):
    """Mount the port's file system on folder and serve it (reads of /dev/fuse work once mounted)."""
    mount('g400', folder, 'fuse', MS_NOSUID | MS_NODEV,
          'fd=%d,rootmode=40000,user_id=0,group_id=0,default_permissions,allow_other' % port.fd)
    threading.Thread(target=port.serve, daemon=True).start()


def main():
    parser = argparse.ArgumentParser(description='A stand-in Cera-Chek G400 on a serial port.')
    parser.add_argument('records', nargs='*', help='13 digits YYMMDDhhmmVVV each')
    parser.add_argument('--records', dest='file', help='a file of records, one a line')
    parser.add_argument('--port', help='where to link the port (default: the first free /dev/ttyUSB<n>)')
    parser.add_argument('--per-frame', type=int, default=10, help='records in a frame (1-76)')
    parser.add_argument('--silent', action='store_true', help='no glucometer on the port')
    args = parser.parse_args()
    records = list(args.records)
    if args.file:
        records += [l.strip() for l in open(args.file) if l.strip() and not l.startswith('#')]
    bad = [r for r in records if not re.fullmatch(r'\d{13}', r)]
    if bad or not 1 <= args.per_frame <= 76:
        parser.error('records are 13 digits YYMMDDhhmmVVV, --per-frame 1-76: %s' % ' '.join(bad))

    lock = open(os.path.join(tempfile.gettempdir(), 'g400.lock'), 'w')
    fcntl.flock(lock, fcntl.LOCK_EX)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    remove_stale()

    folder = tempfile.mkdtemp(prefix='g400-')
    covered, link = [], None
    try:
        start(Port(os.open('/dev/fuse', os.O_RDWR), records, args.per_frame, args.silent), folder)
        # the machine's ports become empty ones: a silent stand-in of its own answers on each
        if serial_ports():
            quiet = tempfile.mkdtemp(prefix='g400-')
            covered.append(quiet)
            start(Port(os.open('/dev/fuse', os.O_RDWR), [], 1, True), quiet)
            for other in serial_ports():
                try:
                    mount(quiet + '/port', other, None, MS_BIND, None)
                    covered.insert(0, other)
                except OSError as e:
                    print('g400: cannot cover %s: %s' % (other, e), file=sys.stderr)
        n = 0
        while os.path.lexists('/dev/ttyUSB%d' % n):
            n += 1
        link = args.port or '/dev/ttyUSB%d' % n
        os.symlink(folder + '/port', link)
        print('READY ' + link, flush=True)
        sys.stdin.buffer.read()
    finally:
        if link and os.path.islink(link):
            os.unlink(link)
        for target in covered + [folder]:
            umount(target)
            if os.path.isdir(target):
                os.rmdir(target)


if __name__ == '__main__':
    main()
