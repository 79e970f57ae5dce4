/*
 * Checks a server XML manifest for newer versions and downloads files with progress display.
 * CheckNewVersion fills Server's static fields, using CompareVersion against App's constants;
 * DownloadFile streams one URL to a local path, updating an optional bar and label.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

namespace Avatar
{
    /// <summary>
    /// CheckNewVersion only sets the two flags to true, never back to false.
    /// </summary>
    public struct Server
    {
        public static string SoftDownUrl;  //服务器端的下载路径
        public static string SoftVerson;   //服务器端的软件版本
        public static string SoftChanges;  //服务器更新程序的改进日志
        public static string UpdaterVerson;  //服务器端的更新器的版本
        public static string UpdaterDownUrl;    //服务器端的下载路径
        public static bool IsNewSoft = false;   //是否有新版软件
        public static bool IsNewUpdater = false;    //是否有新版

    }
    public class UpdateHelper
    {
        public const string URL_UPDATE_XML = "http://updates.example/Updater/Updater/UpdaterTest.xml";//在生产环境中请正确更改此处
        public const string URL_DOWN_UPDATER = "http://updates.example/Updater/Updater/Updater.exe";//在生产环境中请正确更改此处
        /// <summary>
        /// Expects a root Updater element with Soft children carrying a Name attribute and Verson,
        /// Changes and DownUrl elements; any exception, such as a missing root or element, returns
        /// false with Server possibly half filled.
        /// </summary>
        public static bool CheckNewVersion(string softName)
        {
            try
            {
                WebClient wc = new WebClient();
                Stream stream = wc.OpenRead(URL_UPDATE_XML);
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                stream.Close();
                wc.Dispose();
                XmlNode root = doc.SelectSingleNode("Updater");

                foreach (XmlNode xn in root)
                {

                    if (xn.Name == "Soft" && xn.Attributes["Name"].Value == softName)
                    {
                        Server.SoftVerson = xn["Verson"].InnerText;
                        Server.SoftChanges = xn["Changes"].InnerText;
                        // The element name depends on the build: with COMPILE 2 this reads
                        // DownUrl2.
                        Server.SoftDownUrl = xn["DownUrl" + App.COMPILE.ToString()].InnerText;
                        if (CompareVersion(Server.SoftVerson, App.VERSION) > 0)
                            Server.IsNewSoft = true;
                    }
                    // Not an else branch, so a softName of Updater fills both sets of fields from
                    // the same node.
                    if (xn.Name == "Soft" && xn.Attributes["Name"].Value == "Updater")
                    {
                        Server.UpdaterVerson = xn["Verson"].InnerText;
                        Server.UpdaterDownUrl = xn["DownUrl"].InnerText;
                        if (CompareVersion(Server.UpdaterVerson, App.UPDATER_VERSION) > 0)
                            Server.IsNewUpdater = true;
                    }


                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }



        }



        /// <summary>
        /// 比较版本号大小，srvVer服务器更新版本更新的版本，curVer当前客户端版本
        /// </summary>
        /// <param name="srvVer"></param>
        /// <param name="curVer"></param>
        private static long CompareVersion(string srvVer, string curVer)
        {
            try
            {
                int n1 = srvVer.Trim().Length;
                int n2 = curVer.Trim().Length;
                int maxLen = 0;
                if (n1 > n2)
                    maxLen = n1;
                else
                    maxLen = n2;
                // Dots are removed and both strings right-padded with zeros to the longer trimmed
                // length, then compared as integers: 1.5 vs 1.4.2 gives maxLen 5, 15000 minus
                // 14200, so 800, meaning newer.
                srvVer = srvVer.Trim().Replace(".", "").PadRight(maxLen, '0');
                curVer = curVer.Trim().Replace(".", "").PadRight(maxLen, '0');

                return Convert.ToInt64(srvVer) - Convert.ToInt64(curVer);

            }
            catch (Exception ex)
            {
                MB.Info(ex.Message);
                // A non-numeric version sends its message to MB.Info and counts as equal, so no
                // update is flagged.
                return 0;
            }
        }

        /// <summary>
        /// saveDir is the full file path. Reads 1024-byte blocks; returns true only if the stream
        /// ends with at least ContentLength bytes, false on any exception.
        /// </summary>
        public static bool DownloadFile(string downUrl, string saveDir,ProgressBar progressBar=null,Label lblMsg=null)
        {
            float percent = 0;
            HttpWebResponse response = null;
            Stream responseStream = null, fileStream = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(downUrl);
                response = (HttpWebResponse)request.GetResponse();
                long totalBytes = response.ContentLength;
                // An unknown length (-1) or one past int range leaves the bar's maximum unchanged;
                // the loop then never sets a value above it.
                if (progressBar != null && totalBytes > 0 && totalBytes <= int.MaxValue)
                {
                    progressBar.Maximum = (int)totalBytes;//设置进度条的最大值
                }
                responseStream = response.GetResponseStream();//得到响应流
                // Truncates before any data arrives, so a failed download leaves a partial file.
                fileStream = new FileStream(saveDir, FileMode.Create);

                long totalDownloadedByte = 0;
                byte[] buffer = new byte[1024];
                int readSize = responseStream.Read(buffer, 0, buffer.Length);
                while (readSize > 0)
                {
                    totalDownloadedByte = readSize + totalDownloadedByte;
                    // The download runs on the caller's thread; DoEvents lets the form repaint and
                    // handle clicks between blocks.
                    Application.DoEvents();
                    fileStream.Write(buffer, 0, readSize);
                    if (progressBar != null && totalDownloadedByte <= progressBar.Maximum)
                    {
                        progressBar.Value = (int)totalDownloadedByte;//设置进度条的值
                    }
                    readSize = responseStream.Read(buffer, 0, buffer.Length);

                    // E.g. 512 of 2048 bytes gives 25.00 in the label.
                    percent = (float)totalDownloadedByte / totalBytes * 100;
                    if (lblMsg!=null)
                        lblMsg.Text = "当前下载进度：" + percent.ToString("n") + "%";
                    Application.DoEvents(); //必须加注这句代码，否则lblMsg将因为循环执行太快而来不及显示信息
                }
                // A connection closed early ends the loop normally, so this check turns a short
                // file into a failure.
                if (totalDownloadedByte < totalBytes)
                    throw new IOException("连接中断，文件没有下载完整");
                fileStream.Close();
                responseStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Only callers that pass a label get the error message box.
                if (lblMsg != null)
                    MB.Error("下载发生错误，请尝试重新升级或联系客服。\n错误原因：" + ex.Message);
                return false;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
                if (responseStream != null)
                    responseStream.Close();
                if (response != null)
                    response.Close();
            }


        }



    }
}
