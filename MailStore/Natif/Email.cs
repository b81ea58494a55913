using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : message (Email), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct Email
{
}
