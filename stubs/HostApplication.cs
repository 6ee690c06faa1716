// Stand-in for the side of the host application that the bootstrap fills: its action tables,
// class directory and docking, as plain lists with no logic.
using System.Collections.Generic;

namespace HostApplication
{
	public interface IActionItem
	{
		string Name { get; }
		void ExecuteAction();
	}

	public interface IClassDesc
	{
		string ClassName { get; }
	}

	public class ActionTable
	{
		public ActionTable( string name ) { mName = name; }
		public string Name { get { return mName; } }
		public List<IActionItem> Items { get { return mItems; } }
		private readonly string mName;
		private readonly List<IActionItem> mItems = new List<IActionItem>();
	}

	public static class Host
	{
		public static readonly List<ActionTable> ActionTables = new List<ActionTable>();
		public static readonly List<IClassDesc> ClassDirectory = new List<IClassDesc>();
		public static readonly List<object> DockedPanels = new List<object>();
	}
}
