using System;

namespace Options
{
	public enum TypeMbox
	{
		TYPE_MBOX_IN,
		TYPE_MBOX_OUT,
		TYPE_MBOX_CBE,
		TYPE_MBOX_OTHER,
		/// <summary>
		/// An alias, not a fifth value: it equals TYPE_MBOX_OTHER in every comparison.
		/// </summary>
		typeMboxPerso = TYPE_MBOX_OTHER
	}
}
