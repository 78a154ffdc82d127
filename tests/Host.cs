// Runs the host (example/) as a player would: a fresh save folder, typed commands, its output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tests
{
    public class Host
    {
        public readonly string Save = Path.Combine(Path.GetTempPath(), "knights-" + Guid.NewGuid().ToString("N"));
        public string Output = "";

        // A save past its first start, in normal mode, with these keys set ("key=type:value").
        public static Host Saved(params string[] keys)
        {
            var h = new Host().Run("wait 1");
            h.Write("_IntroState", "int:1");
            h.Write("_gamePlayMode", "int:1");
            foreach (string k in keys) h.Write(k.Split('=')[0], k.Split('=')[1]);
            return h;
        }

        public Host Run(string commands, params string[] args)
        {
            var psi = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
            psi.ArgumentList.Add("--save"); psi.ArgumentList.Add(Save);
            foreach (string a in args) psi.ArgumentList.Add(a);
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
                p.StandardInput.Close();
                Output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Output += err.Result;
            }
            return this;
        }

        // The scene built in this process by the host's scene table, on this save; output goes to `output`.
        public void LoadHere(string scene, Action<string> output)
        {
            UnityEngine.Engine.Reset();
            UnityEngine.Engine.Output = output;
            UnityEngine.Application.persistentDataPath = Save;
            UnityEngine.Engine.SceneBuilder = Example.Scenes.Build;
            UnityEngine.Engine.LoadScene(scene);
        }

        // The Easy Save file: key -> value as text.
        public Dictionary<string, string> Saved()
        {
            string file = Path.Combine(Save, "es2.txt");
            if (!File.Exists(file)) return new Dictionary<string, string>();
            return File.ReadAllLines(file).Where(l => l.Contains("=")).ToDictionary(
                l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf(':') + 1));
        }

        public string this[string key] { get { string v; return Saved().TryGetValue(key, out v) ? v : null; } }

        public void Write(string key, string typeAndValue)
        {
            var lines = File.ReadAllLines(Path.Combine(Save, "es2.txt")).Where(l => !l.StartsWith(key + "=")).ToList();
            lines.Add(key + "=" + typeAndValue);
            File.WriteAllLines(Path.Combine(Save, "es2.txt"), lines);
        }

        // The scenes loaded, in order.
        public List<string> Scenes()
        {
            return Output.Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6).Trim()).ToList();
        }
    }
}
