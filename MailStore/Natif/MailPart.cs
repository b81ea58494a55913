using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : partie MIME (MailPart), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct MailPart
{
}
