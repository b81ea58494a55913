using System;
using System.Threading;

namespace MutexApicrypt
{
	// verrou partagé par les boites (global) ou propre à une boite (local), cf. MailGestWrapper.setApiMutex
	public class ApiMutexWindowsWrapper : IDisposable
	{
		private Mutex mutex;

		public ApiMutexWindowsWrapper()
		{
			// Unnamed and not initially owned, so it only serializes threads of this process.
			mutex = new Mutex(false);
		}

		// réentrant pour le thread qui le tient
		public void lockMutex()
		{
			mutex.WaitOne();
		}

		public void unlockMutex()
		{
			// ReleaseMutex throws if the calling thread does not hold it; every unlock must follow
			// a lock on the same thread.
			mutex.ReleaseMutex();
		}

		public void Dispose()
		{
			if (mutex != null) {
				mutex.Close();
				mutex = null;
			}
		}
	}
}
