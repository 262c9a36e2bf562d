using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

[assembly: CLSCompliant( false )]

[assembly: ComVisible( false )]
[assembly: AssemblyCompany( "Xceed Software Inc." )]
[assembly: AssemblyCulture( "" )]

#if(TRIAL)
[assembly: AssemblyTitle( "Xceed Grid for .NET Trial" )]
[assembly: AssemblyDescription( "Xceed Grid for .NET (C#) Trial" )]
#else
[assembly: AssemblyTitle( "Xceed Grid for .NET" )]
[assembly: AssemblyDescription( "Xceed Grid for .NET (C#)" )]
#endif

internal static class _XceedVersionInfoCommon
{
    public const string Day = "8125";
    public const string BuildOfDay = "1506";
    public const string Build = ".8125.15060";
    public const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010071E9D3E8FB4B521B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454770A74B63478A1B63ED2AD979E65BEE25DE44BA686242CE430F0C7DF1475C18BEB5467555F740961A969E5E411CA4567C73B471F32815041356C9A106309D46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD03D43B109583C2";
}
