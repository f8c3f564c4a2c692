#!/usr/bin/env python3
# Stand-in for the GNSS receiver on a serial port, for both programs (CALMEVIK and FlashTool). It holds a
# pseudo-terminal, links /dev/ttyUSB<N> to the side the programs open and plays the receiver on the
# other side: an NMEA burst once a second (no fix for the first seconds after the start or a restart
# command, then a fix at --lat/--lon/--alt), the restart commands (BROADCOM and ST), CALMEVIK's BIAS
# commands with the clock-fault debug output, CALMEVIK's firmware download ($PSTMFWUPGRADE) and
# FlashTool's serial upgrade ($PMTK010, $PCAS10,3, bootloader). Unknown input is ignored. Each event is
# reported on stdout, one line each. Mono opens the pty only with ptyfix.so preloaded (see ptyfix.c).
import argparse
import datetime
import fcntl
import os
import random
import re
import select
import signal
import struct
import sys
import termios
import time
import tty
import zlib

ACK, NAK = b"\xcc", b"\xee"
BLOCK = 16384
# (id, elevation, azimuth, C/N0) per constellation; GSV talker, GSA system id, signal ids in GSV order
SKY = {
    "GP": (1, (1, 8), [(2, 62, 40, 44), (5, 48, 300, 41), (12, 35, 120, 38), (15, 71, 210, 45),
                       (18, 22, 80, 33), (24, 16, 330, 29), (25, 40, 170, 39), (29, 9, 250, 24)]),
    "GL": (2, (1,), [(66, 55, 60, 40), (67, 30, 130, 35), (75, 65, 280, 42), (76, 20, 340, 30),
                     (81, 45, 200, 37), (82, 12, 20, 25)]),
    "GA": (3, (6, 1), [(3, 50, 100, 40), (5, 33, 220, 36), (8, 70, 310, 43), (13, 18, 60, 31),
                       (26, 42, 150, 38), (31, 11, 270, 26)]),
    "GB": (4, (1,), [(6, 58, 170, 41), (9, 44, 240, 39), (14, 66, 110, 44), (16, 27, 300, 34),
                     (21, 37, 20, 37), (33, 19, 200, 30), (39, 50, 130, 40), (42, 14, 80, 27)]),
}
L5_SATS = (5, 24, 25)  # GPS satellites also heard on L5 (signal id 8)
RESTARTS = {"$COLD": "cold", "$WARM": "warm", "$HOT": "hot",
            "$PSTMCOLD": "cold", "$PSTMWARM": "warm", "$PSTMHOT": "hot"}
REPLIES = {"$GPSetBaud,921600": "", "$GPSetBaud,115200": "",  # a pty has no baud rate
           "$GPSetSysBaseOk,80,3,": "$PSetSysBaseOk\r\n", "$PMTK010,002*2D": "$PMTK011,MTKGPS*08\r\n"}
COMMANDS = ("$GPSetSysBase,81", "$PSetSysBaseTest,1,255", "$GPSetSysBase,80,3", "$PSTMFWUPGRADE", "$PCAS10,3*17")


def say(text):
    print(text, flush=True)


def sentence(body):
    checksum = 0
    for char in body:
        checksum ^= ord(char)
    return "$%s*%02X\r\n" % (body, checksum)


def crc(size, image):
    """The programs' CRC-32: over the 4 little-endian size bytes, then the image."""
    return zlib.crc32(image, zlib.crc32(struct.pack("<I", size)))


def angle(value, degree_digits, hemispheres):
    degrees, minutes = divmod(abs(value) * 60, 60)
    return "%0*d%07.4f" % (degree_digits, degrees, minutes), hemispheres[value < 0]


def noisy(cn0):
    return min(45, max(20, cn0 + random.randint(-1, 1)))


