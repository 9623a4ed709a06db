#!/usr/bin/env python3
"""Writes the game's placeholder data files (packs r1-r5, English texts l0_0) beside this script.
Art is flat fills of the sizes the code expects, sounds are silence. Formats: shared/GAME.md."""
import os, re, struct, zlib

MAX_TID = 440
LANGUAGE_NAME, LANGUAGE_CODE, LANGUAGE_REAL_NAME = 368, 369, 370
TEXTS = {LANGUAGE_NAME: "English", LANGUAGE_CODE: "en", LANGUAGE_REAL_NAME: "English"}
PARAMS = {210: 1, 259: 1, 260: 3, 265: 4, 360: 1, 373: 1, 379: 1, 381: 1, 435: 2, **{t: 1 for t in range(261, 275) if t not in (264, 265)}}
BRICK, PADDLE, BALL, POWERUP, EFFECT, SHADOW, MENU, FONT = (
    0xF08000, 0xE000E0, 0xF0F000, 0x00C000, 0x8080F0, 0x303030, 0x005080, 0x102030)
HERE = os.path.dirname(os.path.abspath(__file__))
be = lambda f, *v: struct.pack(">" + f, *v)

def pack(entries):
    offs, o = [], 8 + 4 * len(entries)
    for e in entries:
        offs.append(o); o += len(e)
    return be("II", o, len(entries)) + b"".join(be("I", x) for x in offs) + b"".join(entries)

def png(w, h, rgb):
    chunk = lambda t, d: be("I", len(d)) + t + d + be("I", zlib.crc32(t + d))
    row = b"\0" + rgb.to_bytes(3, "big") * w
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", be("IIBBBBB", w, h, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(row * h)) + chunk(b"IEND", b""))

def pixeldata(w, h):  # palette index 1 everywhere; checksums of the IDAT SpriteObject.createPng builds
    raw = (b"\0" + b"\1" * w) * h
    adler = zlib.adler32(raw)
    idat = b"IDAT\x78\x01\x01" + struct.pack("<HH", len(raw), len(raw) ^ 0xFFFF) + raw + be("I", adler)
    return be("HHII", w, h, adler, zlib.crc32(idat)) + b"\1" * (w * h)

def anim(w, h, px, py, rgb, frames):  # one filled rect (0, 0, w, h); frames > 1 repeat frame 0
    body = bytes([1, 0, 1]) + rgb.to_bytes(3, "big") + be("hhhh", 0, 0, w, h)
    size, box = 6 + 2 * frames + 9, be("hhhh", px, py, w, h)
    if frames == 1:
        return be("H", size) + box + body
    return be("HB", size | 0x4000, frames) + box + be("bH", -1, 50) + body + be("bH", 0, 50) * (frames - 1)

