/*
 * Static helpers for a Unity game: saving and loading objects as encoded JSON files under the
 * persistent data folder, opening a prefilled mail draft, formatting seconds as clock text,
 * parsing hex colours and counting C# source lines. SaveData serializes with LitJson and passes
 * the text through RalraRix.AES.AESEncrypt256, and LoadData reverses this with AESDecrypt256 using
 * the same constant, so loaded files must be in the form SaveData writes. When a file can't be
 * read or is empty, LoadData writes a default T and returns a new one. Every file path is the file
 * name appended to the shared _basePath.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Globalization;
using System.IO;
using LitJson;

using UnityEngine.Purchasing;
namespace Custom {
    public class Utils {
        public static string _basePath = Application.persistentDataPath + "/";

        public static byte[] LoadFile(string fileName) {
            return File.ReadAllBytes(_basePath + fileName);
        }

        /// <summary>
        /// Returns true only when the file name plus ".json" can be read and holds text; any read
        /// exception, including a missing file, yields false.
        /// </summary>
        public static bool ExsistsFile(string fileName) {
            string txt = string.Empty;
            try {
                txt = File.ReadAllText(_basePath + fileName + ".json");
            } catch  {
                return false;
            }

            if (string.IsNullOrEmpty(txt)) return false;
            return true;
        }
     
        /// <summary>
        /// T needs a public parameterless constructor; on the fallback path the instance saved to
        /// disk and the one returned are separate objects.
        /// </summary>
        public static T LoadData<T>(string fileName) where T : new() {
            string txt = string.Empty;
            try {
                txt = File.ReadAllText(_basePath + fileName);
            } catch  {
                SaveData(new T(), fileName);
                return new T();
            }

            if (string.IsNullOrEmpty(txt)) {
                SaveData(new T(), fileName);
                return new T();
            }

            txt = RalraRix.AES.AESDecrypt256(txt, "REPLACE_WITH_32_CHAR_SECRET_KEY!");
            JsonData jd = JsonMapper.ToObject(txt);
            return JsonMapper.ToObject<T>(jd.ToJson());
        }
        
        public static void SaveData<T>(T data, string fileName) {
            // A null object or empty name logs an error and writes nothing; otherwise an existing
            // file is overwritten.
            if (data == null || string.IsNullOrEmpty(fileName)) {
                Debug.LogError("data or file is empty!");
                return;
            }

            var jd = (JsonData)JsonMapper.ToJson(data);
            var path = _basePath + fileName;

            var fileDataString = RalraRix.AES.AESEncrypt256(jd.ToString(), "REPLACE_WITH_32_CHAR_SECRET_KEY!");
            File.WriteAllText(path, fileDataString);
        }

        public static void OpenMail() {
            string email = "email@gmail.com";
            string subject = ReplaceEscapeURL("subject");
            string content = ReplaceEscapeURL("content");
            Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + content);
        }

        public static string ReplaceEscapeURL(string url) {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

        /// <summary>
        /// Example: 3725 gives s=5, m=62, i=2, h=1, so "01:02:05"; hours are not capped at 24.
        /// </summary>
        public static string GetTimeFromSeconds_HHMMSS(int seconds) {
            int s = seconds % 60;
            int m = seconds / 60;
            int i = m % 60;
            int h = m / 60;

            return string.Format("{0:D2}:{1:D2}:{2:D2}", h, i, s);
        }

        /// <summary>
        /// Hours are dropped: 3725 seconds gives "02:05".
        /// </summary>
        public static string GetTimeFromSeconds_MMSS(int seconds) {
            int s = seconds % 60;
            int m = seconds / 60;
            int i = m % 60;

            return string.Format("{0:D2}:{1:D2}", i, s);
        }
        
        /// <summary>
        /// Strips '#', '[' and ']' first; six digits read as RRGGBB, three as RGB with each digit
        /// doubled ("f80" gives ff, 88, 00); other lengths give opaque black, and non-hex digits
        /// make uint.Parse throw.
        /// </summary>
        public static Color HexToColor(string hexColor) {
            if(hexColor.Contains("#")) hexColor = hexColor.Replace("#", string.Empty);
            if(hexColor.Contains("[")) hexColor = hexColor.Replace("[", string.Empty);
            if(hexColor.Contains("]")) hexColor = hexColor.Replace("]", string.Empty);

            uint r = 0;
            uint g = 0;
            uint b = 0;

            if(hexColor.Length == 6) {
                r = uint.Parse(hexColor.Substring(0, 2), NumberStyles.HexNumber);
                g = uint.Parse(hexColor.Substring(2, 2), NumberStyles.HexNumber);
                b = uint.Parse(hexColor.Substring(4, 2), NumberStyles.HexNumber);
            } else if(hexColor.Length == 3) {
                r = uint.Parse(hexColor[0].ToString() + hexColor[0].ToString(), NumberStyles.HexNumber);
                g = uint.Parse(hexColor[1].ToString() + hexColor[1].ToString(), NumberStyles.HexNumber);
                b = uint.Parse(hexColor[2].ToString() + hexColor[2].ToString(), NumberStyles.HexNumber);
            }

            return new Color((float)r / 255f, (float)g / 255f, (float)b / 255f, 1.0f);
        }

        /// <summary>
        /// Counts every line, blank ones included, of all .cs files found recursively under
        /// Assets\Scripts in the current directory, then logs the total.
        /// </summary>
        public static void CheckScriptsLineCount() {
            string folderPath = Directory.GetCurrentDirectory() + "\\Assets\\Scripts";

            DirectoryInfo dir = new DirectoryInfo(folderPath);
            FileInfo[] info = dir.GetFiles("*.cs", SearchOption.AllDirectories);

            Debug.Log("info : " + dir.FullName);
            Debug.Log("files count : " + info.Length);

            int num = 0;
            for(int i = 0; i < info.Length; i++) {
                using(StreamReader t = info[i].OpenText()) {
                    while(t.ReadLine() != null)
                        num++;
                }
            }

            Debug.Log("Script Line Count : " + num);
        }
    }
}
