#!/usr/bin/env python3
"""Stands in for the central bank's exchange-rate feed (GET /kur/tarih/yyyyMMdd), which cannot be
reached from these machines. It answers with the rates of that date from its data file, as the
feed's XML (KKTCMB_Doviz_Kurlari/Resmi_Kurlar/Resmi_Kur), and 404 for a date it has no rates for.
Usage: kurservisi.py [port [data file]]   (port 8734 and kurlar.csv beside this file by default)
"""
import csv, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

ALANLAR = ('Isim', 'Sembol', 'Doviz_Alis', 'Doviz_Satis', 'Efektif_Alis', 'Efektif_Satis')
ONEK = '/kur/tarih/'


def kurlari_oku(yol):
    """The data file: one line per date and currency, columns Tarih (yyyyMMdd) and ALANLAR, ';'."""
    kurlar = {}
    with open(yol, encoding='utf-8', newline='') as f:
        for satir in csv.DictReader(f, delimiter=';'):
            kurlar.setdefault(satir['Tarih'], []).append(satir)
    return kurlar


class KurIstegi(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_GET(self):
        kurlar = self.server.kurlar.get(self.path[len(ONEK):]) if self.path.startswith(ONEK) else None
        govde = b'' if not kurlar else ('<?xml version="1.0" encoding="UTF-8"?>\n<KKTCMB_Doviz_Kurlari><Resmi_Kurlar>' + ''.join(
            '<Resmi_Kur>' + ''.join('<%s>%s</%s>' % (a, escape(kur[a]), a) for a in ALANLAR) + '</Resmi_Kur>'
            for kur in kurlar) + '</Resmi_Kurlar></KKTCMB_Doviz_Kurlari>').encode('utf-8')
        self.send_response(200 if kurlar else 404)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(govde)))
        self.end_headers()
        self.wfile.write(govde)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8734
    veri = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'kurlar.csv')
    sunucu = ThreadingHTTPServer(('127.0.0.1', port), KurIstegi)
    sunucu.kurlar = kurlari_oku(veri)
    sunucu.serve_forever()
