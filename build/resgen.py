#!/usr/bin/env python3
"""Writes the .resx files that the code reads, with blank placeholder art (the product's pictures are not in the source).
- A Properties.Resources class (new ResourceManager("Base.Name", typeof(Resources).Assembly)): <its folder>/Base.Name.resx
  with every key its getters read, typed as the getters cast (Bitmap, Icon, string; byte[] is left out: see below).
- A Designer file (new [Component]ResourceManager(typeof(T))): <its folder>/<Namespace.T>.resx with the keys it reads.
Each file is named after its manifest name, and the projects embed it as %(Filename).resources.
Images are transparent PNGs and icons 32bpp ICOs, 16x16 unless the name gives a size (Add26, Alert_24, CardBlue224 -> 24).
An ImageListStreamer (ImageList.ImageStream) is a BinaryFormatter record holding the image list format Mono reads
("MSFt", run-length coded header and bitmap), with as many blank images as the Designer names (Images.SetKeyName).
byte[] keys are left out (files such as keys and cursors that no placeholder can stand for).
Usage: python3 build/resgen.py [PART ...]   (folders such as src/Torlafen/BaseForms; none = all of src/)"""
import base64, collections, glob, os, re, struct, sys, zlib
from xml.sax.saxutils import escape

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
SIZES = {12, 16, 18, 19, 24, 26, 29, 32, 48, 64, 128, 200, 256}


def size_of(name):
    for d in re.findall(r'\d+', name):
        for s in (d, d[:2], d[1:]):
            if s and int(s) in SIZES and (s == d or len(d) == 3):
                return int(s)
    return 16


def png(n):
    raw = b''.join(b'\0' + b'\0' * 4 * n for _ in range(n))
    chunk = lambda t, d: struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d) & 0xffffffff)
    return b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', n, n, 8, 6, 0, 0, 0)) + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b'')


