using HostApplication;
using UiViewModels.Actions;

namespace ManagedServices.Internal
{
	/// <summary>
	/// The host's action item for one plug-in action, named and filed after that action.
	/// </summary>
	internal abstract class ManagedCUIEntry: IActionItem
	{
		#region Constructor
		protected ManagedCUIEntry( ICuiAction action )
		{
			mAction = action;
		}
		#endregion

		public string Name { get { return mAction.Name; } }
		public string Category { get { return mAction.Category; } }

		public abstract void ExecuteAction();

		#region Data Members
		private readonly ICuiAction mAction;
		#endregion
	}
}
