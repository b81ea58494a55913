using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : date C (struct tm), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct tm
{
}
