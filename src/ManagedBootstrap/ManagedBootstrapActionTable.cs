using System.Runtime.InteropServices;

using HostApplication;

namespace ManagedBootstrap
{
	/// <summary>
	/// One category's action table, held in unmanaged memory; it keeps the index of its host
	/// table in Host.ActionTables.
	/// </summary>
	internal struct ManagedBootstrapActionTable
	{
		/// <summary>
		/// Allocates the table and adds a host table named after the category.
		/// </summary>
		unsafe public static ManagedBootstrapActionTable* Create( string category )
		{
			ManagedBootstrapActionTable* table = (ManagedBootstrapActionTable*)Marshal.AllocHGlobal( sizeof( ManagedBootstrapActionTable ) );
			table->mTableIndex = Host.ActionTables.Count;
			Host.ActionTables.Add( new ActionTable( category ) );
			return table;
		}

		public void AddEntry( IActionItem entry )
		{
			Host.ActionTables[mTableIndex].Items.Add( entry );
		}

		private int mTableIndex;
	}
}
