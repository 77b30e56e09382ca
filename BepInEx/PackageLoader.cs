/*
 * A BepInEx plugin waits until ModManager reports initialization, then for each path in
 * ModManager.ListChainLoad runs a PackageLoader, a UnityChainloader whose plugin discovery is
 * pointed at that path, and adds every loaded plugin's instance to ModManager.ListPluginObject.
 */
using BepInEx.Unity.Bootstrap;
using BepInEx.Bootstrap;
using System.Collections.Generic;
using BepInEx.Logging;
using UnityEngine;
using System.Collections;
using BepInEx;

namespace BepInEx
{
    [BepInPlugin("elin.plugins.chainloader", "Package Chainloader", "1.0.0.0")]
    public class PackageChainloader : BaseUnityPlugin
    {
        void Awake()
        {
            StartCoroutine(DelayedStart());
        }

        private IEnumerator DelayedStart()
        {
            // Checks again at the end of each frame, so chain loading never starts before
            // ModManager is initialized.
            while( !ModManager.IsInitialized )
            {
                yield return new WaitForEndOfFrame();
            }

            foreach(string path in ModManager.ListChainLoad)
            {
                Debug.Log("Chain Loading Scripts:" + path);

                PackageLoader loader = new PackageLoader();
                // NewPath must be set before Execute, because DiscoverPlugins reads it.
                loader.NewPath = path;
                loader.Execute();

                foreach( PluginInfo info in loader.Plugins.Values)
                {
                    ModManager.ListPluginObject.Add(info.Instance);
                }
            }
            yield return null;
        }
    }

    public class PackageLoader : UnityChainloader
    {
        public string NewPath;

        protected override IList<PluginInfo> DiscoverPlugins()
        {
            return DiscoverPluginsFrom(NewPath, "chainloader");
        }
    }
}
