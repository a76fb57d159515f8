#!/bin/bash
# Makes throwaway test certificates for the publish service stand-in and the test client:
# a test CA (put into Mono's trust beside the system's roots; its name differs from run to
# run, since Mono's store keeps one file per CA name and an earlier run's CA would stand in
# its way), a server certificate for localhost, and a client certificate (put with its key
# into Mono's LocalMachine My store). Writes the client certificate's thumbprint to
# src/Certificate.config, which the built program reads.
set -e
cd "$(dirname "$0")"
rm -rf certs && mkdir certs && cd certs
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=Publish Test CA $(date +%s)" \
  -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign" -keyout ca.key -out ca.crt
for name in server client; do
  cn=$([ $name = server ] && echo localhost || echo "Publish Test Client")
  openssl req -newkey rsa:2048 -nodes -subj "/CN=$cn" -keyout $name.key -out $name.csr
  printf 'subjectAltName=DNS:localhost\nextendedKeyUsage=%sAuth\n' $name > $name.ext
  openssl x509 -req -in $name.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 30 -extfile $name.ext -out $name.crt
done
openssl pkcs12 -export -legacy -passout pass:test -inkey client.key -in client.crt -out client.pfx
cat /etc/ssl/certs/ca-certificates.crt ca.crt > trust.crt
cert-sync trust.crt
certmgr -add -c -m My client.crt
certmgr -importKey -c -m -p test My client.pfx
thumbprint=$(openssl x509 -noout -fingerprint -sha1 -in client.crt | sed 's/.*=//; s/://g')
printf '<appSettings>\n  <add key="CertificateThumbprint" value="%s" />\n</appSettings>\n' "$thumbprint" > ../../src/Certificate.config
