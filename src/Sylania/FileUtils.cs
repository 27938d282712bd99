/*
 * Provides static file helpers for a Unity app: reading and writing text or bytes, stripping
 * byte-order marks, gathering files recursively, copying a file only when its source is newer, and
 * unpacking an in-memory zip archive. Failures are caught and reported as a null or false result
 * rather than thrown. Write helpers create the parent folder through DirectoryUtils before
 * writing. The storage-path variants build paths by plain concatenation with App.GetStoragePath().
 * Zip extraction checks every entry with IsInsideFolder before it touches the disk.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using IFix.Core;
using UnityEngine;

namespace Sylania {
    public static class FileUtils {
        public static string WithExt(string filename, string ext) {
            // A null name comes back as null; "a" with ".txt" becomes "a.txt", while "a.txt" is
            // returned unchanged.
            return filename == null || filename.EndsWith(ext) ?
                filename : filename + ext;
        }

        [IDTag(0)]
        public static string StripBOM(string text, string fn) {
            // A BOM decodes to the single character U+FEFF at index 0, so only that one character
            // is removed.
            if (string.IsNullOrEmpty(text) || text[0] != 0xFEFF) {
                return text;
            }

            return text.Substring(1);
        }

        [IDTag(1)]
        public static byte[] StripBOM(byte[] bytes, string fn) {
            // Checks for the three-byte UTF-8 BOM 239,187,191 (EF BB BF). A 10-byte input yields a
            // 7-byte copy, and an input of exactly those three bytes yields an empty array.
            if (bytes != null && bytes.Length > 2 && bytes[0] == 239 && bytes[1] == 187 && bytes[2] == 191) {
                byte[] stripped = new byte[bytes.Length - 3];
                Array.Copy(bytes, 3, stripped, 0, stripped.Length);
                bytes = stripped;
            }
            return bytes;
        }

        public static bool Exists(string path) {
            return File.Exists(path);
        }

        public static string ReadAllText(string path) {
            try {
                // Any exception is swallowed without logging, so callers get the same null for a
                // missing file as for a failed read.
                if (File.Exists(path)) {
                    return File.ReadAllText(path);
                }
            }
            catch (Exception) {
            }

            return null;
        }

        public static byte[] ReadAllBytes(string path) {
            try {
                if (File.Exists(path)) {
                    return File.ReadAllBytes(path);
                }
            }
            catch (Exception e) {
                Debug.LogError(e);
            }

            return null;
        }

        public static bool WriteAllBytes(string path, byte[] data) {
            if (data != null) {
                try {
                    // Null data returns false without touching the disk. The folder is created
                    // first so that writing into a new subfolder does not throw.
                    DirectoryUtils.CreateDirectoryForFile(path);
                    File.WriteAllBytes(path, data);
                    return true;
                }
                catch (Exception e) {
                    Debug.LogError(e);
                }
            }

            return false;
        }

        public static bool WriteAllText(string path, string text) {
            if (text != null) {
                try {
                    DirectoryUtils.CreateDirectoryForFile(path);
                    File.WriteAllText(path, text);
                    return true;
                }
                catch (Exception e) {
                    Debug.LogError(e);
                }
            }

            return false;
        }

        public static bool WriteBytesToStoragePath(string strFileName, byte[] data) {
            if (data != null) {
                try {
                    // The name is appended directly to the storage path, so it must carry its own
                    // leading separator if one is needed.
                    string path = App.GetStoragePath() + strFileName;
                    DirectoryUtils.CreateDirectoryForFile(path);
                    File.WriteAllBytes(path, data);
                    return true;
                }
                catch (Exception e) {
                    Debug.LogError(e);
                }
            }

            return false;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. A folder's own files are added before
        /// those of its subfolders, depth first. A path that is neither a file nor a folder adds
        /// nothing.
        /// </summary>
        public static void CollectFiles(string path, List<string> filelist) {
            if (!Directory.Exists(path)) {
                if (File.Exists(path)) {
                    filelist.Add(path);
                }
            }
            else {
                var files = Directory.GetFiles(path);
                foreach (var file in files) {
                    filelist.Add(file);
                }

                var directories = Directory.GetDirectories(path);
                foreach (var dst_dir in directories) {
                    CollectFiles(dst_dir, filelist);
                }
            }
        }

        public static bool UpdateFile(string dst_dir, string dst_filename, string src_filepath) {
            string fileName = dst_filename;
            // The folder and name are concatenated directly, so dst_dir needs a trailing
            // separator. The folder is created even when the source turns out to be missing.
            string dstPath = dst_dir + fileName;
            DirectoryUtils.CreateDirectory(dst_dir);
            if (!File.Exists(src_filepath)) {
                Debug.LogError(src_filepath + " not found. build it first.");
                return false;
            }
            if (File.Exists(dstPath)) {
                var srcInfo = new FileInfo(src_filepath);
                var dstInfo = new FileInfo(dstPath);
                // Equal timestamps count as up to date. A skip still returns true, so true means
                // the destination is current, not that a copy happened.
                if (srcInfo.LastWriteTime <= dstInfo.LastWriteTime) {
                    Debug.LogWarning("[SKIP] 目标文件比源文件更新，忽略本次更新: " + fileName);
                    return true;
                }
            }

            // Overwrites any older destination file.
            File.Copy(src_filepath, dstPath, true);
            Debug.Log("[UPDATE] " + fileName);
            return true;
        }

        /// <summary>
        /// 保存ZIP文件到存储
        /// </summary>
        public static bool SaveZipToStorage(string ZipID, byte[] ZipByte, string password) {
            bool success = true;
            FileStream fileStream = null;
            ZipInputStream zipInputStream = null;
            ZipEntry zipEntry = null;

            // The archive is unpacked into a folder named by ZipID under storage. This folder is
            // created outside the try block, so a failure here throws to the caller instead of
            // returning false.
            ZipID = App.GetStoragePath() + "/" + ZipID;
            Debug.Log(ZipID);
            if (!Directory.Exists(ZipID)) {
                Directory.CreateDirectory(ZipID);
            }

            try {
                Stream baseInputStream = new MemoryStream(ZipByte);
                zipInputStream = new ZipInputStream(baseInputStream);
                //设置解压密码
                if (!string.IsNullOrEmpty(password)) {
                    zipInputStream.Password = password;
                }
                // The assignment keeps the last entry in zipEntry so that the finally block can
                // clear it.
                while ((zipEntry = zipInputStream.GetNextEntry()) != null) {
                    if (string.IsNullOrEmpty(zipEntry.Name)) {
                        continue;
                    }
                    string path = Path.Combine(ZipID, zipEntry.Name);
                    // Backslashes become forward slashes so the trailing "/" directory test below
                    // works for archives written with either separator style.
                    path = path.Replace('\\', '/');
                    // Rejects entries that resolve outside the target folder, such as "../x", and
                    // skips them with a warning.
                    if (!IsInsideFolder(ZipID, path)) {
                        Debug.LogWarning("[SKIP] " + zipEntry.Name);
                        continue;
                    }
                    if (path.EndsWith("/")) { // for directories...
                        Directory.CreateDirectory(path);
                        continue;
                    }

                    // An archive need not hold an entry for each folder.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    fileStream = File.Create(path);
                    // Copies the entry in 2048-byte chunks until Read returns 0 at the end of the
                    // entry.
                    int size = 2048;
                    byte[] data = new byte[size];
                    while (true) {
                        size = zipInputStream.Read(data, 0, data.Length);
                        if (size > 0) {
                            fileStream.Write(data, 0, size);
                        }
                        else {
                            break;
                        }
                    }
                    fileStream.Close();
                    // Clearing the reference keeps the finally block from closing this stream a
                    // second time.
                    fileStream = null;
                }
            }
            catch (Exception ex) {
                // Files extracted before the failure are left on disk; only the result reports
                // false.
                Debug.Log(ex.ToString());
                success = false;
            }
            finally {
                if (fileStream != null) {
                    fileStream.Close();
                    fileStream.Dispose();
                }
                if (zipInputStream != null) {
                    zipInputStream.Close();
                    zipInputStream.Dispose();
                }
                if (zipEntry != null) {
                    zipEntry = null;
                }
                GC.Collect();
                GC.Collect(1);
            }
            return success;
        }

        private static bool IsInsideFolder(string root, string path) {
            // The separator is appended so that a root of "/data/abc" does not accept
            // "/data/abc2/x". The comparison is ordinal and therefore case-sensitive.
            string rootFull = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(rootFull, StringComparison.Ordinal);
        }

        public static byte[] ReadBytesFromStorage(string strFileName) {
            // Goes through ReadAllBytes, so a missing or unreadable file yields null and only read
            // errors are logged.
            return ReadAllBytes(App.GetStoragePath() + strFileName);
        }

        public static string ReadTextFromStorage(string strFileName) {
            // Goes through ReadAllText, so any failure yields null without logging.
            return ReadAllText(App.GetStoragePath() + strFileName);
        }
    }
}
