// Player stand-in (the Unity editor's scenes and prefabs): the table of scene and prefab builders.
// Each group of scenes and prefabs lives in its own static class in namespace Player with a
// public static Register method; every such class is registered here.
using System.Linq;
using System.Reflection;

namespace Player
{
	public static class Builders
	{
		public static void Register()
		{
			foreach (System.Type t in typeof(Builders).Assembly.GetTypes().Where(t => t.Namespace == "Player" && t.IsAbstract && t.IsSealed && t != typeof(Builders)).OrderBy(t => t.Name))
			{
				MethodInfo register = t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, System.Type.EmptyTypes);
				if (register != null) register.Invoke(null, null);
			}
		}
	}
}
