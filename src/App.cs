/*
 * Build-wide constants: COMPILE picks which DownUrl element CheckNewVersion reads, and VERSION and
 * UPDATER_VERSION are compared against server versions.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace Avatar
{
    public class App
    {
        //编译说明
        public const int COMPILE = 2;// 0：试用版； 1:本地用户版；2：网络版（发布时测试） ;
        public const string VERSION = "2019.07.04";     //软件版本
        public const string UPDATER_VERSION = "2019.07.11";     //更新器软件版本
        public const string COMPILE0 = "试用版";
        public const string COMPILE1 = "单机版";
        public const string COMPILE2 = "网络版";
    }
}
