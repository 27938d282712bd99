/*
 * Unit checks for the shared helpers: string templating and parsing in StringUtils and
 * ConvertUtils, zip extraction and file updates in FileUtils, JSON and XML serialization, object
 * caches, validated properties, parameter bags, sort helpers, reference counting, the JobExecutor
 * queue, wait objects for coroutines, and language texts. Tests that involve frames or coroutines
 * host them on a bare Host component and advance time with EngineLoop.Run or Frame, so each
 * assertion sees a known number of frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Assets.sources.Game.Loading;
using ICSharpCode.SharpZipLib.Zip;
using MonoScript.Common;
using MonoScript.selneRo.Common;
using Sylania;
using Sylania.Async;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class UtilitiesTests : EngineTest
    {
        /// <summary>
        /// Empty component that gives coroutines and JobExecutor a MonoBehaviour to run on.
        /// </summary>
        private class Host : MonoBehaviour
        {
        }

        /// <summary>
        /// Serializable type with public fields, round-tripped by both JsonUtils and XmlUtils.
        /// </summary>
        [Serializable]
        public class Save
        {
            public string name;
            public int level;
            public List<int> items;
        }

        [Fact]
        public void StringUtilsFormatsAndReplaces()
        {
            Assert.Equal("a1b2", StringUtils.Format("a{0}b{1}", 1, 2));
            Assert.Equal("hp:10!", StringUtils.Replace("hp:{hp}!", key => key == "hp" ? "10" : "?"));
            Func<string, bool> isVip = e => e == "vip";
            // ReplaceEx evaluates {cond?a:b}, with the predicate deciding on cond, so vip picks
            // gold and free picks plain.
            Assert.Equal("you are gold", StringUtils.ReplaceEx("you are {vip?gold:plain}", k => k, isVip));
            Assert.Equal("you are plain", StringUtils.ReplaceEx("you are {free?gold:plain}", k => k, isVip));
            // GetSignVars splits its pattern on /: the first part is for positive values, the last
            // for negative ones, and with three parts the middle one is for zero. A pattern with
            // no / yields an error marker that quotes it.
            Assert.Equal("+5", StringUtils.GetSignVars(5, "+/-"));
            Assert.Equal("-5", StringUtils.GetSignVars(-5, "+/-"));
            Assert.Equal("=0", StringUtils.GetSignVars(0, "+/=/-"));
            Assert.Equal("(EXPR_ERROR:x)", StringUtils.GetSignVars(1, "x"));
            // strParamsFormat fills {} and named {n} placeholders by position and leaves an empty
            // string where the arguments run out.
            Assert.Equal("Hello Tom, 3.", StringUtils.strParamsFormat("Hello {}, {n}.", "Tom", 3));
            Assert.Equal("a b ", StringUtils.strParamsFormat("a {} {}", "b"));
            Assert.Equal(7, StringUtils.Parse("7", 0));
            Assert.Equal(2.5f, StringUtils.Parse("x", 2.5f));
            // Chinese characters become the upper-case initial of their reading; other characters
            // pass through unchanged.
            Assert.Equal("ZWGa1", StringUtils.GetChineseSpell("中文国a1"));
        }

        [Fact]
        public void ConvertUtilsParsesAndWrites()
        {
            // Hex text is read as 32 unsigned bits and kept as an int, so 0xffffffff gives -1.
            // Invalid hex returns the default given.
            Assert.Equal(-1, ConvertUtils.Parse("0xffffffff", 0));
            Assert.Equal(9, ConvertUtils.Parse("0xzz", 9));
            Assert.True(ConvertUtils.Parse("1", false));
            Assert.False(ConvertUtils.Parse("False", true));
            // Items that do not parse become 0 inside the array, while an empty string gives null
            // instead of an empty array.
            Assert.Equal(new[] { 1, 0, 3 }, ConvertUtils.ParseIntArray("1,x,3"));
            Assert.Null(ConvertUtils.ParseIntArray(""));
            // Pairs are key|value, separated by commas. The first value for a key stays, so 1|9 is
            // ignored, and malformed pairs are skipped.
            Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 3, 4 } }, ConvertUtils.StringToDict("1|2,3|4,1|9,bad"));
            // The Default variants treat 0 as absent. Writing skips zeros but keeps a trailing
            // comma, and reading drops zeros and bad items. An input of only zeros gives null.
            Assert.Equal("1,", ConvertUtils.ArrayToStringDefault(new[] { 1, 0 }));
            Assert.Equal(new[] { 1, 2 }, ConvertUtils.StringToIntArrayDefault("1,0,2,x"));
            Assert.Null(ConvertUtils.StringToIntArrayDefault("0,0"));
            var c = ConvertUtils.HexStringToColor(ConvertUtils.ColorToHexString(new Color32(1, 2, 3, 4)));
            Assert.Equal((1, 2, 3, 4), (c.r, c.g, c.b, c.a));
            // The hex form puts alpha first and drops leading zeros: alpha 4, red 1, green 2 and
            // blue 3 make 0x04010203, written 4010203.
            Assert.Equal("4010203", ConvertUtils.ColorToHexString(ConvertUtils.StringToColor(ConvertUtils.ColorToString(c))));
            // Alpha defaults to 255 when only three parts are given, and also when the fourth part
            // does not parse.
            Assert.Equal(255, ConvertUtils.Parse("1,2,3", new Color32()).a);
            Assert.Equal(255, ConvertUtils.Parse("1,2,3,x", new Color32()).a);
            Assert.Equal(new Vector3(1, 2, 3), ConvertUtils.StringToVector3("1,2,3"));
            var e = ConvertUtils.EulerStringToQuaternion("30,40,50").eulerAngles;
            // Rounded to three places because converting Euler angles to a quaternion and back
            // adds float error.
            Assert.Equal(new[] { 30f, 40f, 50f }, new[] { (float)Math.Round(e.x, 3), (float)Math.Round(e.y, 3), (float)Math.Round(e.z, 3) });
            // 1572864 bytes is 1.5 × 1048576, so the unit is MB with one decimal. The time form
            // truncates 59.9 seconds to 00:59.
            Assert.Equal("1.5 MB", ConvertUtils.ReadableBytes(1572864));
            Assert.Equal("00:59", ConvertUtils.ReadableTime(59.9f));
            // Spaces become + and & becomes %26, and the reverse mapping restores the text.
            Assert.Equal("a+b%26c", ConvertUtils.EscapeURL("a b&c"));
            Assert.Equal("a b&c", ConvertUtils.UnEscapeURL("a+b%26c"));
        }

        /// <summary>
        /// The archive holds a directory entry, a nested file, an entry whose path climbs out with
        /// .., and a second folder. Only the files that stay inside the extraction folder may
        /// appear.
        /// </summary>
        [Fact]
        public void FileUtilsUnzipsStripsAndUpdates()
        {
            var zip = new MemoryStream();
            using (var zos = new ZipOutputStream(zip) { Password = "pw" })
            {
                foreach (var name in new[] { "sub/", "sub/a.txt", "../evil.txt", "deep/b.txt" })
                {
                    zos.PutNextEntry(new ZipEntry(name));
                    var data = Encoding.UTF8.GetBytes("content of " + name);
                    zos.Write(data, 0, data.Length);
                }
            }
            // A fresh id per run keeps extractions from earlier runs out of the way.
            string id = "zip" + Guid.NewGuid().ToString("N");
            Assert.True(FileUtils.SaveZipToStorage(id, zip.ToArray(), "pw"));
            string root = App.GetStoragePath() + "/" + id;
            Assert.Equal("content of sub/a.txt", File.ReadAllText(Path.Combine(root, "sub/a.txt")));
            Assert.Equal("content of deep/b.txt", File.ReadAllText(Path.Combine(root, "deep/b.txt")));
            Assert.False(File.Exists(Path.Combine(App.GetStoragePath(), "evil.txt")));
            // A wrong password makes extraction report false.
            Assert.False(FileUtils.SaveZipToStorage(id, zip.ToArray(), "wrong"));

            // 239, 187, 191 is the UTF-8 byte order mark, and the string overload strips the
            // U+FEFF character.
            Assert.Equal(new byte[] { 1, 2 }, FileUtils.StripBOM(new byte[] { 239, 187, 191, 1, 2 }, "f"));
            Assert.Equal("x", FileUtils.StripBOM("\uFEFFx", "f"));

            // The trailing slash matters because the checks below join dir and the file name by
            // plain concatenation. The folder does not exist yet, so the first UpdateFile must
            // create it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            string src = Path.GetTempFileName();
            File.WriteAllText(src, "v1");
            Assert.True(FileUtils.UpdateFile(dir, "f.txt", src));
            Assert.Equal("v1", File.ReadAllText(dir + "f.txt"));
            File.WriteAllText(dir + "f.txt", "newer");
            // With the source now an hour older than the copy, UpdateFile still returns true but
            // leaves the newer destination unchanged. A missing source returns false.
            File.SetLastWriteTime(src, DateTime.Now.AddHours(-1));
            Assert.True(FileUtils.UpdateFile(dir, "f.txt", src));
            Assert.Equal("newer", File.ReadAllText(dir + "f.txt"));
            Assert.False(FileUtils.UpdateFile(dir, "g.txt", src + ".missing"));
        }

        [Fact]
        public void JsonAndXmlRoundTrips()
        {
            var save = new Save { name = "hero", level = 3, items = new List<int> { 1, 2 } };
            // The JSON round trip goes through text, bytes, arrays and the readable form; empty
            // bytes give null rather than throwing.
            var back = JsonUtils.FromString<Save>(JsonUtils.ToString(save));
            Assert.Equal(("hero", 3, 2), (back.name, back.level, back.items[1]));
            Assert.Equal("hero", JsonUtils.FromBytes<Save>(JsonUtils.ToBytes(save)).name);
            Assert.Null(JsonUtils.FromBytes<Save>(new byte[0]));
            Assert.Equal(new[] { 4, 5 }, JsonUtils.ArrayFromBytes<int>(JsonUtils.ArrayToBytes(new[] { 4, 5 })));
            // Arrays are wrapped in an object with an array member, as the exact text shows.
            Assert.Equal("{\"array\":[4,5]}", JsonUtils.ArrayToString(new[] { 4, 5 }, false));
            Assert.Equal(3, ((Save)JsonUtils.FromString(JsonUtils.ToReadableString(save), typeof(Save))).level);
            // XML uses root as the element name and starts directly with <, with no byte order
            // mark before it.
            string xml = XmlUtils.ToString(save, false);
            Assert.Contains("<root><name>hero</name><level>3</level>", xml);
            Assert.Equal('<', xml[0]);
            // A second serialization must give the same text without loading another assembly,
            // which creating a new XmlSerializer for each call can do.
            int assemblies = AppDomain.CurrentDomain.GetAssemblies().Length;
            Assert.Equal(xml, XmlUtils.ToString(save, false));
            Assert.Equal(assemblies, AppDomain.CurrentDomain.GetAssemblies().Length);
        }

        [Fact]
        public void ObjectCachesReuseFreedSlots()
        {
            // Removed slots are reused: after a is removed, the next Add returns a's index.
            // Removing twice fails. Get returns null for a freed slot, for an index never used,
            // and for a slot holding a different type than the one asked for.
            var cache = new ObjectCache();
            int a = cache.Add("a"), b = cache.Add("b");
            Assert.True(cache.Remove(a));
            Assert.False(cache.Remove(a));
            Assert.Null(cache.Get(a));
            Assert.Equal(a, cache.Add("c"));
            Assert.Null(cache.Get<Save>(b));
            Assert.Null(cache.Get(99));

            // Cache indexes start above zero. Once a cache is destroyed, adding to it gives null
            // and removing from it gives false.
            int idx = ObjectCaches.CreateCache();
            Assert.True(idx > 0);
            int slot = (int)ObjectCaches.AddObject(idx, "x");
            Assert.Equal("x", ObjectCaches.GetObject<string>(idx, slot));
            Assert.True(ObjectCaches.DestroyCache(idx));
            Assert.Null(ObjectCaches.AddObject(idx, "y"));
            Assert.False(ObjectCaches.RemoveObject(idx, slot));
            int shared = ObjectCaches.AddSharedObject("s");
            Assert.Equal("s", ObjectCaches.GetSharedObject<string>(shared));
            Assert.True(ObjectCaches.RemoveSharedObject(shared));
        }

        [Fact]
        public void PropertiesValidateAndRaiseEvents()
        {
            // Asking for property 3 grows the set to four properties. The validator caps values at
            // 100, so AddValue(3, 150) stores 100. SetValue(3, 120) returns 120, yet the stored
            // value stays 100, and since nothing changed no second pair of events is raised. The
            // property's own handler runs before the owner's.
            var props = new Properties(2);
            var seen = new List<string>();
            props.PropertyChanged = (id, o, n) => seen.Add($"owner {id}:{o}->{n}");
            var hp = props.GetProperty(3);
            hp.ValueChanged = (id, o, n) => seen.Add($"prop {id}:{o}->{n}");
            hp.SetValidator((old, want) => Math.Min(want, 100));
            Assert.Equal(4, props.count);
            Assert.Equal(100, props.AddValue(3, 150));
            Assert.Equal(120, props.SetValue(3, 120));
            Assert.Equal(100, props.GetValue(3));
            Assert.Equal(new[] { "prop 3:0->100", "owner 3:0->100" }, seen);
        }

        [Fact]
        public void DynamicDataSortHelperAndRefCounting()
        {
            // Parameters are kept per type, and a missing string parameter reads as null.
            var data = new DynamicData();
            data.intParams.setParam("a", 3);
            Assert.Equal(3, data.intParams.getParam("a"));
            Assert.Null(data.strParams.getParam("none"));

            // SortHelper.Comparer takes objects, so the comparer unboxes to int; each of the three
            // entry points returns the sorted items.
            SortHelper.Comparer byValue = (x, y) => ((int)x).CompareTo((int)y);
            Assert.Equal(new object[] { 1, 2, 3 }, SortHelper.SortList(new List<object> { 3, 1, 2 }, byValue));
            Assert.Equal(new[] { 1, 2, 3 }, (int[])SortHelper.SortArray(new[] { 2, 3, 1 }, byValue));
            Assert.Equal(new object[] { 1, 2 }, SortHelper.SortArrayList(new ArrayList { 2, 1 }, byValue).ToArray());

            // From its initial reference, one retain followed by one release keeps the object
            // alive. The next release fires the callback, and a further release does not fire it
            // again. Each new instance gets a larger id.
            var counted = new RefCountedInner();
            int released = 0;
            counted._onReleaseCb = () => released++;
            counted.retain();
            counted.release();
            Assert.Equal(0, released);
            counted.release();
            counted.release();
            Assert.Equal(1, released);
            Assert.True(new RefCountedInner().id > counted.id);
        }

        /// <summary>
        /// Jobs wait in a queue for frames to run, and job a spans two frames around its yield. The
        /// throwing job is logged and skipped, then b runs.
        /// </summary>
        [Fact]
        public void JobExecutorRunsJobsOneAtATimeAndMarshalsInvokes()
        {
            var host = new GameObject("jobs").AddComponent<Host>();
            var exec = new JobExecutor(host);
            var log = new List<string>();
            IEnumerator Job(string n)
            {
                log.Add(n + " start");
                yield return null;
                log.Add(n + " end");
            }
            exec.CreateJob(Job("a"));
            // A job that throws is logged, and the jobs behind it still run.
            exec.CreateJob(() => throw new InvalidOperationException("job"));
            exec.CreateJob(() => log.Add("b"));
            Assert.Empty(log);
            // Six frames are enough for a, the throwing job and b to finish in order.
            EngineLoop.Run(6);
            Assert.Equal(new[] { "a start", "a end", "b" }, log);

            // Invoke from another thread only queues the action. Nothing runs until the main
            // thread's next frame, which then runs progress and finished and skips the one that
            // throws.
            var worker = new Thread(() =>
            {
                exec.Invoke(() => log.Add("progress"));
                exec.Invoke(() => throw new InvalidOperationException("invoke"));
                exec.Invoke(() => log.Add("finished"));
            });
            worker.Start();
            worker.Join();
            Assert.Equal(3, log.Count);
            EngineLoop.Frame();
            Assert.Equal(new[] { "progress", "finished" }, log.GetRange(3, 2));
            // On the main thread Invoke runs at once, so log[5] is set with no frame pumped.
            exec.Invoke(() => log.Add("main"));
            Assert.Equal("main", log[5]);
        }

        [Fact]
        public void AsyncRequestsEndTheWaitWhenSet()
        {
            var host = new GameObject("async").AddComponent<Host>();
            var future = new Future();
            var request = new Request<string>();
            var objWait = new WaitForObject();
            var results = new List<object>();
            // Runs the wait as a nested coroutine, then records what it ended with in Current.
            IEnumerator Wait(IEnumerator e)
            {
                yield return e;
                results.Add(e.Current);
            }
            host.StartCoroutine(Wait(future));
            host.StartCoroutine(Wait(request));
            host.StartCoroutine(Wait(objWait));
            // A WaitForObject built with its object is already complete, so ready is recorded
            // during StartCoroutine itself.
            host.StartCoroutine(Wait(new WaitForObject("ready")));
            Assert.Equal(new object[] { "ready" }, results);
            // Three frames pass with nothing set, showing the other waits stay pending. One frame
            // after they are set, all three finish in start order, each reporting its state,
            // context or object.
            EngineLoop.Run(3);
            future.SetState(true);
            request.SetContext("done", null);
            objWait.SetContext(7);
            EngineLoop.Frame();
            Assert.Equal(new object[] { "ready", true, "done", 7 }, results);

            string file = Path.GetTempFileName();
            File.WriteAllText(file, "served");
            // HttpRequest reads file URIs too; a missing file ends with error set instead of text.
            var http = new HttpRequest(new Uri(file).AbsoluteUri);
            var missing = new HttpRequest(new Uri(file + ".none").AbsoluteUri);
            host.StartCoroutine(Wait(http));
            host.StartCoroutine(Wait(missing));
            Assert.True(Until(() => results.Count == 6));
            Assert.Equal("served", http.text);
            Assert.NotNull(missing.error);
        }

        [Fact]
        public void LanguageTextsByIndex()
        {
            // Text index 2 is looked up in the current language, so switching to zh returns a
            // different, known string.
            Language.setLanguage("en");
            string en = Language.getText(2);
            Language.setLanguage("zh");
            Assert.NotEqual(en, Language.getText(2));
            Assert.Equal("版本更新需要下载资源{0}M", Language.getText(2));
        }
    }
}
