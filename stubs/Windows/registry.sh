#!/bin/sh
# Stands in for the registry of a Windows machine, for a try of the Garranix tools on Mono:
# writes a Mono registry store (MONO_REGISTRY_PATH) holding
#  - HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion for the Windows version given
#    (xp, 2003, vista, 2008, 7, 8, 81, 10 or 11; default 10), which WindowsVersionDetection reads;
#  - the OC Manager feature list (iis_www, iisdbg disabled) that XP to Windows 8 list features from;
#  - one product installed by Windows Installer and InstallShield, the one setup.ini names:
#    {6F9E5B2A-1C3D-4E5F-8A9B-0C1D2E3F4A5B} (packed A2B5E9F6D3C1F5E4A8B9C0D1E2F3A4B5),
#    and a second one, {0A1B2C3D-4E5F-6071-8293-A4B5C6D7E8F9} (packed D3C2B1A0F5E4170628394A5B6C7D8E9F), that stays.
# Usage: registry.sh <folder> [version]
set -e
dir=${1:?usage: registry.sh folder [version]}; ver=${2:-10}
put() { # put <hive/key path> <value lines...>
  d="$dir/$1"; shift; mkdir -p "$d"
  { echo "<values>"; for v in "$@"; do echo "$v"; done; echo "</values>"; } > "$d/values.xml"
}
s() { echo "<value name=\"$1\" type=\"string\">$2</value>"; }
i() { echo "<value name=\"$1\" type=\"int\">$2</value>"; }
case $ver in
  xp) nt="5.1"; name="Windows XP Professional";;
  2003) nt="5.2"; name="Windows Server 2003";;
  vista) nt="6.0"; name="Windows Vista Business";;
  2008) nt="6.0"; name="Windows Server 2008 Standard";;
  7) nt="6.1"; name="Windows 7 Professional";;
  8) nt="6.2"; name="Windows 8 Pro";;
  81) nt="6.3"; name="Windows 8.1 Pro";;
  10|11) nt="6.3"; name="Windows $ver Pro";;
  *) echo "unknown version $ver" >&2; exit 2;;
esac
rm -rf "$dir"
nt_key="LocalMachine/software/microsoft/windows nt/currentversion"
if [ "$ver" = 10 ] || [ "$ver" = 11 ]; then
  build=19045; [ "$ver" = 11 ] && build=22631
  put "$nt_key" "$(s CurrentVersion $nt)" "$(s CurrentBuildNumber $build)" "$(s ProductName "$name")" \
      "$(s InstallationType Client)" "$(i CurrentMajorVersionNumber 10)" "$(i CurrentMinorVersionNumber 0)"
else
  put "$nt_key" "$(s CurrentVersion $nt)" "$(s CurrentBuildNumber 0)" "$(s ProductName "$name")"
fi
put "LocalMachine/software/microsoft/windows/currentversion/setup/oc manager/subcomponents" "$(i iis_www 0)" "$(i iisdbg 0)"
un="LocalMachine/software/microsoft/windows/currentversion/uninstall"
p=A2B5E9F6D3C1F5E4A8B9C0D1E2F3A4B5
put "$un/{6f9e5b2a-1c3d-4e5f-8a9b-0c1d2e3f4a5b}" "$(s DisplayName "StoreMan Client")" "$(s DisplayVersion 5.2.0)"
put "$un/installshield_{6f9e5b2a-1c3d-4e5f-8a9b-0c1d2e3f4a5b}" "$(s DisplayName "StoreMan Client")"
put "$un/{0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9}" "$(s DisplayName "Other Product")" "$(s DisplayVersion 1.0)"
put "ClassesRoot/installer/products/$(echo $p | tr A-Z a-z)" "$(s ProductName "StoreMan Client")"
put "ClassesRoot/installer/features/$(echo $p | tr A-Z a-z)" "$(s Client "")"
put "LocalMachine/software/classes/installer/products/$(echo $p | tr A-Z a-z)" "$(s ProductName "StoreMan Client")"
put "LocalMachine/software/classes/installer/upgradecodes/1122334455667788990011223344aabb" "$(s $p "")"
ud="LocalMachine/software/microsoft/windows/currentversion/installer/userdata/s-1-5-18"
put "$ud/products/$(echo $p | tr A-Z a-z)/installproperties" "$(s DisplayName "StoreMan Client")"
put "$ud/components/0011223344556677889900aabbccddee" "$(s $p 'C:\StoreMan\Fendelor.exe')" "$(s D3C2B1A0F5E4170628394A5B6C7D8E9F 'C:\Other\other.exe')"
echo "Mono registry for Windows $ver written to $dir"
