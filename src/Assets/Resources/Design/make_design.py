#!/usr/bin/env python3
# Builds GameDesign.bytes (read by GameDesign.cs) from design.txt beside it.
# The layout (each sheet's byte offset, its fields and their BinaryReader calls) is read from GameDesign.cs;
# each sheet is written at its offset as Int32 field count, Int32 row count, then the rows
# (string: Int16 length + ASCII chars, int: Int32, float: Single), padded with zeros up to the next sheet.
# Usage: python3 make_design.py [-v]   (-v lists the bytes each sheet uses out of its room)
import os
import re
import struct
import sys

HERE = os.path.dirname(os.path.abspath(__file__))
CS = os.path.join(HERE, '..', '..', 'Scripts', 'SkyDance', 'Include', 'GameDesign.cs')
SRC = os.path.join(HERE, 'design.txt')
OUT = os.path.join(HERE, 'GameDesign.bytes')
KINDS = {'ReadChars': 's', 'ReadInt32': 'i', 'ReadSingle': 'f'}


def read_layout():
    offsets, fields, file_name, sheet = [], {}, None, None
    for line in open(CS, encoding='utf-8-sig'):
        m = re.search(r'class (File\w+) : ClassFile', line)
        if m:
            file_name = m.group(1)
            continue
        m = re.search(r'_(Sheet\w+) = new Sheet\w+\((\d+)\)', line)
        if m:
            offsets.append((int(m.group(2)), file_name + '.' + m.group(1)))
            continue
        m = re.search(r'class (Sheet\w+) : ClassSheet', line)
        if m:
            sheet = file_name + '.' + m.group(1)
            fields[sheet] = []
            continue
        m = re.search(r'_propertyDetail\[i\]\.(\w+) = .*?reader\.(Read\w+)\(', line)
        if m:
            fields[sheet].append((m.group(1), KINDS[m.group(2)]))
    return sorted(offsets), fields


def read_rows():
    rows, sheet = {}, None
    for n, line in enumerate(open(SRC, encoding='ascii'), 1):
        line = line.rstrip('\n')
        if not line.strip() or line.lstrip().startswith('#'):
            continue
        if line.startswith('== '):
            sheet = line[3:].strip()
            rows[sheet] = []
        else:
            rows[sheet].append((n, [v.strip() for v in line.split('|')]))
    return rows


def encode(kind, value):
    if kind == 'i':
        return struct.pack('<i', int(value))
    if kind == 'f':
        return struct.pack('<f', float(value))
    data = value.encode('ascii')
    return struct.pack('<h', len(data)) + data


def main():
    offsets, fields = read_layout()
    rows = read_rows()
    unknown = set(rows) - set(fields)
    if unknown:
        sys.exit('design.txt: unknown sheets %s' % sorted(unknown))
    out = bytearray()
    for k, (offset, sheet) in enumerate(offsets):
        if sheet not in rows:
            sys.exit('design.txt: no block "== %s"' % sheet)
        spec = fields[sheet]
        data = bytearray(struct.pack('<ii', len(spec), len(rows[sheet])))
        for n, values in rows[sheet]:
            if len(values) != len(spec):
                sys.exit('design.txt:%d: %s wants %d fields (%s), got %d'
                         % (n, sheet, len(spec), ' | '.join(f for f, _ in spec), len(values)))
            for (_, kind), value in zip(spec, values):
                data += encode(kind, value)
        room = offsets[k + 1][0] - offset if k + 1 < len(offsets) else len(data)
        if len(data) > room:
            sys.exit('%s: %d bytes, only %d fit before the next sheet' % (sheet, len(data), room))
        if '-v' in sys.argv:
            print('%6d %-55s %3d rows %5d/%d' % (offset, sheet, len(rows[sheet]), len(data), room))
        out += bytes(offset - len(out)) + data
    with open(OUT, 'wb') as f:
        f.write(out)
    print('wrote %s: %d sheets, %d bytes' % (OUT, len(offsets), len(out)))


main()
