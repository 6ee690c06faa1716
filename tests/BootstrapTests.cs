/*
 * Checks what loading this assembly's plug-in types leaves in the host's static lists: command and
 * content entries filed in one table per category, creator-made entries, entries announced later
 * by a dynamic creator, and class descriptors that shutdown removes. The fixture starts the
 * bootstrap and loads once for the whole class. Each test then finds tables by category name.
 * Changes a test makes, such as docked panels, recorded runs or shutdown, stay for the tests that
 * run after it.
 */
using System.Linq;

using AssemblyLoader;
using HostApplication;
using ManagedBootstrap;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Starts the bootstrap as the host does and loads this assembly's plug-in types once, since
	/// the host's lists are static.
	/// </summary>
	public class LoadedHost
	{
		public LoadedHost()
		{
			Builder.AssemblyStartup();
			// Loading by file path makes the loader raise TypeLoaded for every type in Plugins.cs.
			Loader.Instance.LoadAssembly( typeof( LoadedHost ).Assembly.Location );
		}
	}

	public class BootstrapTests: IClassFixture<LoadedHost>
	{
		private static ActionTable Table( string category )
		{
			// Single throws when a category has no table or more than one, so a duplicated table
			// fails the test here.
			return Host.ActionTables.Single( table => table.Name == category );
		}

		private static string[] Names( string category )
		{
			return Table( category ).Items.Select( item => item.Name ).ToArray();
		}

		[Fact]
		public void CommandsFillTheirCategoryTableAndRun()
		{
			// Sorted because only membership is asserted. The expected names come from a public
			// constructor, an Instance property and a GetInstance method, while AbstractCommand
			// and HiddenCommand must stay out.
			Assert.Equal( new[] { "Constructed", "GetInstance", "Instance" }, Names( "Commands" ).OrderBy( name => name ) );
			Table( "Commands" ).Items.Single( item => item.Name == "Constructed" ).ExecuteAction();
			Assert.Contains( "Constructed", NamedCommand.sRuns );
		}

		[Fact]
		public void DockableContentDocksWhenRun()
		{
			Assert.Single( Table( "Panels" ).Items ).ExecuteAction();
			Assert.Contains( "Panel content", Host.DockedPanels );
		}

		[Fact]
		public void CreatedActionsAreRegisteredAndContentWinsOverCommand()
		{
			Assert.Equal( new[] { "Made", "MadePanel" }, Names( "Created" ) );
			// Index 1 is MadePanel, by the order asserted just above.
			Table( "Created" ).Items[1].ExecuteAction();
			Assert.Contains( "MadePanel content", Host.DockedPanels );
			// MadePanel is both content and command. It is expected to run as content only, so
			// Execute never records its name.
			Assert.DoesNotContain( "MadePanel", NamedCommand.sRuns );
		}

		[Fact]
		public void DynamicCreatorsRegisterLaterActions()
		{
			DynamicCreator.Instance.Announce( new NamedCommand( "Later", "Dynamic" ) );
			Assert.Equal( new[] { "Later" }, Names( "Dynamic" ) );
			// Expected zero because the bootstrap should never construct this creator.
			Assert.Equal( 0, ConstructedOnlyCreator.sCreated );
		}

		[Fact]
		public void ClassDescsReachTheDirectoryUntilShutdown()
		{
			Assert.Equal( new[] { "Box", "Sphere" }, Host.ClassDirectory.Select( classDesc => classDesc.ClassName ) );
			Builder.AssemblyShutdown();
			Assert.Empty( Host.ClassDirectory );
			Assert.Null( Builder.Instance );
			// A second shutdown must neither throw nor change the directory.
			Builder.AssemblyShutdown();
			Assert.Empty( Host.ClassDirectory );
		}
	}
}
