using System;

using HostApplication;

namespace ManagedBootstrap
{
	/// <summary>
	/// Keeps one class descriptor in the host's class directory until disposed.
	/// </summary>
	internal class ClassDescWrapper: IDisposable
	{
		public ClassDescWrapper( IClassDesc classDesc )
		{
			mClassDesc = classDesc;
			Host.ClassDirectory.Add( mClassDesc );
		}

		public void Dispose()
		{
			Host.ClassDirectory.Remove( mClassDesc );
		}

		private readonly IClassDesc mClassDesc;
	}
}
