using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : convertisseur de jeux de caractères, opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct CharsetConverter
{
}
