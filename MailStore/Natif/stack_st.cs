using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : pile OpenSSL (STACK), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct stack_st
{
}
