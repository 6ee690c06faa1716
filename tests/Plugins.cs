// The plug-in types that the test assembly offers the loader.
using System;
using System.Collections.Generic;

using HostApplication;
using ManagedServices;
using UiViewModels.Actions;

namespace Tests
{
	/// <summary>
	/// Every Execute appends the command's name to the shared static sRuns, which tests read to see
	/// which commands ran.
	/// </summary>
	public class NamedCommand: ICuiActionCommand
	{
		public static readonly List<string> sRuns = new List<string>();
		public NamedCommand( string name, string category ) { mName = name; mCategory = category; }
		public string Name { get { return mName; } }
		public string Category { get { return mCategory; } }
		public void Execute( object parameter ) { sRuns.Add( mName ); }
		private readonly string mName;
		private readonly string mCategory;
	}

	public class InstanceCommand: NamedCommand
	{
		/// <summary>
		/// The private constructor leaves the static Instance property as the only way to reach
		/// this command.
		/// </summary>
		private InstanceCommand(): base( "Instance", "Commands" ) { }
		public static InstanceCommand Instance { get; } = new InstanceCommand();
	}

	public class GetInstanceCommand: NamedCommand
	{
		private GetInstanceCommand(): base( "GetInstance", "Commands" ) { }
		/// <summary>
		/// The method name matches CuiActionAccessPoint.SingletonMethodAccessPoint. Each call
		/// returns a new instance.
		/// </summary>
		public static GetInstanceCommand GetInstance() { return new GetInstanceCommand(); }
	}

	public class ConstructedCommand: NamedCommand
	{
		public ConstructedCommand(): base( "Constructed", "Commands" ) { }
	}

	/// <summary>
	/// The public constructor exists, yet the tests expect "Abstract" never to appear, because the
	/// class is abstract.
	/// </summary>
	public abstract class AbstractCommand: NamedCommand
	{
		public AbstractCommand(): base( "Abstract", "Commands" ) { }
	}

	public class HiddenCommand: NamedCommand
	{
		/// <summary>
		/// With only a private constructor and no static accessor, the tests expect "Hidden" to be
		/// absent.
		/// </summary>
		private HiddenCommand(): base( "Hidden", "Commands" ) { }
	}

	public class Panel: ICuiDockableContent
	{
		public string Name { get { return "Panel"; } }
		public string Category { get { return "Panels"; } }
		public object CreateContent() { return "Panel content"; }
	}

	/// <summary>
	/// Both dockable content and a command; only a creator makes it.
	/// </summary>
	public class CommandPanel: NamedCommand, ICuiDockableContent
	{
		/// <summary>
		/// The category is always "Created", so both creator-made actions share that table.
		/// </summary>
		public CommandPanel( string name ): base( name, "Created" ) { }
		public object CreateContent() { return Name + " content"; }
	}

	public class Creator: ICuiActionCreator
	{
		public IEnumerable<ICuiAction> BatchCreateActionItems()
		{
			return new ICuiAction[] { new NamedCommand( "Made", "Created" ), new CommandPanel( "MadePanel" ) };
		}
	}

	public class DynamicCreator: IDynamicActionCreator
	{
		public static DynamicCreator Instance { get; } = new DynamicCreator();
		public event EventHandler<ActionItemEventArgs> ActionItemCreated;
		/// <summary>
		/// Hands the action to every handler subscribed to ActionItemCreated, as the dynamic test
		/// does after loading.
		/// </summary>
		public void Announce( ICuiAction action ) { ActionItemCreated( this, new ActionItemEventArgs( action ) ); }
	}

	public class ConstructedOnlyCreator: IDynamicActionCreator
	{
		/// <summary>
		/// Counts constructions. The dynamic test expects it to stay zero.
		/// </summary>
		public static int sCreated;
		public ConstructedOnlyCreator() { sCreated++; }
		/// <summary>
		/// The accessors discard handlers, so nothing this creator could announce would reach
		/// anyone.
		/// </summary>
		public event EventHandler<ActionItemEventArgs> ActionItemCreated { add { } remove { } }
	}

	public class ClassDesc: IClassDesc
	{
		public ClassDesc( string className ) { mClassName = className; }
		public string ClassName { get { return mClassName; } }
		private readonly string mClassName;
	}

	public class Factory: ClassDescFactory
	{
		public override IEnumerable<IClassDesc> CreateClassDescs()
		{
			// Box comes before Sphere, the order the shutdown test asserts.
			return new IClassDesc[] { new ClassDesc( "Box" ), new ClassDesc( "Sphere" ) };
		}
	}

	public abstract class AbstractFactory: ClassDescFactory
	{
		public override IEnumerable<IClassDesc> CreateClassDescs()
		{
			// The tests expect this "Abstract" descriptor never to reach the directory.
			return new IClassDesc[] { new ClassDesc( "Abstract" ) };
		}
	}
}
