// Stand-in for the host application's UiViewModels.Actions library: the action interfaces that
// plug-in assemblies implement, with the event arguments and access-point name the bootstrap uses.
using System;
using System.Collections.Generic;

namespace UiViewModels.Actions
{
	public interface ICuiAction
	{
		string Name { get; }
		string Category { get; }
	}

	public interface ICuiActionCommand: ICuiAction
	{
		void Execute( object parameter );
	}

	public interface ICuiDockableContent: ICuiAction
	{
		object CreateContent();
	}

	public interface ICuiActionCreator
	{
		IEnumerable<ICuiAction> BatchCreateActionItems();
	}

	public interface IDynamicActionCreator
	{
		event EventHandler<ActionItemEventArgs> ActionItemCreated;
	}

	public class ActionItemEventArgs: EventArgs
	{
		public ActionItemEventArgs( ICuiAction action ) { mAction = action; }
		public ICuiAction Action { get { return mAction; } }
		private readonly ICuiAction mAction;
	}

	public static class CuiActionAccessPoint
	{
		public const string SingletonMethodAccessPoint = "GetInstance";
	}
}
