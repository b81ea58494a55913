using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : récepteur des évènements de MailGest, opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct MailGestEventObj
{
}
