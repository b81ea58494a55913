using System.Runtime.CompilerServices;

// Type natif de l'API CPS (portesdll.dll) : statut d'un appel, opaque (le stand-in de stubs/ ne l'écrit pas, le code est la valeur de retour).
[NativeCppClass]
internal struct CPS_StatusService
{
}
