/*
 * On Start, builds an "Asset" folder path and an "Assets.zip" file path under the process working
 * directory; no file is touched.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Networking;

public class testZip : MonoBehaviour
{
    private string Foldername;
    private string rootPath;
    private string outPutFolder;

    // Start is called before the first frame update
    void Start()
    {
        // If the working directory can't be read, the message is logged and all three paths stay
        // null.
        try
        {
            //Get windows current directory files
            rootPath = Directory.GetCurrentDirectory();
            //build paths
            Foldername = System.IO.Path.Combine(rootPath, "Asset");
            outPutFolder = System.IO.Path.Combine(rootPath, "Assets.zip");
        }
        catch (Exception e)
        {
            // Just in case
            Debug.Log(e.Message);
        }
    }
}