def sprite(name):  # -> (w, h, pivot x, pivot y, colour)
    n = name[4:]
    mid = lambda w, h, col: (w, h, w // 2, h // 2, col)
    shade = lambda col: SHADOW if "SHADOW" in n else col
    if "BRICK" in n:
        w, h = (12, 15) if "SMALL" in n else (24, 15) if "MEDIUM" in n else (24, 30)
        return w, h, 0, 0, shade(EFFECT if n.endswith(("_BREAK", "FADETOWHITE")) else BRICK)
    if n.startswith("PADDLE"): return 25 if "SMALL" in n else 66 if "LARGE" in n else 53, 13, 0, 0, shade(PADDLE)
    if n.startswith("BALL"): return mid(13, 13, shade(BALL))
    if n.startswith("CONTAINER"): return mid(30, 15, shade(POWERUP))
    if n.startswith("POWERUP_COLLECTED"): return mid(30, 15, EFFECT)
    if n.startswith("POWERUP"): return mid(13, 13, POWERUP)
    if n.startswith(("SNAKE", "INVADER")): return 24, 30, 0, 0, BRICK
    if n.startswith("RECT_FONT"): return (6, 8, 0, 0, FONT) if "SMALL" in n else (12, 16, 0, 0, FONT)
    if n.startswith("MENU_CORNER"): return 12, 12, 12 * ("RIGHT" in n), 12 * ("BOTTOM" in n), MENU
    if n.startswith("MENU_CENTER"): return 16, 6, 0, 6 * ("BOTTOM" in n), MENU
    if n == "MENU_LOGO": return 128, 40, 0, 0, MENU
    if n.startswith("ICON"): return 16, 16, 0, 0, MENU
    if n.startswith("ACHIEVEMENT"): return mid(16, 16, MENU)
    if n.startswith("ARROW"): return mid(8, 12, MENU) if "LEFT" in n or "RIGHT" in n else mid(12, 8, MENU)
    return mid(12, 12, EFFECT)

def text(t):
    n = PARAMS.get(t, 0)
    return TEXTS.get(t) or "T%d" % t + (" %U" if n == 1 else "".join(" %%%dU" % i for i in range(n)))

def font(gw, gh, desc):  # ' '..'~', 16 glyphs a row of the atlas; ' ' is 4 wide
    d = be("hbbb", 95, 1, gh, desc) + be("BH", 95, 32)
    for i in range(95):
        d += be("Bhbbb", i % 16 * gw, i // 16 * gh, 4 if i == 0 else gw, gh, gh)
    return d, png(16 * gw, 6 * gh, FONT)

def wav():  # 8 kHz mono 16-bit silence, 8 samples
    n = 16
    return (b"RIFF" + struct.pack("<I", 36 + n) + b"WAVEfmt " + struct.pack("<IHHIIHH", 16, 1, 1, 8000, 16000, 2, 16)
            + b"data" + struct.pack("<I", n) + b"\0" * n)

def level(w, h, tiles):  # tiles: {(x, y): code}; one segment: colour profile 0, power-ups
    pu = [0, 3, 17, 19]
    return (bytes([w, h]) + bytes(tiles.get((x, y), 0) for y in range(h) for x in range(w))
            + be("hBBB", 1, 0, 0, len(pu)) + bytes(pu))

def levels(recs):  # entry i: bytes to skip from its end to record i
    pos, out = 1 + 4 * len(recs), b"\0"
    for i, r in enumerate(recs):
        out += be("I", pos - (1 + 4 * (i + 1))); pos += len(r)
    return out + b"".join(recs)

def main():
    src = open(os.path.join(HERE, "..", "src", "ResourceIDsVars.cs")).read()
    ids = {int(v, 16): k for k, v in re.findall(r"const int (\w+) = (0x[0-9A-F]+);", src)}
    r5 = [k for k in ids if k >> 16 == 5]
    assert sorted(r5) == list(range(0x50000, 0x5023E)), "r5 ids not contiguous"
    imgs = {"WELBETIX_SPLASH": (120, 60), "VELMEVAN": (64, 32), "SOUND_ICON": (32, 32), "SOFTKEY_ICON": (12, 12)}
    pal = sorted(k for k, n in ids.items() if n.startswith("PALETTE_") and n != "PALETTE_IDS")
    pixsize = {k + 1: imgs[n[4:]] for k, n in ids.items() if n.startswith("IMG_")}
    e5 = []
    for k in range(0x50000, 0x5023E):
        n = ids[k]
        if k == 0x50000: e = wav()
        elif n == "PALETTE_IDS": e = be("i", len(pal)) + b"".join(be("i", p) for p in pal)
        elif n.startswith("PALETTE_"): e = bytes(3) + MENU.to_bytes(3, "big")
        elif n.startswith("PIXELDATA_"): e = pixeldata(*pixsize.get(k, (4, 4)))
        elif n.startswith("IMG_"): e = b"\0" + be("iB", k + 1, 0)
        else: e = anim(*sprite(n), 1 if n[0] == "S" else 36 if n.endswith("ABC") else 12)
        e5.append(e)
    fh, fl = font(7, 10, 3), font(6, 9, 3)
    classic = [level(20, 8, {(x, 2): 2 + 3 * (i % 3) for x in (2, 6, 10, 14)}) for i in range(60)]
    invaders = [level(20, 4, {(x, 1): 3 for x in xs}) for xs in ((1, 4, 7), (1, 4, 7, 10), (2, 5))]
    r1 = [fh[0], fl[0], levels(classic), levels(invaders), png(120, 60, MENU), png(32, 32, MENU),
          png(64, 32, MENU), png(12, 12, MENU), png(10, 12, MENU), fh[1], fl[1], png(160, 120, MENU), wav(), wav()]
    files = {"r1": r1, "r2": [wav()], "r3": [wav()], "r4": [wav()], "r5": e5,
             "l0_0": [be("H", len(text(t))) + text(t).encode() for t in range(MAX_TID + 1)]}
    for name, entries in files.items():
        with open(os.path.join(HERE, name), "wb") as f:
            f.write(pack(entries))

main()
