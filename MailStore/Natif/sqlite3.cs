using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : base sqlite (sqlite3), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct sqlite3
{
}
