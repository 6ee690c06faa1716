using UiViewModels.Actions;

namespace ManagedServices.Internal
{
	/// <summary>
	/// Runs its command when the host runs the entry.
	/// </summary>
	internal class ManagedCUIActionEntry: ManagedCUIEntry
	{
		public ManagedCUIActionEntry( ICuiActionCommand command ): base( command )
		{
			mCommand = command;
		}

		public override void ExecuteAction()
		{
			mCommand.Execute( null );
		}

		private readonly ICuiActionCommand mCommand;
	}
}
