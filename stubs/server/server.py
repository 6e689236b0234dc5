#!/usr/bin/env python3
"""Stand-in for the maker's web servers, which cannot be had here: the user service, the proxy list
service and the proxy test page, in one process on 127.0.0.1. It answers as a plain server and as an
HTTP proxy (absolute-form request lines), so the program reaches it through http_proxy; any other
absolute URL is forwarded to its host for real, and one that fails gets 502.

The accounts are in accounts.txt, the proxy lists in proxies.xml, both beside this file.
usage: python3 server.py [port]     (8080 by default)
"""
import gzip
import http.server
import os
import sys
import urllib.error
import urllib.parse
import urllib.request
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
ACCOUNTS = os.path.join(HERE, 'accounts.txt')
PROXIES = os.path.join(HERE, 'proxies.xml')
HOSTS = {'proxyservice.example', 'proxylist.example', 'www.proxytesthost.example'}
TEST_PAGE = b'<html><body><p>CuteProxy proxy test page: pinkflorid</p></body></html>'
LISTS = {'getHttpProxyXml': 'http', 'getCodeenProxyXml': 'codeen', 'getOnlineProxyXml': 'online'}


class Fault(Exception):
    pass


def read_accounts():
    """e-mail -> (md5 of the password, activated, subscription), one account a line."""
    accounts = {}
    with open(ACCOUNTS, encoding='utf-8') as f:
        for line in f:
            fields = line.split()
            if fields and not fields[0].startswith('#'):
                email, md5, activated, subscription = fields
                accounts[email] = (md5, activated == 'yes', subscription)
    return accounts


def validate_user_subscription(email, md5_password, service_id):
    """The codes that UserServiceImpl maps. A subscription is never confirmed here: no account
    is ever answered 0."""
    try:
        accounts = read_accounts()
    except (OSError, ValueError):
        return '1001'
    if email not in accounts:
        return '801'
    md5, activated, subscription = accounts[email]
    if md5 != md5_password:
        return '802'
    if not activated:
        return '803'
    return '902' if subscription == 'expired' else '901'


def proxy_list_xml(kind, email, md5_password, own_address):
    account = read_accounts().get(email)
    if account is None or account[0] != md5_password:
        raise Fault('unknown account or wrong password')
    proxylist = ET.parse(PROXIES).getroot().find(kind + '/proxylist')
    return ET.tostring(proxylist, encoding='unicode').replace('$self', own_address)


def xmlrpc_call(body, own_address):
    call = ET.fromstring(body)
    method = call.findtext('methodName')
    params = [''.join(value.itertext()) for value in call.iterfind('params/param/value')]
    if method == 'validateUserSubscription' and len(params) == 3:
        return validate_user_subscription(*params)
    if method in LISTS and len(params) == 2:
        return proxy_list_xml(LISTS[method], params[0], params[1], own_address)
    raise Fault('unknown method ' + str(method))


def xmlrpc_response(body, own_address):
    try:
        value = '<string>%s</string>' % escape(xmlrpc_call(body, own_address))
        return '<?xml version="1.0"?><methodResponse><params><param><value>%s</value></param></params></methodResponse>' % value
    except (Fault, ET.ParseError) as e:
        return ('<?xml version="1.0"?><methodResponse><fault><value><struct>'
                '<member><name>faultCode</name><value><int>1</int></value></member>'
                '<member><name>faultString</name><value><string>%s</string></value></member>'
                '</struct></value></fault></methodResponse>') % escape(str(e))


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'
    opener = urllib.request.build_opener(urllib.request.ProxyHandler({}))

    def do_GET(self):
        self.handle_request()

    def do_POST(self):
        self.handle_request()

    def handle_request(self):
        length = int(self.headers.get('Content-Length') or 0)
        body = self.rfile.read(length) if length else None
        url = urllib.parse.urlsplit(self.path)
        if url.scheme and url.hostname not in HOSTS:
            return self.forward(body)
        own_address = '127.0.0.1:%d' % self.server.server_address[1]
        if url.path in ('/rpc/UserServiceRPC.php', '/rpc/ProxyServiceRPC.php') and body:
            self.reply(200, xmlrpc_response(body, own_address).encode('utf-8'), 'text/xml')
        elif url.path == '/proxytest.html':
            self.reply(200, TEST_PAGE, 'text/html')
        else:
            self.reply(404, b'not found', 'text/plain')

    def forward(self, body):
        headers = {k: v for k, v in self.headers.items()
                   if k.lower() not in ('host', 'proxy-connection', 'connection', 'keep-alive', 'accept-encoding')}
        request = urllib.request.Request(self.path, body, headers, method=self.command)
        try:
            with self.opener.open(request, timeout=30) as response:
                self.reply(response.status, response.read(), response.headers.get('Content-Type'))
        except urllib.error.HTTPError as e:
            self.reply(e.code, e.read(), e.headers.get('Content-Type'))
        except Exception as e:
            self.reply(502, str(e).encode('utf-8'), 'text/plain')

    def reply(self, status, data, content_type):
        self.send_response(status)
        if content_type:
            self.send_header('Content-Type', content_type)
        if 'gzip' in self.headers.get('Accept-Encoding', ''):
            data = gzip.compress(data)
            self.send_header('Content-Encoding', 'gzip')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    server = http.server.ThreadingHTTPServer(('127.0.0.1', port), Handler)
    print('server stand-in on http://127.0.0.1:%d' % port, flush=True)
    server.serve_forever()
