#!/usr/bin/env python3
# Stand-in for Kartverkets WMS (openwms.statkart.no), som ikke kan nås herfra.
# En enkel kartserver for bare GetMap: den tegner en PNG på nøyaktig WIDTH x HEIGHT,
# en lys bakgrunn med rutenett på runde koordinater innenfor BBOX fra forespørselen.
# Det er ikke det ekte kartet. Start den, og programmet med http_proxy pekt på den:
#   python3 stubs/wms_stub.py 8089 &
#   http_proxy=http://127.0.0.1:8089 mono src/bin/Debug/net48/SOSI_Redigering.exe
# Port 0 velger en ledig port; porten i bruk skrives på første linje.
import math, struct, sys, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

GRUNN = (236, 240, 226)
LINJE = (160, 170, 190)


def png(bredde, hoyde, rader):
    def blokk(navn, data):
        return struct.pack(">I", len(data)) + navn + data + struct.pack(">I", zlib.crc32(navn + data) & 0xFFFFFFFF)
    raa = b"".join(b"\0" + bytes(rad) for rad in rader)
    return (b"\x89PNG\r\n\x1a\n" + blokk(b"IHDR", struct.pack(">IIBBBBB", bredde, hoyde, 8, 2, 0, 0, 0))
            + blokk(b"IDAT", zlib.compress(raa)) + blokk(b"IEND", b""))


def rundt_steg(spenn):
    # et rundt steg (1, 2 eller 5 ganger en tierpotens) som gir omtrent fem til ti linjer
    grunn = 10 ** math.floor(math.log10(spenn / 5))
    for faktor in (1, 2, 5, 10):
        if spenn / (grunn * faktor) <= 10:
            return grunn * faktor


def linjer(minv, maxv, piksler, snu):
    steg = rundt_steg(maxv - minv)
    v = math.ceil(minv / steg) * steg
    ut = set()
    while v <= maxv:
        p = int((v - minv) / (maxv - minv) * (piksler - 1))
        ut.add(piksler - 1 - p if snu else p)
        v += steg
    return ut


def kart(bredde, hoyde, minx, miny, maxx, maxy):
    kolonner = linjer(minx, maxx, bredde, False)
    rader_med_linje = linjer(miny, maxy, hoyde, True)
    vanlig = bytearray()
    for x in range(bredde):
        vanlig += bytes(LINJE if x in kolonner else GRUNN)
    full = bytes(LINJE) * bredde
    return png(bredde, hoyde, [full if y in rader_med_linje else vanlig for y in range(hoyde)])


class WMS(BaseHTTPRequestHandler):
    def do_GET(self):
        q = {k.upper(): v[0] for k, v in parse_qs(urlsplit(self.path).query).items()}
        if q.get("REQUEST", "").lower() != "getmap":
            return self.feil(400, "OperationNotSupported: bare REQUEST=GetMap besvares")
        try:
            bredde, hoyde = int(float(q["WIDTH"])), int(float(q["HEIGHT"]))
            minx, miny, maxx, maxy = (float(t) for t in q["BBOX"].split(","))
        except (KeyError, ValueError):
            return self.feil(400, "MissingParameterValue: WIDTH, HEIGHT og BBOX trengs")
        if not (0 < bredde <= 8000 and 0 < hoyde <= 8000 and minx < maxx and miny < maxy):
            return self.feil(400, "InvalidParameterValue: WIDTH, HEIGHT eller BBOX")
        data = kart(bredde, hoyde, minx, miny, maxx, maxy)
        self.send_response(200)
        self.send_header("Content-Type", "image/png")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def feil(self, kode, tekst):
        data = ("<ServiceExceptionReport><ServiceException>" + tekst + "</ServiceException></ServiceExceptionReport>").encode()
        self.send_response(kode)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8089), WMS)
    print("port", server.server_address[1], flush=True)
    server.serve_forever()
