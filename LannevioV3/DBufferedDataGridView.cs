using System;
using System.Windows.Forms;

namespace LannevioV3
{
	// grille des messages avec double tampon (évite le scintillement en mode virtuel)
	public class DBufferedDataGridView : DataGridView
	{
		public DBufferedDataGridView()
		{
			// Set in the constructor so every instance paints off-screen.
			DoubleBuffered = true;
		}
	}
}
