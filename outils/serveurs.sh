# Serveurs des tests, tous sur 127.0.0.1 : FTP/FTPS (vsftpd, 2121), SFTP (OpenSSH, 2222), IMAP (Dovecot, 1143),
# SMTP (OpenSMTPD, 2525, livre dans le Maildir lu par l'IMAP). Compte d'essai : essai / essai.
ETAT_SERVEURS=/var/lib/polaris-serveurs

# demarrer_serveurs : installe ce qui manque, crée le compte et le certificat, démarre chaque serveur absent
demarrer_serveurs() {
    local conf=$PWD/outils/serveurs manquants=()
    command -v vsftpd >/dev/null || manquants+=(vsftpd)
    [ -x /usr/sbin/sshd ] || manquants+=(openssh-server)
    [ -e /usr/lib/dovecot/imap ] || manquants+=(dovecot-imapd)
    command -v smtpd >/dev/null || manquants+=(opensmtpd)
    if [ ${#manquants[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${manquants[@]}" >/dev/null
    fi
    id essai >/dev/null 2>&1 || { useradd -m -s /bin/bash essai && echo essai:essai | chpasswd; }
    mkdir -p $ETAT_SERVEURS/dovecot /run/sshd /var/run/vsftpd/empty ~essai/Maildir/{cur,new,tmp}
    chown -R essai: ~essai/Maildir
    [ -e $ETAT_SERVEURS/cert.pem ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
        -keyout $ETAT_SERVEURS/cle.pem -out $ETAT_SERVEURS/cert.pem 2>/dev/null
    [ -e $ETAT_SERVEURS/ssh_host_rsa_key ] || ssh-keygen -q -t rsa -N "" -f $ETAT_SERVEURS/ssh_host_rsa_key
    ecoute 2121 || vsftpd "$conf/vsftpd.conf"
    ecoute 2222 || /usr/sbin/sshd -f "$conf/sshd_config"
    ecoute 1143 || dovecot -c "$conf/dovecot.conf"
    ecoute 2525 || smtpd -f "$conf/smtpd.conf"
    for p in 2121 2222 1143 2525; do
        for i in 1 2 3 4 5 6 7 8 9 10; do ecoute $p && break; sleep 0.5; done
    done
}

# ecoute PORT : vrai si un serveur écoute sur 127.0.0.1:PORT
ecoute() {
    (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null
}
