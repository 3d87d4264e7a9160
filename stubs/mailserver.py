#!/usr/bin/python3
"""Stand-in for the mail provider's SMTP server, on this machine (usage: mailserver.py PORT).

Debian's aiosmtpd on 127.0.0.1:PORT with STARTTLS required, using the localhost certificate that
.ci/setup makes and trusts, and a login that takes only the password in SMTP_PASSWORD; prints every
mail it gets, its subject and text decoded.
"""
import email, email.policy, os, ssl, sys, threading
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class Printer:
	async def handle_DATA(self, server, session, envelope):
		mail = email.message_from_bytes(envelope.original_content, policy=email.policy.default)
		print(f"From: {mail['From']}\nTo: {mail['To']}\nSubject: {mail['Subject']}\n\n{mail.get_content()}\n{'-' * 40}")
		return "250 OK"


def login(server, session, envelope, mechanism, auth_data):
	return AuthResult(success=auth_data.password == os.environ["SMTP_PASSWORD"].encode(), handled=False)


sys.stdout.reconfigure(line_buffering=True)
tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
tls.set_ciphers("DEFAULT:@SECLEVEL=0")  # Mono's SmtpClient offers only TLS 1.0, refused at the default level
tls.load_cert_chain("/usr/local/share/ca-certificates/invoicebook-mail.crt", "/etc/ssl/private/invoicebook-mail.key")
Controller(Printer(), hostname="127.0.0.1", port=int(sys.argv[1]), tls_context=tls, require_starttls=True,
	authenticator=login, auth_required=True).start()
print("listening")
threading.Event().wait()
