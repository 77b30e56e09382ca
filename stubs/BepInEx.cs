// Stand-in for the plugin host (BepInEx), a program these machines lack: the attribute, the
// plugin base class and a chainloader that loads the [BepInPlugin] types of the .dll files in a
// folder for real, each as a component on its own GameObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPluginAttribute : Attribute
	{
		public string GUID, Name, Version;

		public BepInPluginAttribute(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}
	}

	public class BaseUnityPlugin : MonoBehaviour
	{
	}

	public class PluginInfo
	{
		public BepInPluginAttribute Metadata;

		public Type Type;

		public string Location;

		public object Instance;
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource
	{
		public string SourceName;

		public void LogInfo(object data) => Console.WriteLine("[Info: " + this.SourceName + "] " + data);
	}
}

namespace BepInEx.Bootstrap
{
	public abstract class BaseChainloader<TPlugin>
	{
		public Dictionary<string, PluginInfo> Plugins { get; } = new Dictionary<string, PluginInfo>();

		protected ManualLogSource Log = new ManualLogSource { SourceName = "BepInEx" };

		protected abstract IList<PluginInfo> DiscoverPlugins();

		// The [BepInPlugin] types deriving from TPlugin in the .dll files under path.
		protected IList<PluginInfo> DiscoverPluginsFrom(string path, string cacheName)
		{
			List<PluginInfo> list = new List<PluginInfo>();
			if (!Directory.Exists(path))
			{
				return list;
			}
			foreach (string file in Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories))
			{
				foreach (Type type in Assembly.LoadFrom(file).GetTypes())
				{
					BepInPluginAttribute meta = type.GetCustomAttribute<BepInPluginAttribute>();
					if (meta != null && typeof(TPlugin).IsAssignableFrom(type) && !type.IsAbstract)
					{
						list.Add(new PluginInfo { Metadata = meta, Type = type, Location = file });
					}
				}
			}
			return list;
		}

		protected abstract object LoadPlugin(PluginInfo info);

		public void Execute()
		{
			foreach (PluginInfo info in this.DiscoverPlugins())
			{
				info.Instance = this.LoadPlugin(info);
				this.Plugins[info.Metadata.GUID] = info;
				this.Log.LogInfo("Loaded [" + info.Metadata.Name + " " + info.Metadata.Version + "]");
			}
		}
	}
}

namespace BepInEx.Unity.Bootstrap
{
	public class UnityChainloader : BepInEx.Bootstrap.BaseChainloader<BaseUnityPlugin>
	{
		protected override IList<PluginInfo> DiscoverPlugins()
		{
			return this.DiscoverPluginsFrom(Path.Combine(AppContext.BaseDirectory, "BepInEx", "plugins"), "chainloader");
		}

		protected override object LoadPlugin(PluginInfo info)
		{
			return new GameObject(info.Metadata.Name).AddComponent(info.Type);
		}
	}
}
