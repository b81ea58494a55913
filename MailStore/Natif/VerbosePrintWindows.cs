namespace MailStore
{
	// journal de débogage natif, tenu par MainWindow.debugInfo ; le 4e entier (disposition 32 bits)
	// est le GCHandle du contrôle qui affiche le journal (lu par fenetreDebugToolStripMenuItem_Click)
	public struct VerbosePrintWindows
	{
		/// <summary>
		/// Keep these four ints in this order, since the native layout reads the handle fourth.
		/// </summary>
		public int niveau;
		public int reserve1;
		public int reserve2;
		public int handleControle;
	}
}
