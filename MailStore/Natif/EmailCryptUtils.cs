using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : outils de chiffrement (EmailCryptUtils), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct EmailCryptUtils
{
}
