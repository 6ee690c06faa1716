using HostApplication;
using UiViewModels.Actions;

namespace ManagedServices.Internal
{
	/// <summary>
	/// Docks a newly created content panel in the host when the host runs the entry.
	/// </summary>
	internal class ManagedCUIContentEntry: ManagedCUIEntry
	{
		public ManagedCUIContentEntry( ICuiDockableContent content ): base( content )
		{
			mContent = content;
		}

		public override void ExecuteAction()
		{
			Host.DockedPanels.Add( mContent.CreateContent() );
		}

		private readonly ICuiDockableContent mContent;
	}
}
