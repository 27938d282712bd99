// Stand-in for FairyGUI's packages. A package is a text file "<path>_fui.bytes" in the stand-in's
// own XML format:
//   <package name="..">
//     <dependency id=".." name=".."/>  <atlas file=".."/>  <image name=".."/>
//     <component name=".."> children: component, button, text, graph, loader, image, progress,
//       each with a name (and optional x, y, width, height, text, url, value); controller and
//       transition elements name a component's controllers and transitions </component>
//   </package>
// Nothing is drawn: CreateObject builds the tree of GObjects, which keep their state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    public enum PackageItemType
    {
        Image,
        Atlas,
        Component,
    }

    public enum DestroyMethod
    {
        Destroy,
        Unload,
        None,
    }

    public class PackageItem
    {
        public PackageItemType type;
        public string name;
        public string file;
        internal XElement definition;
    }

    public class UIPackage
    {
        public delegate object LoadResource(string name, string extension, Type type, out DestroyMethod destroyMethod);

        private static readonly List<UIPackage> _packages = new List<UIPackage>();
        private readonly List<PackageItem> _items = new List<PackageItem>();

        public string name { get; private set; }

        public string assetPath { get; private set; }

        public Dictionary<string, string>[] dependencies { get; private set; }

        /// <summary>Adds the package from Resources, or returns it when a package of that path is already added.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            return AddPackage(assetPath, (string name, string extension, Type type, out DestroyMethod destroyMethod) =>
            {
                destroyMethod = DestroyMethod.Unload;
                string file = Path.Combine(Application.dataPath, "Resources", name + extension);
                return File.Exists(file) ? new TextAsset(File.ReadAllBytes(file)) : null;
            });
        }

        public static UIPackage AddPackage(string assetPath, LoadResource loadFunc)
        {
            var existing = _packages.FirstOrDefault(p => p.assetPath == assetPath);
            if (existing != null)
            {
                return existing;
            }
            var asset = loadFunc(assetPath + "_fui", ".bytes", typeof(TextAsset), out _) as TextAsset;
            if (asset == null)
            {
                throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "'");
            }
            var pkg = parsePackage(asset.bytes, assetPath);
            _packages.RemoveAll(p => p.name == pkg.name);
            _packages.Add(pkg);
            return pkg;
        }

        /// <summary>Reads a package's description without adding it.</summary>
        public static UIPackage parsePackage(byte[] bytes, string assetPath)
        {
            var root = XElement.Parse(Encoding.UTF8.GetString(bytes));
            var pkg = new UIPackage { name = (string)root.Attribute("name"), assetPath = assetPath };
            pkg.dependencies = root.Elements("dependency")
                .Select(d => new Dictionary<string, string> { { "id", (string)d.Attribute("id") }, { "name", (string)d.Attribute("name") } })
                .ToArray();
            foreach (var e in root.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "atlas":
                        pkg._items.Add(new PackageItem { type = PackageItemType.Atlas, file = (string)e.Attribute("file"), name = (string)e.Attribute("file") });
                        break;
                    case "image":
                        pkg._items.Add(new PackageItem { type = PackageItemType.Image, name = (string)e.Attribute("name") });
                        break;
                    case "component":
                        pkg._items.Add(new PackageItem { type = PackageItemType.Component, name = (string)e.Attribute("name"), definition = e });
                        break;
                }
            }
            return pkg;
        }

        public static UIPackage GetByName(string name)
        {
            return _packages.FirstOrDefault(p => p.name == name);
        }

        public static void RemovePackage(string packageIdOrName)
        {
            _packages.RemoveAll(p => p.name == packageIdOrName);
        }

        public static void RemoveAllPackages()
        {
            _packages.Clear();
        }

        public static string GetItemURL(string pkgName, string resName)
        {
            var pkg = GetByName(pkgName);
            return pkg != null && pkg._items.Any(i => i.name == resName) ? "ui://" + pkgName + "/" + resName : null;
        }

        public List<PackageItem> GetItems()
        {
            return _items;
        }

        /// <summary>Builds the component of that name from an added package; null when there is none.</summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            var item = GetByName(pkgName)?._items.FirstOrDefault(i => i.type == PackageItemType.Component && i.name == resName);
            return item == null ? null : Build(item.definition);
        }

        private static GObject Build(XElement e)
        {
            GObject obj;
            switch (e.Name.LocalName)
            {
                case "button": obj = new GButton(); break;
                case "text": obj = new GTextField(); break;
                case "graph": obj = new GGraph(); break;
                case "loader": obj = new GLoader(); break;
                case "image": obj = new GImage(); break;
                case "progress": obj = new GProgressBar(); break;
                default: obj = new GComponent(); break;
            }
            obj.name = (string)e.Attribute("name");
            obj.SetSize((float?)e.Attribute("width") ?? 0, (float?)e.Attribute("height") ?? 0);
            obj.x = (float?)e.Attribute("x") ?? 0;
            obj.y = (float?)e.Attribute("y") ?? 0;
            obj.visible = (bool?)e.Attribute("visible") ?? true;
            if (obj is GTextField tf)
            {
                tf.text = (string)e.Attribute("text") ?? "";
            }
            if (obj is GProgressBar bar)
            {
                bar.value = (double?)e.Attribute("value") ?? 0;
            }
            if (obj is GLoader loader && e.Attribute("url") != null)
            {
                loader.url = (string)e.Attribute("url");
            }
            if (obj is GComponent com)
            {
                foreach (var child in e.Elements())
                {
                    switch (child.Name.LocalName)
                    {
                        case "controller":
                            com.controllers.Add(new Controller { name = (string)child.Attribute("name") });
                            break;
                        case "transition":
                            com.transitions.Add(new Transition { name = (string)child.Attribute("name") });
                            break;
                        default:
                            com.AddChild(Build(child));
                            break;
                    }
                }
            }
            return obj;
        }
    }
}
