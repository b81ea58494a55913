using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : journal de traces (VerbosePrint), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct VerbosePrint
{
}
