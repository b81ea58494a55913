using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : outils de chiffrement (EmailCryptUtils), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct EmailCryptUtils
{
}
