// Stand-in for the Unity editor's menu: MenuItem marks a static method; the host runs an item by its path.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MenuItem : Attribute
	{
		public readonly string menuItem;
		public MenuItem(string itemName, bool isValidateFunction, int priority) { menuItem = itemName; }
	}

	public static class EditorApplication
	{
		/// <summary>Runs the menu item of that path; false when there is none.</summary>
		public static bool ExecuteMenuItem(string menuItemPath)
		{
			MethodInfo item = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(MenuItem).Assembly.GetName().Name)).SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.FirstOrDefault(m => m.GetCustomAttributes<MenuItem>().Any(a => a.menuItem == menuItemPath));
			if (item == null) return false;
			item.Invoke(null, null);
			return true;
		}
	}
}
