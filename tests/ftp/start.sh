#!/usr/bin/env bash
# Serves a folder (default /tmp/save_n_carry-ftp) with vsftpd on ftp://127.0.0.1:2121// to anonymous users, in place
# of the maker's download server: the app reaches it with SAVE_N_CARRY_FTP=ftp://127.0.0.1:2121// and
# SAVE_N_CARRY_FTP_USER=anonymous. Lay the folder out as the server's: one folder per OEM holding its firmware
# packages (P1_B2_N3_Rev_0004_dfu_package.zip and .sha256). Runs until the machine stops; a second start does nothing.
set -euo pipefail
root=${1:-/tmp/save_n_carry-ftp}
mkdir -p "$root" /var/run/vsftpd/empty
chmod 755 "$root"
pgrep -f "vsftpd /tmp/save_n_carry-vsftpd.conf" >/dev/null && exit 0
cat > /tmp/save_n_carry-vsftpd.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=2121
anonymous_enable=YES
anon_root=$root
secure_chroot_dir=/var/run/vsftpd/empty
CONF
vsftpd /tmp/save_n_carry-vsftpd.conf </dev/null >/dev/null 2>&1 &
sleep 1
