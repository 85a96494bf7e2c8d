// Stand-in for Unity's UnityEngine.CrashReport: the reports the host adds with CrashReport.Add.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class CrashReport
    {
        static readonly List<CrashReport> all = new List<CrashReport>();

        static CrashReport() { Host.OnReset += () => all.Clear(); }

        public string text;
        public DateTime time;

        CrashReport() { }

        public static CrashReport[] reports => all.ToArray();

        // Stand-in only: a crash report, as if the last run had crashed.
        public static void Add(string text) => all.Add(new CrashReport { text = text, time = DateTime.Now });
    }
}