def ico(n):
    mask = ((n + 31) // 32) * 4 * n
    bmp = struct.pack('<IiiHHIIiiII', 40, n, 2 * n, 1, 32, 0, 0, 0, 0, 0, 0) + b'\0' * (4 * n * n + mask)
    return struct.pack('<HHH', 0, 1, 1) + struct.pack('<BBBBHHII', n % 256, n % 256, 0, 0, 1, 32, len(bmp), 22) + bmp


def lps(text):
    b, n, out = text.encode(), len(text.encode()), b''
    while True:
        out += bytes([(n & 0x7f) | (0x80 if n >> 7 else 0)])
        n >>= 7
        if not n:
            return out + b


def imagestream(count, n):
    w, h = 4 * n, ((count + 3) // 4) * n
    bmp = struct.pack('<IiiHHIIiiII', 40, w, h, 1, 32, 0, 0, 0, 0, 0, 0) + b'\0' * (4 * w * h)
    bmp = b'BM' + struct.pack('<IHHI', 14 + len(bmp), 0, 0, 54) + bmp
    raw = b'IL' + struct.pack('<HHHHHHIHhhhh', 0x101, count, count, 4, n, n, 0xFFFFFFFF, 0x21, -1, -1, -1, -1) + bmp
    data, i = b'MSFt', 0
    while i < len(raw):
        j = i
        while j < len(raw) and raw[j] == raw[i] and j - i < 255:
            j += 1
        data += bytes([j - i, raw[i]])
        i = j
    rec = b'\0' + struct.pack('<iiii', 1, -1, 1, 0)
    rec += b'\x0c' + struct.pack('<i', 2) + lps('System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089')
    rec += b'\x05' + struct.pack('<i', 1) + lps('System.Windows.Forms.ImageListStreamer') + struct.pack('<i', 1) + lps('Data')
    rec += bytes([7, 2]) + struct.pack('<i', 2)
    rec += b'\x09' + struct.pack('<i', 3) + b'\x0f' + struct.pack('<ii', 3, len(data)) + bytes([2]) + data + b'\x0b'
    return rec


def entry(key, kind, value):
    if kind == 'ImageListStreamer':
        return ('  <data name="%s" mimetype="application/x-microsoft.net.object.binary.base64"><value>%s</value></data>\n'
                % (escape(key, {'"': '&quot;'}), base64.b64encode(imagestream(*value)).decode()))
    if kind == 'string':
        return '  <data name="%s" xml:space="preserve"><value>%s</value></data>\n' % (escape(key, {'"': '&quot;'}), escape(value))
    data = png(size_of(key)) if kind == 'Bitmap' else ico(size_of(key))
    return ('  <data name="%s" type="System.Drawing.%s, System.Drawing" mimetype="application/x-microsoft.net.object.bytearray.base64">'
            '<value>%s</value></data>\n') % (escape(key, {'"': '&quot;'}), kind, base64.b64encode(data).decode())


HEAD = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <assembly alias="System.Drawing" name="System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" />
'''


def kind_of(cast):
    cast = cast.split('.')[-1]
    return {'Bitmap': 'Bitmap', 'Image': 'Bitmap', 'Icon': 'Icon', 'string': 'string', 'String': 'string'}.get(cast)


found = collections.OrderedDict()   # manifest name -> (folder, {key: (kind, value)})
classes = collections.defaultdict(set)  # class name -> namespaces
files = sorted(glob.glob(os.path.join(root, 'src', '**', '*.cs'), recursive=True))
texts = {f: open(f, encoding='utf-8-sig', errors='replace').read() for f in files}
for f, t in texts.items():
    m = re.search(r'^\s*namespace\s+([\w.]+)', t, re.M)
    for c in re.findall(r'\b(?:class|struct)\s+(\w+)', t):
        classes[c].add(m.group(1) if m else '')


def add(name, folder, keys):
    entry_ = found.setdefault(name, (folder, {}))
    entry_[1].update(keys)


for f, t in texts.items():
    folder = os.path.dirname(f)
    # Properties.Resources classes
    for m in re.finditer(r'ResourceManager\("([\w.]+)",\s*typeof\(\w+\)\.Assembly\)', t):
        keys = {}
        for p in re.finditer(r'((?:///.*\n\s*)*)(?:public|internal)\s+static\s+([\w.\[\]]+)\s+\w+\s*\{\s*get\s*\{[^}]*?'
                             r'Get(Object|String)\("([^"]+)"', t):
            doc, typ, how, key = p.groups()
            kind = 'string' if how == 'String' else kind_of(typ)
            val = re.search(r'(?:similar to|podobny do)\s+(.*)\.\s*$', doc, re.M)
            if kind:
                keys[key] = (kind, val.group(1) if val and kind == 'string' else '')
        add(m.group(1), folder, keys)
    # Designer files
    for m in re.finditer(r'(\w+)\s*=\s*new\s+(?:System\.(?:ComponentModel|Resources)\.)?(?:Component)?ResourceManager\(typeof\s*\(\s*([\w.]+)\s*\)\)', t):
        var, cls = m.groups()
        ns = re.search(r'^\s*namespace\s+([\w.]+)', t, re.M)
        ns = ns.group(1) if ns else ''
        if '.' in cls:
            ns, cls = cls.rsplit('.', 1)
        elif ns not in classes[cls] and len(classes[cls]) == 1:
            ns = next(iter(classes[cls]))
        keys = {}
        for g in re.finditer(r'\(\(?\s*([\w.]+)\s*\)\s*\(?\s*%s\.GetObject\("([^"]+)"\)' % var, t):
            kind = kind_of(g.group(1))
            if kind:
                keys[g.group(2)] = (kind, '')
            elif g.group(1).endswith('ImageListStreamer'):
                ctl = re.escape(g.group(2)[:-len('.ImageStream')])
                idx = [int(i) for i in re.findall(r'\b%s\.Images\.SetKeyName\((\d+)' % ctl, t)]
                size = re.search(r'\b%s\.ImageSize\s*=\s*new\s+[\w.]*Size\((\d+)' % ctl, t)
                keys[g.group(2)] = ('ImageListStreamer', (max(idx) + 1 if idx else 1, int(size.group(1)) if size else 16))
        for g in re.finditer(r'%s\.GetString\("([^"]+)"\)' % var, t):
            keys[g.group(1)] = ('string', '')
        if keys or re.search(r'%s\.Get(Object|String)\(' % var, t):
            add((ns + '.' if ns else '') + cls, folder, keys)

parts = sys.argv[1:]
written = 0
for name, (folder, keys) in found.items():
    rel = os.path.relpath(folder, root)
    if parts and not any((rel + os.sep).startswith(p.rstrip('/') + os.sep) for p in parts):
        continue
    body = ''.join(entry(k, kind, v) for k, (kind, v) in sorted(keys.items()))
    with open(os.path.join(folder, name + '.resx'), 'w', encoding='utf-8', newline='\n') as fh:
        fh.write(HEAD + body + '</root>\n')
    written += 1
print('written:', written)
