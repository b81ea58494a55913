using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The .\ prefix makes Windows resolve the file against the process's current directory, not
    /// the executable's folder, so changing the working directory changes which dllapi.dll gets
    /// loaded.
    /// </summary>
    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIDecrypterPJ(sbyte* fileNameSourceFile, sbyte* pathDestFiles, sbyte* keypath, int verbose);

    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIClefParDefaut(sbyte* keypath, sbyte* userKey);

    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIGenererAccuse(sbyte* typeaccuse, sbyte* messageid, sbyte* reponsearenvoyer);

    /// <summary>
    /// resultat receives a pointer written by native code. APICApicDisposePtr is the only release
    /// entry point declared here that takes such a pointer.
    /// </summary>
    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APICcrypterMem2(sbyte* donnees, sbyte** resultat, sbyte* Username, sbyte* keyFolderPath, sbyte* fieldto, sbyte* fieldcc, sbyte* fieldbcc);

    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe void APICApicDisposePtr(sbyte* data);

    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APICrypterPieceJointe(sbyte* fileNameSourceFile, sbyte* fileNameDestFile, sbyte* userKey, sbyte* keypath, int format, int verbose);

    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIDecrypterMem4(sbyte* donnees, sbyte** resultat, sbyte* keyFolderPath, sbyte* messageid);

    [DllImport(".\\dllapi.dll", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APICheminParDefaut(sbyte* keyPath);
}
