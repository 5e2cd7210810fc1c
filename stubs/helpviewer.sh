#!/bin/sh
# Stand-in for the help viewer (not the HTML Help viewer of Windows, which is not on this machine):
# Mono's Help.ShowHelp starts the program named by MONO_HELP_VIEWER with "<file>" or "<file>::/<topic>".
# This shows the text of that help file in an X window (xmessage, from x11-utils); the topic is not used.
file="${1%%::*}"
sed -e 's/<[^>]*>//g' -e 's/&gt;/>/g' -e 's/&lt;/</g' -e 's/&amp;/\&/g' "$file" | grep -v '^\s*$' | exec xmessage -title "$(basename "$file")" -file -