class Receiver:
    def __init__(self, args, master, slave):
        self.args, self.master, self.slave = args, master, slave
        self.buf = bytearray()
        self.bias = str(args.bias)
        self.debug_since = None  # time the clock-fault monitor started, None in NMEA mode
        self.restart("cold", report=False)  # the start counts as a cold start

    # --- the port ---
    def send(self, data):
        data = data.encode("ascii") if isinstance(data, str) else data
        while data:
            try:
                data = data[os.write(self.master, data):]
            except BlockingIOError:  # nobody reads the port: its unread input is lost, as on a UART
                termios.tcflush(self.slave, termios.TCIFLUSH)

    def fill(self, timeout):
        if not select.select([self.master], [], [], max(timeout, 0))[0]:
            return False
        self.buf += os.read(self.master, 65536)
        return True

    def read(self, count, timeout=10.0):
        end = time.monotonic() + timeout
        while len(self.buf) < count:
            if not self.fill(end - time.monotonic()) and time.monotonic() >= end:
                raise TimeoutError
        data = bytes(self.buf[:count])
        del self.buf[:count]
        return data

    def drain(self, quiet):
        """Swallows what the host still sends until it has been quiet for a while."""
        while self.fill(quiet):
            self.buf.clear()
        self.buf.clear()

    # --- main loop ---
    def run(self):
        next_tick = int(time.time()) + 1
        while True:
            if self.fill(next_tick - time.time()):
                self.commands()
            if time.time() >= next_tick:
                next_tick = int(time.time()) + 1
                unread = struct.unpack("i", fcntl.ioctl(self.slave, termios.FIONREAD, b"\0" * 4))[0]
                if unread > 3000:  # nobody has read the last bursts: drop them (overrun)
                    termios.tcflush(self.slave, termios.TCIFLUSH)
                if not self.fixed and time.monotonic() >= self.fix_at - 0.5:  # the tick nearest to the delay
                    self.fixed = True
                    say("FIX %.1f" % (time.monotonic() - self.restarted))
                self.send(self.debug_burst() if self.debug_since is not None else self.nmea_burst())

    def commands(self):
        while True:
            ends = [i for i in (self.buf.find(b"\r"), self.buf.find(b"\n")) if i >= 0]
            if not ends:
                del self.buf[:-256]  # no line end: keep only the tail
                return
            line = self.buf[:min(ends)].decode("latin-1")
            del self.buf[:min(ends) + 1]
            if "$" in line:  # bytes before the "$" are skipped, as an NMEA parser does
                self.command(line[line.index("$"):].strip())

    def command(self, line):
        """Answers one command line; unknown lines are ignored."""
        set_bias = re.fullmatch(r"\$PSetSysBase,([-+]?(\d+\.?\d*|\.\d+))", line)
        if not (line in RESTARTS or line in REPLIES or line in COMMANDS or set_bias):
            return
        say("CMD " + line)
        if line in RESTARTS:
            self.restart(RESTARTS[line])
        elif line in REPLIES:
            self.send(REPLIES[line])
        elif set_bias:
            self.bias = set_bias.group(1)
            self.send("$GPSetSysBase,255\r\n")
            say("BIAS " + self.bias)
        elif line == "$GPSetSysBase,81":
            self.send("$GPSetSysBase,81\r\n<sys_base>%s</sys_base>\r\n" % self.bias)
        elif line == "$PSetSysBaseTest,1,255":
            self.send("$PSetSysBase,Test,1\r\n")
            self.debug_since, self.fault = time.monotonic(), False
        elif line == "$GPSetSysBase,80,3":
            self.send("$PSetSysBase,80,3\r\n")
            self.debug_since = None
        elif line == "$PSTMFWUPGRADE":
            self.binary(self.download)
        elif line == "$PCAS10,3*17":
            self.binary(self.upgrade)

    def binary(self, protocol):
        """Runs a transfer protocol with the NMEA output stopped, then returns to NMEA mode."""
        self.debug_since = None
        try:
            protocol()
        except TimeoutError:
            say("TIMEOUT: the host stopped sending; back to NMEA")
        self.buf.clear()

    # --- NMEA ---
    def restart(self, kind, report=True):
        self.fix_at = time.monotonic() + getattr(self.args, kind)
        self.restarted, self.fixed = time.monotonic(), False
        if report:
            say("RESTART " + kind)

    def nmea_burst(self):
        """One second of output: RMC, GGA, a GSA per constellation, GSV per signal (NMEA 4.11), VTG."""
        now = datetime.datetime.now(datetime.timezone.utc)
        utc, date = now.strftime("%H%M%S.00"), now.strftime("%d%m%y")
        fix = self.fixed
        where = "%s,%s,%s,%s" % (angle(self.args.lat, 2, "NS") + angle(self.args.lon, 3, "EW"))
        knots, course = random.uniform(0, 0.1), random.uniform(0, 360)
        used = {talker: [sat[0] for sat in sats if fix and sat[1] >= 15] for talker, (_, _, sats) in SKY.items()}
        out = []
        if fix:
            out.append("GNRMC,%s,A,%s,%.3f,%.1f,%s,,,A,V" % (utc, where, knots, course, date))
            count = sum(len(ids) for ids in used.values())
            out.append("GNGGA,%s,%s,1,%02d,0.8,%.1f,M,-3.2,M,," % (utc, where, count, self.args.alt))
        else:
            out.append("GNRMC,%s,V,,,,,,,,,,N,V" % utc)
            out.append("GNGGA,%s,,,,,0,00,99.99,,M,,M,," % utc)
        for talker, (system, _, _) in SKY.items():
            ids = ",".join(["%02d" % i for i in used[talker][:12]] + [""] * (12 - len(used[talker][:12])))
            dops = "1.4,0.8,1.1" if fix else "99.99,99.99,99.99"
            out.append("GNGSA,A,%d,%s,%s,%d" % (3 if fix else 1, ids, dops, system))
        for talker, (_, signals, sats) in SKY.items():
            for signal_id in signals:
                heard = [sat for sat in sats if talker != "GP" or signal_id == 1 or sat[0] in L5_SATS]
                groups = [heard[i:i + 4] for i in range(0, len(heard), 4)]
                for number, group in enumerate(groups, 1):
                    fields = ",".join("%02d,%02d,%03d,%02d" % (i, el, az, noisy(cn0)) for i, el, az, cn0 in group)
                    out.append("%sGSV,%d,%d,%02d,%s,%d" % (talker, len(groups), number, len(heard), fields, signal_id))
        if fix:
            out.append("GPVTG,%.1f,T,,M,%.3f,N,%.3f,K,A" % (course, knots, knots * 1.852))
        else:
            out.append("GPVTG,,T,,M,,N,,K,N")
        return "".join(sentence(body) for body in out)

    def debug_burst(self):
        """Clock-fault monitor output: GGA field 2 is A during a fault, GSV field 20 the clock error."""
        utc = datetime.datetime.now(datetime.timezone.utc).strftime("%H%M%S.00")
        fault = 3 <= time.monotonic() - self.debug_since < 13  # a clock fault from 3 s to 13 s
        if fault != self.fault:
            self.fault = fault
            say("CLOCK FAULT " + ("on" if fault else "off"))
        error = random.uniform(40, 60) if fault else random.uniform(-0.5, 0.5)
        gga = "GPGGA,%s,%s,0,0,0,0,0,0,0,0,0,0,0,0" % (utc, "A" if fault else "V")
        sats = ",".join("%02d,%02d,%03d,%02d" % s for s in SKY["GP"][2][:4])
        return sentence(gga) + sentence("GPGSV,1,1,%s,%s,%.3f" % (utc, sats, error))

    # --- CALMEVIK's firmware download ---
    def download(self):
        if self.args.refuse_download:
            self.send("$PSTMFWUPGRADEERROR\r\n")
            say("DOWNLOAD refused")
            return
        self.send("$PSTMFWUPGRADEOK\r\n")
        if self.args.no_ack:
            self.drain(5.0)
            say("DOWNLOAD not answered (--no-ack)")
            return
        frame = self.read(14)
        xor = 0
        for byte in frame[3:12]:
            xor ^= byte
        size, expected = struct.unpack("<iI", frame[4:12])
        if frame[:4] != b"\xaa\x01\x01\x08" or frame[12] != xor or frame[13] != 0x55 or size <= 0:
            self.send(NAK)
            say("DOWNLOAD bad frame " + frame.hex())
            return
        self.send(ACK)
        time.sleep(0.3)  # erasing
        self.send(ACK)
        image = bytearray()
        while len(image) < size:
            image += self.read(min(BLOCK, size - len(image)))
            self.send(ACK)
        ok = crc(size, image) == expected
        self.send(ACK if ok else NAK)
        say("DOWNLOAD size=%d crc=0x%08X %s" % (
            len(image), crc(size, image), "ok" if ok else "bad (frame crc=0x%08X)" % expected))

    # --- FlashTool's serial upgrade (ClassLc79DUg) ---
    def upgrade(self):
        self.send(sentence("PCAS,ACK,5"))
        window = b""
        while window != struct.pack("<I", 0x047755B1):
            window = (window + self.read(1))[-4:]
        self.send(struct.pack("<I", 0x5142131C))
        while self.read(1) != b"\xa3":  # further sync words
            pass
        self.send(ACK)
        first = self.read(1)
        while first == b"\xb1":  # a late sync word (the options start with 0 or 1)
            self.read(3)
            first = self.read(1)
        erase_nvm, erase_lto, _, baud, size, expected, _, _ = struct.unpack("<4BiIii", first + self.read(19))
        while self.read(1) != b"J":
            pass
        self.send(ACK + ACK)  # 'J' seen, options accepted
        time.sleep(0.1)
        self.fill(0)
        self.buf.clear()  # later 'J's: the host sends no image before the erase answers
        for _ in range(1 + erase_nvm + erase_lto):  # program area, NVM, LTO erased
            self.send(ACK)
        image = bytearray()
        while len(image) < size:
            image += self.read(min(BLOCK, size - len(image)))
            if self.args.stall_after is not None and len(image) >= self.args.stall_after:
                say("UPGRADE stalled after %d bytes (--stall-after)" % len(image))
                self.drain(6.0)  # silent for longer than the host waits for an answer
                return
            self.send(ACK)
        ok = crc(size, image) == expected
        if ok:
            self.send(ACK)
        result = "ok" if ok else "bad (options crc=0x%08X)" % expected
        say("UPGRADE size=%d crc=0x%08X eraseNVM=%d eraseLTO=%d baud=%d %s" % (
            len(image), crc(size, image), erase_nvm, erase_lto, baud, result))


