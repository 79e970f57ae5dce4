using System;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Avatar
{
    /// <summary>    
    /// INI操作类    
    /// </summary>    
    public abstract class IniHelper
    {
        /// <summary>
        /// Every read and write goes to this one path. Only the write methods create the Data
        /// folder; reads never do.
        /// </summary>
        public static string file = AppDomain.CurrentDomain.BaseDirectory + "Data/Config.ini";

        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="section">节点名称[如[TypeName]</param>
        /// <param name="key">键</param>
        /// <param name="val">值</param>
        /// <param name="filePath">文件路径</param>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="def">值</param>
        /// <param name="retVal">stringbulider对象</param>
        /// <param name="size">字节大小</param>
        /// <param name="filePath">文件路径</param>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 返回Byte数组
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="def">值</param>
        /// <param name="retVal">Byte数组</param>
        /// <param name="size">字节大小</param>
        /// <param name="filePath">文件路径</param>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, Byte[] retVal, int size, string filePath);

        /// <summary>
        /// 自动创建文件路径
        /// </summary>
        private static void AutoCreatePath()
        {
            // Creates Data under the base directory if it is missing, so writes have a folder to
            // put the file in.
            string path = AppDomain.CurrentDomain.BaseDirectory + "Data";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /*********用户自定义封装ini文件类函数***************/

        /// <summary>
        /// 获取String类型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="defValue">值</param>
        public static string GetString(string section, string key, string defValue = "")
        {
            // The buffer and size are both 255, so longer values come back cut short. An empty
            // default is passed to the API, so a missing key and an empty value both return
            // defValue.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, file);
            return temp.ToString().Length > 0 ? temp.ToString() : defValue;
        }

        /// <summary>
        /// 获取布尔型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="defValue">值</param>
        public static bool GetBoolean(string section, string key, bool defValue = false)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, file);
            // Only "TRUE" in any letter case gives true; other non-empty text such as "1" or "yes"
            // gives false. WriteBoolean writes "True", which reads back as true.
            if (temp.ToString().Length == 0) { return defValue; }
            else if (temp.ToString().ToUpper() == "TRUE") return true; else return false;
        }

        /// <summary>
        /// 获取整型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="defValue">值</param>
        public static int GetInt(string section, string key, int defValue = -1)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, file);
            // Text that is not a number throws from Convert.ToInt32 instead of falling back to
            // defValue.
            return temp.ToString().Length > 0 ? Convert.ToInt32(temp.ToString()) : defValue;
        }

        /// <summary>
        /// 获取Single类型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="defValue">值</param>
        public static float GetFloat(string section, string key, int defValue = -1)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, file);
            // Parsing uses the current culture's number format, so the decimal separator must
            // match it.
            return temp.ToString().Length > 0 ? Convert.ToSingle(temp.ToString()) : defValue;
        }

        /// <summary>
        /// 写入String类型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public static void WriteString(string section, string key, string value)
        {
            AutoCreatePath();
            WritePrivateProfileString(section, key, value, file);
        }

        /// <summary>
        /// 写入布尔型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public static void WriteBoolean(string section, string key, bool value)
        {
            AutoCreatePath();
            WritePrivateProfileString(section, key, value.ToString(), file);
        }

        /// <summary>
        /// 写入整型
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public static void WriteInt(string section, string key, int value)
        {
            AutoCreatePath();
            WritePrivateProfileString(section, key, value.ToString(), file);
        }

        /// <summary>
        /// 删除所有节点
        /// </summary>
        public static void ClearAllSection()
        {
            AutoCreatePath();
            // Empties the file rather than deleting it, which drops every section and key.
            File.WriteAllText(file, string.Empty);
        }

        /// <summary>
        /// 删除Section节点
        /// </summary>
        /// <param name="section">节点名称</param>
        public static void ClearSection(string section)
        {
            // A null key makes WritePrivateProfileString remove the whole section.
            WriteString(section, null, null);
        }

        /// <summary>
        /// 删除Key键
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        public static void DeleteKey(string section, string key)
        {
            // A null value removes only this key from the section.
            WriteString(section, key, null);
        }

    }
}
