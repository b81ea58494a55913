using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : carnet d'adresses (AddressBook), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct AddressBook
{
}
