using System.Collections.Generic;

using HostApplication;

namespace ManagedServices
{
	/// <summary>
	/// Derived by a plug-in assembly to hand the host its class descriptors. It declares no
	/// constructor, so an abstract factory has no public one that the registrar could invoke.
	/// </summary>
	public abstract class ClassDescFactory
	{
		public abstract IEnumerable<IClassDesc> CreateClassDescs();
	}
}
