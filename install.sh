#!/usr/bin/env bash
# Installs what a new Debian machine lacks to serve the site (run as root): Mono with its C# compiler and
# System.Web.Extensions (pages are compiled at run time), Mono's FastCGI server and nginx.
set -eu
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx
