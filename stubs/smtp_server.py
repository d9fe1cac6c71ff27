#!/usr/bin/python3
"""Stand-in for the mail server that SendEmail.Send talks to, served by Debian's aiosmtpd.

It offers STARTTLS with a self-signed certificate for localhost, made at start and added to
Mono's trust with `cert-sync --user`, requires AUTH for the one account it is started with, and
writes each message it receives, decoded, as a numbered .txt file in --outdir.
Run with Debian's python3 (/usr/bin/python3), which has python3-aiosmtpd.
"""
import argparse
import email
import email.policy
import os
import signal
import ssl
import subprocess
import tempfile

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=2525)
parser.add_argument("--user", required=True)
parser.add_argument("--password", required=True)
parser.add_argument("--outdir", required=True)
args = parser.parse_args()


def make_tls_context():
    folder = tempfile.mkdtemp()
    cert, key = os.path.join(folder, "localhost.crt"), os.path.join(folder, "localhost.key")
    # A subject of its own each start: Mono's store files certificates by subject hash.
    subject = "/CN=localhost/O=stand-in %s" % os.urandom(4).hex()
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "1",
                    "-subj", subject, "-addext", "subjectAltName=DNS:localhost",
                    "-keyout", key, "-out", cert], check=True, capture_output=True)
    subprocess.run(["cert-sync", "--quiet", "--user", cert], check=True, capture_output=True)
    context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    context.load_cert_chain(cert, key)
    # Mono's TLS client offers only older signature algorithms.
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    return context


def authenticate(server, session, envelope, mechanism, auth_data):
    ok = (isinstance(auth_data, LoginPassword)
          and auth_data.login.decode() == args.user and auth_data.password.decode() == args.password)
    return AuthResult(success=ok, handled=False, auth_data=auth_data)


class SaveMessage:
    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.content, policy=email.policy.default)
        body = message.get_body(("html", "plain"))
        text = "From: %s\nTo: %s\nLogin: %s\nSubject: %s\n\n%s\n" % (
            message["From"], ", ".join(envelope.rcpt_tos), session.auth_data.login.decode(),
            message["Subject"], body.get_content() if body else "")
        number = len(os.listdir(args.outdir)) + 1
        with open(os.path.join(args.outdir, "%04d.txt" % number), "w", encoding="utf-8") as f:
            f.write(text)
        return "250 Message accepted for delivery"


os.makedirs(args.outdir, exist_ok=True)
controller = Controller(SaveMessage(), hostname="127.0.0.1", port=args.port,
                        server_hostname="localhost", tls_context=make_tls_context(),
                        require_starttls=True, authenticator=authenticate, auth_required=True)
controller.start()
print("ready on port %d" % args.port, flush=True)
signal.sigwait([signal.SIGINT, signal.SIGTERM])
controller.stop()
