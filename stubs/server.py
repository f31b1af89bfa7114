# Stands in for the vendor's web server (members/*.php query pages, the account
# and scanner checks, the form mailer), which is also the program's licence
# server. Runs the client's SQL on the local MariaDB; see stubs/start-server.sh.
import itertools, os, sys, time, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape
import pymysql

DB = dict(unix_socket='/run/mysqld/mysqld.sock', user='root', database='s2m',
          charset='utf8mb4', autocommit=True)
MAIL = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'mail')
# The client tells the two answers apart by their byte count alone: 31 and 74.
FOUND = b'OK: record found on this server'
MISSING = b'Error: invalid user or record not found on this server.'.ljust(73) + b'\n'
assert len(FOUND) == 31 and len(MISSING) == 74
QUERY_PAGES = ('/members/http_xml_MySQL_Query_ISO_CC5.php', '/members/http_xml_MySQL_Query_ISO_ADDR_CC5.php',
               '/members/http_xml_sMain.php', '/members/http_html_MySQL_Query.php')
counter = itertools.count()


def run(sql, args=None):
    con = pymysql.connect(**DB)
    try:
        with con.cursor() as cur:
            cur.execute(sql, args)
            names = [d[0] for d in cur.description] if cur.description else []
            return names, [list(r) for r in cur.fetchall()] if names else []
    finally:
        con.close()


def refuse(names, rows):
    """The licence rule: every customer row says no orders and a used-up trial."""
    if not {'order_count', 'trial_sm', 'SM_Web'} <= set(names):
        return
    for r in rows:
        sm = r[names.index('SM_Web')]
        for i, n in enumerate(names):
            if n == 'order_count':
                r[i] = '0'
            elif n == 'trial_sm':
                try:
                    used_up = int(sm) >= int(r[i])
                except (TypeError, ValueError):
                    used_up = False
                if not used_up:
                    r[i] = sm


def to_xml(names, rows):
    cell = lambda n, v: '<%s>%s</%s>' % (n, '' if v is None else escape(str(v)), n)
    return '<config>%s</config>' % ''.join(
        '<info>%s</info>' % ''.join(cell(n, v) for n, v in zip(names, r)) for r in rows)


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def reply(self, code, body, ctype='text/plain; charset=utf-8'):
        self.send_response(code)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path, _, query = self.path.partition('?')
        q = {k: v[0] for k, v in urllib.parse.parse_qs(query, keep_blank_values=True).items()}
        try:
            if path == '/members/http_auth_user_pass_CC5.php':
                _, rows = run('SELECT 1 FROM CubeCart_customer WHERE email=%s LIMIT 1', (q.get('user', ''),))
                self.reply(200, FOUND if rows else MISSING)
            elif path == '/members/http_sMain_Profile_Check.php':
                _, rows = run('SELECT 1 FROM sMaintenance WHERE customer_id=%s AND scanner_id=%s LIMIT 1',
                              (q.get('customer_id', ''), q.get('scanner_id', '')))
                self.reply(200, FOUND if rows else MISSING)
            elif path in QUERY_PAGES:
                names, rows = run(q.get('sql', ''))
                refuse(names, rows)
                self.reply(200, to_xml(names, rows).encode('utf-8'), 'text/xml; charset=utf-8')
            else:
                self.reply(404, b'Not found\n')
        except pymysql.MySQLError as e:
            self.reply(500, ('Database error: %s\n' % (e,)).encode('utf-8'))

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        if self.path.partition('?')[0] != '/cgi-bin/formmail':
            return self.reply(404, b'Not found\n')
        fields = urllib.parse.parse_qsl(body.decode('utf-8', 'replace'), keep_blank_values=True)
        head = {k: v for k, v in reversed(fields)}
        lines = ['To: ' + head.get('recipient', ''), 'From: ' + head.get('email', ''),
                 'Subject: ' + head.get('subject', ''), '']
        lines += ['%s: %s' % (k, v) for k, v in fields if k not in ('recipient', 'email', 'subject')]
        os.makedirs(MAIL, exist_ok=True)
        name = '%s-%d-%04d.txt' % (time.strftime('%Y%m%d-%H%M%S'), os.getpid(), next(counter))
        with open(os.path.join(MAIL, name), 'x', encoding='utf-8') as f:
            f.write('\n'.join(lines) + '\n')
        self.reply(200, b'Thank you: your message has been sent.\n')


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', 80), Handler).serve_forever()
