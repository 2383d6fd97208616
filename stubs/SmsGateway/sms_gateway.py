#!/usr/bin/env python3
# Stand-in for the SMS gateway that SendMail_Crm (SendSMSBll) sends SMS through.
# It delivers nothing: it records every message it is sent, one JSON line each, in a file.
#   GET  /balance?uid=&pwd=   -> number of messages the account has left (-01: no account given)
#   POST /send  uid, pwd, type, to, content (form, UTF-8) -> "000" sent, "-01" no account,
#                                                           "-02" no recipient, "-03" no balance
#   GET  /messages            -> the recorded messages (JSON lines)
# Usage: sms_gateway.py [--port 8025] [--file sms.jsonl] [--balance 1000]
import argparse, json, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

lock = threading.Lock()

def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=8025)
    ap.add_argument('--file', default='sms.jsonl')
    ap.add_argument('--balance', type=int, default=1000)
    args = ap.parse_args()
    state = {'balance': args.balance}

    class Handler(BaseHTTPRequestHandler):
        def answer(self, text, ctype='text/plain; charset=utf-8'):
            data = text.encode('utf-8')
            self.send_response(200)
            self.send_header('Content-Type', ctype)
            self.send_header('Content-Length', str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        def do_GET(self):
            url = urlparse(self.path)
            query = {k: v[0] for k, v in parse_qs(url.query).items()}
            if url.path == '/balance':
                self.answer('-01' if not query.get('uid') else str(state['balance']))
            elif url.path == '/messages':
                try:
                    with open(args.file, encoding='utf-8') as f:
                        self.answer(f.read(), 'application/x-ndjson; charset=utf-8')
                except FileNotFoundError:
                    self.answer('')
            else:
                self.send_error(404)

        def do_POST(self):
            if urlparse(self.path).path != '/send':
                self.send_error(404)
                return
            length = int(self.headers.get('Content-Length') or 0)
            body = self.rfile.read(length).decode('utf-8')
            form = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
            to = [n for n in form.get('to', '').replace(';', ',').split(',') if n.strip()]
            with lock:
                if not form.get('uid'):
                    code = '-01'
                elif not to:
                    code = '-02'
                elif state['balance'] < len(to):
                    code = '-03'
                else:
                    state['balance'] -= len(to)
                    code = '000'
                    with open(args.file, 'a', encoding='utf-8') as out:
                        out.write(json.dumps({'time': time.strftime('%Y-%m-%d %H:%M:%S'), 'uid': form.get('uid'),
                                              'type': form.get('type'), 'to': form.get('to'),
                                              'content': form.get('content', '')}, ensure_ascii=False) + '\n')
            self.answer(code)

        def log_message(self, fmt, *a):
            pass

    ThreadingHTTPServer(('127.0.0.1', args.port), Handler).serve_forever()

if __name__ == '__main__':
    main()
