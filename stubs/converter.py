#!/usr/bin/env python3
"""Stand-in for an RS-485 converter and the room controllers behind it (the device).

It makes a pseudo-terminal with a link COM<n> in the current folder (the folder BriteVo runs in)
and plays the rooms listed in a text file, one room a line: group room heat-type temperature
error (error 1 = the room reports 점검). Each cycle, about once a second, it reads the file again
and sends every room's 14-byte status frame in turn, so a line taken out makes that room fall
silent. It reads BriteVo's frames, checks their checksum, prints each one in hex, and applies
each control frame to the rooms it addresses (group 0x80 = all groups, room 0xFF = all rooms):
power, lock, away and set-point, so the next status frames show the change.

Usage: python3 converter.py COM3 rooms.txt   (run with a second COM<n> for a second converter)
"""
import os
import select
import signal
import sys
import time
import tty

STX = 0xAA
LENGTH = 14


def checksum(frame):
    return sum(frame[1:LENGTH - 1]) & 0xFF


def hexline(frame):
    return ' '.join('%02X' % b for b in frame)


class Room:
    def __init__(self):
        self.power = True
        self.locked = False
        self.away = False
        self.setpoint = 24

    def status(self, group, room, heat_type, temp, error):
        state = (0x01 if error else 0) | (0x10 if self.locked else 0)
        heat = (0x01 if self.power else 0) | (0x08 if heat_type == 2 else 0) | (0x10 if self.away else 0)
        if self.power and not self.away and self.setpoint > temp:
            heat |= 0x02  # valve open
        frame = [STX, 0xB0, 0x00, 0xA0, 0x00, 0x02, group, room, state, heat, temp, self.setpoint, 0xFE, 0]
        frame[LENGTH - 1] = checksum(frame)
        return bytes(frame)

    def control(self, kind, value, setpoint):
        if kind == 1:
            self.power = value == 1
        elif kind == 2 and value == 3:
            self.away = True
        elif kind == 2:
            self.power, self.away = True, False
            if setpoint != 0xFE:
                self.setpoint = setpoint
        elif kind == 3:
            self.locked = value == 1


def read_rooms(path):
    rooms = []
    with open(path) as f:
        for line in f:
            item = line.split('#')[0].split()
            if len(item) == 5:
                rooms.append(tuple(int(x) for x in item))
    return rooms


def main():
    if len(sys.argv) != 3:
        sys.exit(__doc__)
    link, room_file = sys.argv[1], sys.argv[2]
    signal.signal(signal.SIGTERM, lambda *args: sys.exit(0))
    master, slave = os.openpty()
    tty.setraw(slave)  # kept open, so the master never reads EIO while BriteVo is not connected
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    print('converter on %s -> %s, rooms from %s' % (link, os.ttyname(slave), room_file), flush=True)

    states = {}
    buffer = b''
    try:
        while True:
            rooms = read_rooms(room_file)
            step = 1.0 / max(len(rooms), 1)
            for group, room, heat_type, temp, error in rooms or [None]:
                if group is not None:
                    os.write(master, states.setdefault((group, room), Room()).status(group, room, heat_type, temp, error))
                deadline = time.time() + step
                while time.time() < deadline:
                    if not select.select([master], [], [], max(deadline - time.time(), 0))[0]:
                        continue
                    buffer += os.read(master, 256)
                    while True:
                        start = buffer.find(bytes([STX]))
                        buffer = buffer[start:] if start >= 0 else b''
                        if len(buffer) < LENGTH:
                            break
                        frame, buffer = buffer[:LENGTH], buffer[LENGTH:]
                        if frame[LENGTH - 1] != checksum(frame):
                            print('RX %s  checksum error' % hexline(frame), flush=True)
                        elif frame[5] == 0x82:
                            print('RX %s  control group %d room %d type %d value %d set-point %d'
                                  % ((hexline(frame),) + tuple(frame[6:10]) + (frame[11],)), flush=True)
                            for (g, r), state in sorted(states.items()):
                                if frame[6] in (0x80, g) and frame[7] in (0xFF, r):
                                    state.control(frame[8], frame[9], frame[11])
                                    print('   room %d-%d now: power %s, lock %s, away %s, set-point %d'
                                          % (g, r, state.power, state.locked, state.away, state.setpoint), flush=True)
                        else:
                            print('RX %s  ack' % hexline(frame), flush=True)
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(link)


if __name__ == '__main__':
    main()
