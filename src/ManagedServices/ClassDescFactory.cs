using System.Collections.Generic;

using HostApplication;

namespace ManagedServices
{
	/// <summary>
	/// Derived by a plug-in assembly to hand the host its class descriptors.
	/// </summary>
	public abstract class ClassDescFactory
	{
		public abstract IEnumerable<IClassDesc> CreateClassDescs();
	}
}
