// Stand-in for the gallery plug-in (NativeGallery): there is no device gallery here, so the image's PNG
// is written into a folder, gallery/<album>/ under the data folder (STAIRS_GALLERY names another).
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    public delegate void MediaSaveCallback(string error);

    public static Permission SaveImageToGallery(Texture2D image, string album, string filenameFormatted, MediaSaveCallback callback)
    {
        string folder = Path.Combine(Environment.GetEnvironmentVariable("STAIRS_GALLERY") ?? Path.Combine(Application.persistentDataPath, "gallery"), album);
        Directory.CreateDirectory(folder);
        string name = filenameFormatted.Contains("{0}") ? string.Format(filenameFormatted, Directory.GetFiles(folder).Length + 1) : filenameFormatted;
        string path = Path.Combine(folder, name);
        File.WriteAllBytes(path, image.EncodeToPNG());
        Console.WriteLine("Gallery " + path);
        if (callback != null) callback(null);
        return Permission.Granted;
    }
}
