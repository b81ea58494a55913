using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : gestionnaire de boîte (MailGest), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct MailGest
{
}
