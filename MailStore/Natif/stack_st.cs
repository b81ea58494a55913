using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : pile OpenSSL (STACK), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct stack_st
{
}
