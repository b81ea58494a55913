using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : carnet d'adresses (AddressBook), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct AddressBook
{
}
