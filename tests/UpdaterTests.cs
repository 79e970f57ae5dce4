/*
 * xUnit tests that run the updater assembly as its own process, or call UpdateHelper and IniHelper
 * directly, against a throwaway loopback HTTP server. Each server answers every request with one
 * fixed body and records each request's raw URL, so a test can check both what was fetched and
 * whether anything was fetched at all. Files go into fresh random temp directories, and the test
 * expects them to be replaced, created or left absent.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CSharp;
using Xunit;

namespace Avatar.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// Every call makes a new randomly named directory; nothing here deletes it.
        /// </summary>
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // 本机的 HttpListener 代替更新服务器，记下收到的请求
        private static HttpListener Serve(byte[] body, List<string> requests, out int port)
        {
            // Binding to port 0 lets the OS choose a free port, which is then released so
            // HttpListener can claim it.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            // The loop answers every request with the same body; the lock is there because the
            // test thread reads the list. Disposing the listener makes GetContext throw, and the
            // empty catch ends the loop.
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        lock (requests)
                            requests.Add(c.Request.RawUrl);
                        c.Response.ContentLength64 = body.Length;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            return listener;
        }

        /// <summary>
        /// Starts the updater's own assembly as an executable; the quotes keep a path with spaces
        /// as one argument.
        /// </summary>
        private static Process StartUpdater(string arg)
        {
            string exe = typeof(UpdateHelper).Assembly.Location;
            return Process.Start(new ProcessStartInfo(exe, "\"" + arg + "\"") { UseShellExecute = false });
        }

        [Fact]
        public void UpdateDownloadsNewVersionAndRestartsIt()
        {
            string dir = TempDir();
            // 新版软件：运行时在自己旁边留下 ran.txt
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(TempDir(), "Soft.exe") };
            // The program is built in a separate temp directory, so ran.txt can only appear in dir
            // if the downloaded copy at target was the one that ran.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"ran.txt\", \"\"); } }");
            Assert.Empty(built.Errors);
            byte[] soft = File.ReadAllBytes(options.OutputAssembly);
            string target = Path.Combine(dir, "Soft.exe");
            // The target starts as the text "old", so the later byte comparison proves it was
            // overwritten.
            File.WriteAllText(target, "old");

            var requests = new List<string>();
            // The updater argument is "target,url"; Serve returns an HttpListener, so it is cast
            // to IDisposable for the using block.
            using (Serve(soft, requests, out int port) as IDisposable)
            using (Process p = StartUpdater(target + ",http://127.0.0.1:" + port + "/Soft.exe"))
            {
                Assert.True(p.WaitForExit(60000), "更新器没有自行退出");
            }
            Assert.Equal(soft, File.ReadAllBytes(target));
            // Polls for up to 100 × 200 ms = 20 s, because the restarted program writes ran.txt on
            // its own schedule.
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(dir, "ran.txt")); i++)
                Thread.Sleep(200);
            Assert.True(File.Exists(Path.Combine(dir, "ran.txt")), "新版软件没有运行");
        }

        [Theory]
        [InlineData(",http://127.0.0.1:{0}/Soft.exe")]
        [InlineData("Soft.exe")]
        public void StartWithoutTargetDownloadsNothing(string arg)
        {
            var requests = new List<string>();
            using (Serve(new byte[] { 1 }, requests, out int port) as IDisposable)
            using (Process p = StartUpdater(string.Format(arg, port)))
            {
                // A process still alive after 6 s counts as its window being open; it is then
                // killed.
                Thread.Sleep(6000);
                Assert.False(p.HasExited, "窗口没有打开");
                p.Kill();
            }
            Assert.Empty(requests);
        }

        [Fact]
        public void CheckNewVersionReadsUpdateXml()
        {
            // The test expects the Demo entry's DownUrl2 to be chosen, the newer date to count as
            // a new version, and an updater version equal to App.UPDATER_VERSION to count as not
            // new.
            string xml = "<Updater><Soft Name=\"Demo\"><Verson>2019.08.01</Verson><Changes>修正下载</Changes>"
                + "<DownUrl1>http://updates.example/1.exe</DownUrl1><DownUrl2>http://updates.example/2.exe</DownUrl2></Soft>"
                + "<Soft Name=\"Updater\"><Verson>" + App.UPDATER_VERSION + "</Verson><DownUrl>http://updates.example/u.exe</DownUrl></Soft></Updater>";
            var requests = new List<string>();
            IWebProxy old = WebRequest.DefaultWebProxy;
            try
            {
                using (Serve(Encoding.UTF8.GetBytes(xml), requests, out int port) as IDisposable)
                {
                    // Routing every request through the local server as a proxy means the request
                    // line carries the full URL, which is why requests is compared with
                    // URL_UPDATE_XML itself.
                    WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
                    Assert.True(UpdateHelper.CheckNewVersion("Demo"));
                }
                Assert.Equal(new[] { UpdateHelper.URL_UPDATE_XML }, requests);
                Assert.Equal("2019.08.01", Server.SoftVerson);
                Assert.Equal("修正下载", Server.SoftChanges);
                Assert.Equal("http://updates.example/2.exe", Server.SoftDownUrl);
                Assert.Equal("http://updates.example/u.exe", Server.UpdaterDownUrl);
                Assert.True(Server.IsNewSoft);
                Assert.False(Server.IsNewUpdater);
                // 服务器已关闭
                Assert.False(UpdateHelper.CheckNewVersion("Demo"));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the proxy pointing at a
                // closed port.
                WebRequest.DefaultWebProxy = old;
            }
        }

        [Fact]
        public async Task FailedDownloadWithoutLabelReturnsFalseSilently()
        {
            string path = Path.Combine(TempDir(), "Soft.exe");
            // Nothing is expected to listen on loopback port 1. The call runs on a task and races
            // a 30 s delay, so a blocking dialog fails the test instead of hanging it.
            Task<bool> down = Task.Run(() => UpdateHelper.DownloadFile("http://127.0.0.1:1/Soft.exe", path));
            // 弹出对话框会一直等待
            Assert.Same(down, await Task.WhenAny(down, Task.Delay(30000)));
            Assert.False(await down);
            Assert.False(File.Exists(path));

            // 连接在文件下载完之前断开
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            // The fake server promises 100 bytes but sends 4 ("half") and closes, so the download
            // must report failure.
            tcp.Start();
            Task cut = Task.Run(() =>
            {
                using (Socket s = tcp.AcceptSocket())
                {
                    s.Receive(new byte[4096]);
                    s.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100\r\n\r\nhalf"));
                }
            });
            Assert.False(UpdateHelper.DownloadFile("http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/Soft.exe", path));
            await cut;
            tcp.Stop();
        }

        [Fact]
        public void IniSettingsWriteReadAndClear()
        {
            // IniHelper.file is static, so setting it redirects every later IniHelper call to this
            // fresh file.
            IniHelper.file = Path.Combine(TempDir(), "Config.ini");
            IniHelper.WriteString("用户", "名字", "张三");
            IniHelper.WriteInt("用户", "次数", 3);
            IniHelper.WriteBoolean("用户", "记住", true);
            IniHelper.WriteString("窗口", "宽", "2.5");
            // Writing the same key again replaces the earlier value.
            IniHelper.WriteString("用户", "名字", "李四");
            Assert.Equal("李四", IniHelper.GetString("用户", "名字"));
            Assert.Equal(3, IniHelper.GetInt("用户", "次数"));
            Assert.True(IniHelper.GetBoolean("用户", "记住"));
            Assert.Equal(2.5f, IniHelper.GetFloat("窗口", "宽"));
            Assert.Equal("无", IniHelper.GetString("用户", "没有", "无"));

            IniHelper.DeleteKey("用户", "名字");
            // A deleted key reads as "" when no default is given.
            Assert.Equal("", IniHelper.GetString("用户", "名字"));
            Assert.Equal(3, IniHelper.GetInt("用户", "次数"));
            IniHelper.ClearSection("用户");
            // A missing integer reads as -1.
            Assert.Equal(-1, IniHelper.GetInt("用户", "次数"));
            Assert.Equal(2.5f, IniHelper.GetFloat("窗口", "宽"));
            IniHelper.ClearAllSection();
            // ClearAllSection also empties 窗口, so its float falls back to -1.
            Assert.Equal(-1f, IniHelper.GetFloat("窗口", "宽"));
        }
    }
}
