using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : partie MIME (MailPart), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct MailPart
{
}
