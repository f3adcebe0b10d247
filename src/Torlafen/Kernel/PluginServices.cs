/*
 * Loads plugins from a directory's .dll files. Every public, non-abstract type that implements
 * ITorlafenPlugin is instantiated, initialized and kept in a list. LoadPlugins first disposes and
 * drops any plugins already loaded, and GetPlugin finds a loaded plugin by its full type name.
 */
namespace Torlafen.Kernel
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using PluginInterface;

	public class PluginServices
	{
		private List<ITorlafenPlugin> mPlugins = new List<ITorlafenPlugin>();

		public void LoadPlugins(string path)
		{
			ClosePlugins();

			string[] files = Directory.GetFiles(path);

			foreach (string name in files)
			{
				FileInfo f = new FileInfo(name);
				// The extension match is case-sensitive, so ".DLL" files are skipped.
				// Subdirectories are not searched.
				if (f.Extension.Equals(".dll"))
				{
					AddPlugin(name);
				}
			}
		}

		public void ClosePlugins()
		{
			foreach (ITorlafenPlugin plugin in mPlugins)
			{
				plugin.Dispose();
			}

			mPlugins.Clear();
		}

		public ITorlafenPlugin GetPlugin(string typeName)
		{
			foreach (ITorlafenPlugin plugin in mPlugins)
			{
				if (plugin.GetType().FullName.Equals(typeName))
				{
					return plugin;
				}
			}
			return null;
		}

		private void AddPlugin(string fileName)
		{
			Assembly library = Assembly.LoadFrom(fileName);

			foreach (Type type in library.GetTypes())
			{
				if (type.IsPublic)
					if ((!type.IsAbstract))
					{
						// The interface is looked up by name, ignoring case.
						Type typeInterface = type.GetInterface("Torlafen.PluginInterface.ITorlafenPlugin", true);

						if (typeInterface != null)
						{
							// An exception from loading, type listing, construction or Initialize
							// stops the scan. Plugins added before it stay loaded.
							ITorlafenPlugin plugin = (ITorlafenPlugin)Activator.CreateInstance(library.GetType(type.ToString()));
							plugin.Initialize();
							mPlugins.Add(plugin);
							plugin = null;
						}
					}
			}
			library = null;
		}
	}
}
