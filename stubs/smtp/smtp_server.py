#!/usr/bin/python3
"""Stand-in for the club's mail server, on Debian's aiosmtpd.

It listens on localhost at the SmtpPort that DRAVATRO's App.config names, takes STARTTLS and
AUTH (any user and password), and writes each message it receives as an .eml file into the
folder given to it. At start it makes its own self-signed certificate for localhost and has Mono
trust it (cert-sync --user) for the user that runs it, so run it with the HOME of the program.

    /usr/bin/python3 stubs/smtp/smtp_server.py MAILDIR [APP_CONFIG]
"""
import os
import re
import ssl
import subprocess
import sys
import tempfile
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

HERE = os.path.dirname(os.path.abspath(__file__))


class Handler:
    def __init__(self, maildir):
        self.maildir = maildir
        self.count = 0
        self.lock = threading.Lock()

    async def handle_DATA(self, server, session, envelope):
        with self.lock:
            self.count += 1
            path = os.path.join(self.maildir, "%d.eml" % self.count)
        with open(path, "wb") as f:
            f.write(envelope.original_content)
        print("mail from %s to %s saved as %s" % (envelope.mail_from, ", ".join(envelope.rcpt_tos), path), flush=True)
        return "250 Message accepted"


def authenticate(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


def tls_context(folder):
    # Each start names its own subject: cert-sync drops a trusted certificate of the same subject
    # from Mono's BTLS store without adding the new one, so a second start would not be trusted.
    cert, key = os.path.join(folder, "cert.pem"), os.path.join(folder, "key.pem")
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "30",
                    "-keyout", key, "-out", cert, "-subj", "/CN=localhost/O=" + os.path.basename(folder),
                    "-addext", "subjectAltName=DNS:localhost,IP:127.0.0.1"],
                   check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    subprocess.run(["cert-sync", "--user", cert], check=True, stdout=subprocess.DEVNULL)
    ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    ctx.load_cert_chain(cert, key)
    # Mono's TLS client fails the handshake against OpenSSL 3's defaults.
    ctx.set_ciphers("DEFAULT:@SECLEVEL=0")
    ctx.minimum_version = ssl.TLSVersion.TLSv1
    return ctx


def main():
    maildir = os.path.abspath(sys.argv[1])
    config = sys.argv[2] if len(sys.argv) > 2 else os.path.join(HERE, "..", "..", "src", "App.config")
    with open(config, encoding="utf-8") as f:
        port = int(re.search(r'name="SmtpPort"[^>]*>\s*<value>(\d+)</value>', f.read()).group(1))
    os.makedirs(maildir, exist_ok=True)
    controller = Controller(Handler(maildir), hostname="localhost", port=port,
                            tls_context=tls_context(tempfile.mkdtemp()), require_starttls=True,
                            authenticator=authenticate, auth_require_tls=True)
    controller.start()
    print("SMTP stand-in listening on localhost:%d, mail goes to %s" % (port, maildir), flush=True)
    try:
        threading.Event().wait()
    except KeyboardInterrupt:
        pass
    finally:
        controller.stop()


if __name__ == "__main__":
    main()
