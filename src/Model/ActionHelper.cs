/*
 * Registers FairyGUI UI packages through a loader callback that the program supplies, and lists
 * what a package needs. addFairyUIPackage and addPackageEx both pass LoadResource as the loader.
 * LoadResource forwards each request to s_cb, so s_cb has to be set before any package is added,
 * or LoadResource answers null. addPackageEx also returns one UIPackItemInfo for each dependency
 * and one for each atlas item that has a file, in that order. The Add extension lets a plain
 * Action serve as a Unity button click listener.
 */
using FairyGUI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Model
{
    /// <summary>
    /// One entry of addPackageEx's result. With nType 1 it is a dependency and both id and fileName
    /// are filled; with nType 2 it is an atlas and only fileName is set.
    /// </summary>
    public class UIPackItemInfo
    {
        public string fileName;
        public string id;
        public int nType;
    }

    public static class ActionHelper
    {
        /// <summary>
        /// Loader that LoadResource calls with the resource name, extension and requested type.
        /// While it is null, every resource request gets null.
        /// </summary>
        public static Func<string, string, Type, object> s_cb;
        public static void Add(this Button.ButtonClickedEvent buttonClickedEvent, Action action)
        {
            // The lambda is a new delegate, so passing the same action to RemoveListener later
            // will not find this listener.
            buttonClickedEvent.AddListener(() => { action(); });
        }

        public static FairyGUI.UIPackage addFairyUIPackage(string strPath)
        {
            return FairyGUI.UIPackage.AddPackage(strPath, LoadResource);
        }

        public static ArrayList addPackageEx(string strPath)
        {
            ArrayList retList = new ArrayList();
            FairyGUI.UIPackage uiPackage = FairyGUI.UIPackage.AddPackage(strPath, LoadResource);
            if(uiPackage != null)
            {
                UIPackItemInfo packItemInfo;
                PackageItem tmpItem;

                // Each dependency is a dictionary read by its "id" and "name" keys; a dictionary
                // without either key makes the indexer throw KeyNotFoundException.
                foreach (Dictionary<string, string> item in uiPackage.dependencies)
                {
                    packItemInfo = new UIPackItemInfo();
                    packItemInfo.id = item["id"];
                    packItemInfo.fileName = item["name"];
                    packItemInfo.nType = 1;
                    retList.Add(packItemInfo);
                }


                List<PackageItem> items = uiPackage.GetItems();
                for(int i=0;i<items.Count;++i)
                {
                    tmpItem = items[i];
                    // Atlas items with a null or empty file, and every other item type, add
                    // nothing.
                    if(tmpItem.type == PackageItemType.Atlas && !string.IsNullOrEmpty(tmpItem.file))
                    {
                        packItemInfo = new UIPackItemInfo();
                        packItemInfo.fileName = tmpItem.file;
                        packItemInfo.nType = 2;
                        retList.Add(packItemInfo);
                    }
                }
            }

            // If AddPackage returned null, the list is empty.
            return retList;
        }

        public static System.Object LoadResource(string name, string extension, System.Type type, out DestroyMethod destroyMethod)
        {
            // DestroyMethod.None is reported for every result, whether or not s_cb is set.
            destroyMethod = DestroyMethod.None;
            if (s_cb!=null)
            {
                return s_cb(name, extension, type);
            }
            return null;
        }
    }
}
