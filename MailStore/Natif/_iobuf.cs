using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : fichier C (FILE), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct _iobuf
{
}
