using System.Runtime.CompilerServices;

// Type natif de l'API CPS (portesdll.dll) : informations du porteur de la carte, opaque.
[NativeCppClass]
internal struct CPS_InfosPS2
{
}
