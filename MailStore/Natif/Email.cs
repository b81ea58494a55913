using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : message (Email), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct Email
{
}
