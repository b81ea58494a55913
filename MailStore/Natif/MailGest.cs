using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : gestionnaire de boîte (MailGest), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct MailGest
{
}
