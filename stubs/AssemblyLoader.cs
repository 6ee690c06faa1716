// Stand-in for the host application's assembly loader: it loads a plug-in assembly and announces
// each of its types, which is all the bootstrap listens to.
using System;
using System.IO;
using System.Reflection;

namespace AssemblyLoader
{
	public class TypeLoadedEventArgs: EventArgs
	{
		public TypeLoadedEventArgs( Type loadedType ) { mLoadedType = loadedType; }
		public Type LoadedType { get { return mLoadedType; } }
		private readonly Type mLoadedType;
	}

	public class Loader
	{
		private static readonly Loader sInstance = new Loader();
		public static Loader Instance { get { return sInstance; } }

		public event EventHandler<TypeLoadedEventArgs> TypeLoaded;

		/// <summary>
		/// Loads the assembly at the path and raises TypeLoaded once for each of its types.
		/// </summary>
		public void LoadAssembly( string path )
		{
			Assembly assembly = Assembly.LoadFrom( Path.GetFullPath( path ) );
			foreach ( Type type in assembly.GetTypes() )
			{
				EventHandler<TypeLoadedEventArgs> handler = TypeLoaded;
				if ( null != handler )
					handler( this, new TypeLoadedEventArgs( type ) );
			}
		}
	}
}
