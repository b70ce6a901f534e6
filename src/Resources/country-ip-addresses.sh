#!/bin/sh
# Builds CountryIpAddresses.csv (too large to track) from the npm package
# @ip-location-db/geo-whois-asn-country (CC0): "from,to,CC" rows become "from,to,CC,CC",
# since IpAddressToCountry returns the fourth column.
set -e
out="$1"
tmp=$(mktemp -d)
(cd "$tmp" && npm pack --silent @ip-location-db/geo-whois-asn-country@2.3.2026061719 >/dev/null && tar xzf ./*.tgz)
awk -F, 'NF >= 3 { print $1 "," $2 "," $3 "," $3 }' "$tmp/package/geo-whois-asn-country-ipv4-num.csv" > "$out.tmp"
mv "$out.tmp" "$out"
rm -rf "$tmp"
