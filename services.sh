#!/bin/bash
# Sourced by run-tests.sh and run-example.sh: installs the Debian packages that the tests and the
# example need when missing, and starts PostgreSQL and slapd on 127.0.0.1 at free ports. They stop
# when the calling script ends.
cd "$(dirname "${BASH_SOURCE[0]}")"
export DEBIAN_FRONTEND=noninteractive

# Debian packages the tests and the example need, installed when missing.
NEED=""
for p in postgresql-15 slapd ldap-utils openssl mono-devel libmono-system-web-mvc3.0-cil python3-aiosmtpd; do
    dpkg -s "$p" >/dev/null 2>&1 || NEED="$NEED $p"
done
if [ -n "$NEED" ]; then
    apt-get update -qq
    apt-get install -y -qq $NEED >/dev/null
fi

free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
RUN=$(mktemp -d /tmp/foundationlib.XXXXXX)
chmod 755 "$RUN"
cleanup() {
    [ -n "$PGDATA" ] && su postgres -c "/usr/lib/postgresql/15/bin/pg_ctl -D $PGDATA -m immediate stop" >/dev/null 2>&1 || true
    [ -f "$RUN/slapd.pid" ] && kill "$(cat "$RUN/slapd.pid")" 2>/dev/null || true
    rm -rf "$RUN"
}
trap cleanup EXIT

# PostgreSQL for the Data tests and the example: a fresh data folder, run as user postgres.
PGPORT=$(free_port)
PGDATA=$RUN/pg
mkdir "$PGDATA" && chown postgres "$PGDATA"
su postgres -c "/usr/lib/postgresql/15/bin/initdb -D $PGDATA -A trust -U postgres" >/dev/null
su postgres -c "/usr/lib/postgresql/15/bin/pg_ctl -D $PGDATA -l $PGDATA/log -w -o '-p $PGPORT -k $PGDATA -c listen_addresses=127.0.0.1' start" >/dev/null
psql -h 127.0.0.1 -p "$PGPORT" -U postgres -qc "CREATE DATABASE foundation"

# slapd for the Authorisation tests and the example: the directory in tests/ldap, seeded with slapadd,
# over LDAPS with a certificate made for this run, which the LDAP clients trust through LDAPTLS_CACERT.
LDAPPORT=$(free_port)
SMTPPORT=$(free_port)   # netDumbster in the Mail tests, aiosmtpd for the example
mkdir "$RUN/ldap"
openssl req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 \
    -keyout "$RUN/ldap-key.pem" -out "$RUN/ldap-cert.pem" 2>/dev/null
export LDAPTLS_CACERT=$RUN/ldap-cert.pem
sed "s#@RUN@#$RUN#g" tests/ldap/slapd.conf > "$RUN/slapd.conf"
slapadd -q -f "$RUN/slapd.conf" -l tests/ldap/seed.ldif
slapd -f "$RUN/slapd.conf" -h "ldaps://127.0.0.1:$LDAPPORT/"
for i in $(seq 50); do
    ldapsearch -x -H "ldaps://127.0.0.1:$LDAPPORT/" -b dc=example,dc=org -s base >/dev/null 2>&1 && break
    sleep 0.2
done


# Points the built configuration under a folder at the ports chosen above.
fill_ports() {
    for f in "$1"/*/bin/Debug/*/*.config "$1"/*/bin/Debug/*/*.cfg.xml; do
        [ -f "$f" ] && sed -i "s/@PGPORT@/$PGPORT/g; s/@LDAPPORT@/$LDAPPORT/g; s/@SMTPPORT@/$SMTPPORT/g" "$f"
    done
    return 0
}
