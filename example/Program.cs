// Plays the host application's part: starts the bootstrap, loads the plug-in assemblies named on
// the command line, shows what the host was given, runs each menu entry once, then shuts down.
using System;
using System.Linq;

using AssemblyLoader;
using HostApplication;
using ManagedBootstrap;

namespace Example
{
	public static class Program
	{
		public static void Main( string[] args )
		{
			Builder.AssemblyStartup();
			foreach ( string path in args )
			{
				Loader.Instance.LoadAssembly( path );
			}
			PrintHost();

			foreach ( ActionTable table in Host.ActionTables.ToList() )
			{
				foreach ( IActionItem item in table.Items.ToList() )
				{
					Console.WriteLine( "run " + table.Name + "/" + item.Name );
					item.ExecuteAction();
				}
			}
			PrintHost();
			foreach ( object panel in Host.DockedPanels )
			{
				Console.WriteLine( "panel " + panel );
			}

			Builder.AssemblyShutdown();
			Console.WriteLine( "classes after shutdown: " + Host.ClassDirectory.Count );
		}

		private static void PrintHost()
		{
			foreach ( ActionTable table in Host.ActionTables )
			{
				Console.WriteLine( table.Name + ": " + string.Join( ", ", table.Items.Select( item => item.Name ) ) );
			}
			foreach ( IClassDesc classDesc in Host.ClassDirectory )
			{
				Console.WriteLine( "class " + classDesc.ClassName );
			}
		}
	}
}
