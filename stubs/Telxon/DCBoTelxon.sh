#!/bin/sh
# Stand-in for the Telxon command program (DCBoTelxon.bat on Windows) that Fendelor's
# Terminal > Terminals uitlezen starts through BlTelxon.LeegLezen (settings TelxonCmdProg, run in
# TelxonWorkingDir). The real one runs dttelxon -ptelxon.par, which reads the Telxon handheld
# terminal out into dcinput.txt, and hands that file to Scan2Bo. This machine has no Telxon
# device: the stand-in only says what it was asked to do, on its output and in DCBoTelxon.log in
# the working directory.
msg="$(date '+%Y-%m-%d %H:%M:%S') Telxon stand-in: asked to read out the Telxon terminal in $(pwd) (dttelxon -ptelxon.par into dcinput.txt, then Scan2Bo dcinput.txt); no Telxon device here, nothing read."
echo "$msg"
echo "$msg" >> DCBoTelxon.log
