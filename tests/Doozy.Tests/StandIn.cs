using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Doozy.Tests
{
    /// <summary>
    /// A stand-in from stubs/ (or socat) run as a process, with its output lines kept to wait on.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

        private readonly Process process;
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public StandIn(string program, string arguments)
        {
            process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
            process.BeginOutputReadLine();
        }

        public static StandIn Stub(string file, string arguments = "")
        {
            var stub = new StandIn("python3", "-u " + Path.Combine(Repo, "stubs", file) + " " + arguments);
            Thread.Sleep(500);
            return stub;
        }

        /// <summary>
        /// A socat pseudo-terminal pair, name + "0" and name + "1".
        /// </summary>
        public static StandIn PtyPair(string name)
        {
            var socat = new StandIn("socat", $"pty,raw,echo=0,link={name}0 pty,raw,echo=0,link={name}1");
            Until(() => File.Exists(name + "0") && File.Exists(name + "1"));
            Thread.Sleep(200);
            return socat;
        }

        /// <summary>
        /// The next output line that holds part, or null after ms.
        /// </summary>
        public string WaitFor(string part, int ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            string line;
            while (lines.TryTake(out line, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (line.Contains(part))
                    return line;
            return null;
        }

        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        public void Dispose()
        {
            try { process.Kill(); process.WaitForExit(2000); } catch (Exception) { }
        }

        public static bool Until(Func<bool> condition, int ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string name, EventArgs e = null)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, e ?? EventArgs.Empty });
        }
    }
}
