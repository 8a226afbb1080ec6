// Stand-in for the screenshot plug-in that saves the screen into the phone's photo album. With no
// renderer here, the saved screen is the list of names of the objects active at that moment, one a line,
// in the file fileName.txt of the folder albumName under the current directory.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ScreenshotManager
{
    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        string path = Path.GetFullPath(Path.Combine(albumName, fileName + ".txt"));
        Directory.CreateDirectory(albumName);
        File.WriteAllLines(path, Player.objects.Where(g => g.activeInHierarchy).Select(g => g.name));
        Console.WriteLine("Saved " + path);
    }
}
