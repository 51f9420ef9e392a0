using UnityEngine;
using System.IO;
using UnityEditor;

public static class EditorSnapshotSaver {
    private static string snapshotsLocation = "S:/Snapshots";

    [MenuItem("QUALATRA Space Blaster/Save Snapshot", false, 200)]
    public static void SaveSnapshot() {
        System.DateTime dateNow = System.DateTime.Now;
        // Folder name is minute-precise on a 12-hour clock with AM/PM, e.g. "2024-03-05 02-07PM";
        // two saves in the same minute reuse one folder.
        string snapshotFolderName = dateNow.ToString("yyyy-MM-dd") + " " + dateNow.ToString("hh-mmtt");
        
        Debug.Log("Snapshot Folder String: \'" + snapshotFolderName + "\'");
        // The root folder is never created here; it must already exist or nothing is copied.
        if (!Directory.Exists(snapshotsLocation)) {
            Debug.LogError("No snapshots location exists at \'" + snapshotsLocation + "\'");
            return;
        }

        string snapshotFolder = snapshotsLocation + "/" + snapshotFolderName;

        Directory.CreateDirectory(snapshotFolder);
        if (!Directory.Exists(snapshotFolder)) {
            Debug.LogError("Failed to create a snapshots folder at \'" + snapshotFolder + "\'");
            return;
        }

        // Application.dataPath is the project's Assets folder; its parent holds ProjectSettings.
        CopyDirectory(Application.dataPath, snapshotFolder + "/Assets");
        if (!Directory.Exists(snapshotFolder + "/Assets")) {
            Debug.LogError("Failed to create a snapshot assets folder at \'" + snapshotFolder + "/Assets\'");
            return;
        }
        
        CopyDirectory(Application.dataPath + "/../ProjectSettings", snapshotFolder + "/ProjectSettings");
        if (!Directory.Exists(snapshotFolder + "/ProjectSettings")) {
            Debug.LogError("Failed to create a snapshot ProjectSettings folder at \'" + snapshotFolder + "/ProjectSettings\'");
            return;
        }
        Debug.LogWarning("Snapshot Saved!");
    }

    /// <summary>
    /// Recursively copies directories first, then files; a file already in the target is overwritten.
    /// </summary>
    private static void CopyDirectory (string source, string target){
        // Base case
        if (!Directory.Exists(source)) {
            // A missing source is silently skipped, so callers check the target afterwards.
            return;
        }
        Directory.CreateDirectory(target);
        // Copy each subdirectory to the target
        // Call it for each subdirectory in source
        foreach (string subDirectory in Directory.GetDirectories(source)) {
            // Declare target subdirectory
            string targetSubDirectory = target + "/" + Path.GetFileName(subDirectory);
            // Create a directory at the target subdirectory location
            Directory.CreateDirectory(targetSubDirectory);
            // Call this function again to copy over subdirectories
            CopyDirectory(new DirectoryInfo(subDirectory).FullName, targetSubDirectory);
        }
        // Copy each file to the target
        // Call it for each file in source
        foreach (string file in Directory.GetFiles(source)) {
            string targetFile = target + "/" + Path.GetFileName(file);
            File.Copy(file, targetFile, true);
        }
        // When we are done, we are back to our initial call to CopyDirectory

    }


}
