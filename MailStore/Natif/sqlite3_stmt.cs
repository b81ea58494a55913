using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : requête sqlite préparée (sqlite3_stmt), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct sqlite3_stmt
{
}