def main():
    parser = argparse.ArgumentParser(description="GNSS receiver stand-in on /dev/ttyUSB<N>")
    parser.add_argument("--index", type=int, default=0, help="N of /dev/ttyUSB<N> (default 0)")
    parser.add_argument("--lat", type=float, default=31.8463, help="latitude of the fix, degrees (S < 0)")
    parser.add_argument("--lon", type=float, default=117.1988, help="longitude of the fix, degrees (W < 0)")
    parser.add_argument("--alt", type=float, default=45.3, help="altitude of the fix, m")
    parser.add_argument("--cold", type=float, default=8, help="seconds to fix after a cold start (and the start)")
    parser.add_argument("--warm", type=float, default=5, help="seconds to fix after a warm start")
    parser.add_argument("--hot", type=float, default=2, help="seconds to fix after a hot start")
    parser.add_argument("--bias", type=float, default=10.0, help="initial bias value")
    parser.add_argument("--refuse-download", action="store_true", help="answer $PSTMFWUPGRADE with ...ERROR")
    parser.add_argument("--no-ack", action="store_true", help="answer nothing in the download after ...OK")
    parser.add_argument("--stall-after", type=int, metavar="BYTES", help="stop answering the upgrade after BYTES")
    args = parser.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    link = "/dev/ttyUSB%d" % args.index
    if os.path.exists(link) and not os.path.islink(link):
        sys.exit("%s exists and is not a link" % link)
    os.symlink(os.ttyname(slave), "%s.%d" % (link, os.getpid()))
    os.replace("%s.%d" % (link, os.getpid()), link)  # replaces an existing link

    def stop(signum, frame):
        raise SystemExit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    try:
        receiver = Receiver(args, master, slave)
        say("READY " + link)
        receiver.run()
    finally:
        if os.path.islink(link) and os.readlink(link) == os.ttyname(slave):
            os.unlink(link)


if __name__ == "__main__":
    main()
