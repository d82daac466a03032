/*
 * Tests the Debugger logger through its private statics, read by reflection: the log folder and
 * the in-memory history list. One test turns file logging on and console logging off, then expects
 * the message on disk but not in the history. The other fills the history to its limit and checks
 * how it is trimmed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DebuggerTests
{
    static List<string> History()
    {
        // Depends on the private static field being named "list".
        return (List<string>)typeof(Debugger).GetField("list", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    [Fact]
    public void WritesTheDaysLogFileEvenWhenConsoleLoggingIsOff()
    {
        // the folder is fixed when Debugger is first used (the cache path of that moment)
        string folder = (string)typeof(Debugger).GetField("LogFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.EndsWith("logs/", folder);
        Debugger.LogFiles = true;
        Debugger.isEnabled = false;
        try
        {
            Debugger.print("written to disk");
            string file = Path.Combine(folder, DateTime.Now.ToString("yy-MM-dd") + ".log");
            Assert.True(File.Exists(file));
            Assert.Contains("] written to disk", File.ReadAllText(file));
            // With isEnabled off, the message reaches the file but is not kept in the history.
            Assert.DoesNotContain("written to disk", History());
        }
        finally { Debugger.LogFiles = false; }
    }

    [Fact]
    public void KeepsBetween91And101MessagesOfHistory()
    {
        Debugger.isEnabled = true;
        TextWriter console = UnityEngine.Debug.Output;
        // Sends the 101 prints to TextWriter.Null; the finally block restores the console.
        UnityEngine.Debug.Output = TextWriter.Null;
        try
        {
            History().Clear();
            for (int i = 0; i < 100; i++) Debugger.print(i);
            Assert.Equal(100, History().Count);
            // The 101st message trims the history: the oldest ten are dropped, leaving 101 − 10 =
            // 91, from "10" at index 0 to "100" at index 90.
            Debugger.print(100);
            Assert.Equal(91, History().Count);
            Assert.Equal("10", History()[0]);
            Assert.Equal("100", History()[90]);
        }
        finally { Debugger.isEnabled = false; UnityEngine.Debug.Output = console; }
    }
}
