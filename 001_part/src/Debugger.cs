using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;


public class Debugger {
    
    /// <summary>
    /// Whether the debugger actually logs the messages.
    /// </summary>
    public static bool isEnabled = false;
     
    /// <summary>
    /// Whether log files will be saved to disk.
    /// </summary>
    public static bool LogFiles = false;
    
    /// <summary>
    /// Recent messages kept in memory.
    /// </summary>
    private static List<string> list = new List<string>();
    
    /// <summary>
    /// Folder where the log files are written.
    /// </summary>
    private static string LogFilePath = GetLogFolder();
    
    
    /// <summary>
    /// The trailing slash marks "logs" as a folder.
    /// </summary>
    public static string GetLogFolder() {
        string OutPath=Path.Combine(Application.temporaryCachePath, "logs/");
        return OutPath;
    }
    
    public static void print(object pMessage) {
        try {
            //Write log files when enabled. 
            //That way, we can sort out issues on production games. 
            if (LogFiles) {
                string outpath = LogFilePath;
                if (!Directory.Exists(outpath)) {
                    Directory.CreateDirectory(outpath);
                }
                // One file per local day, named like "24-03-07.log" from the yy-MM-dd format.
                outpath = Path.Combine(outpath, DateTime.Now.ToString("yy-MM-dd") + ".log");
                
                if (!File.Exists(outpath)) {
                    StreamWriter sw = File.CreateText(outpath);
                    sw.Close();
                }
                
                // An append failure is only reported to the console, so the message still reaches
                // the in-memory history.
                try {
                    File.AppendAllText(outpath, "["+DateTime.Now.ToString()+"] " + pMessage + "\n");
                } catch (IOException e) {
                    Debug.Log(e);
                }
            }
            
            // File logging runs before this check, so files are written even when isEnabled is
            // false.
            if (!isEnabled) { 
                return;
            }
            Debug.Log(pMessage);
            //Make sure that the we keep only N messages of history.
            list.Add(Convert.ToString(pMessage));
            // History grows to 101 entries, then the oldest 10 are dropped, so it stays between 91
            // and 101 once full.
            if (list.Count > 100) {
                list.RemoveRange(0,10);
            }
            
        } catch (IOException e) {
            Debug.Log(e);
        }
    }
}
