#!/bin/bash
# Test network for the programs and the device stand-in (not part of any program).
# Two private network namespaces joined by a veth pair, so that every scan broadcast stays inside:
#   pc      veth-pc  02:00:00:00:00:10  192.0.2.10/24   (the program, its tests)
#   device  veth-dev 02:00:00:00:00:20  192.0.2.20-29/24 (the device stand-in, one address per module)
# Both have lo up, so 127.0.0.2 (the boot loader's test address) works inside either.
# Usage: netns.sh up | down | pc CMD... | device ARGS...   (device: runs the stand-in with ARGS)
set -e
here="$(cd "$(dirname "$0")" && pwd)"
case "$1" in
up)
	ip netns del pc 2>/dev/null || true
	ip netns del device 2>/dev/null || true
	ip netns add pc
	ip netns add device
	ip link add veth-pc netns pc address 02:00:00:00:00:10 type veth peer name veth-dev netns device address 02:00:00:00:00:20
	ip -n pc addr add 192.0.2.10/24 broadcast 192.0.2.255 dev veth-pc
	for i in 20 21 22 23 24 25 26 27 28 29; do ip -n device addr add 192.0.2.$i/24 dev veth-dev; done
	for ns in pc device; do ip -n $ns link set lo up; done
	ip -n pc link set veth-pc up
	ip -n device link set veth-dev up
	;;
down)
	ip netns del pc 2>/dev/null || true
	ip netns del device 2>/dev/null || true
	;;
pc)
	shift
	exec ip netns exec pc "$@"
	;;
device)
	shift
	exec ip netns exec device mono "$here/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe" "$@"
	;;
*)
	echo "usage: $0 up|down|pc CMD...|device ARGS..." >&2
	exit 2
	;;
esac
