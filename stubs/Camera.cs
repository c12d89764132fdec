// Stand-in for the camera/gallery plug-in (a device): gallery and camera give the newest image file of the folder that GALLERY names.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SA.Foundation.Templates
{
    public class SA_Singleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}

public class UM_ImagePickResult
{
    public Texture2D image;
    public bool IsSucceeded { get { return image != null; } }
}

public class UM_ImageSaveResult
{
    public string imagePath;
    public bool IsSucceeded { get { return imagePath != null; } }
}

public class UM_Camera
{
    public event Action<UM_ImagePickResult> OnImagePicked = delegate { };
    public event Action<UM_ImageSaveResult> OnImageSaved = delegate { };

    public void GetImageFromGallery()
    {
        OnImagePicked(Pick(Newest()));
    }

    public void GetImageFromCamera()
    {
        string path = Newest();
        OnImagePicked(Pick(path));
        OnImageSaved(new UM_ImageSaveResult { imagePath = path });
    }

    private static UM_ImagePickResult Pick(string path)
    {
        UM_ImagePickResult result = new UM_ImagePickResult();
        if (path != null)
        {
            result.image = new Texture2D(2, 2);
            result.image.LoadImage(File.ReadAllBytes(path));
        }
        return result;
    }

    private static string Newest()
    {
        string folder = Environment.GetEnvironmentVariable("GALLERY");
        if (!Directory.Exists(folder))
            return null;
        return Directory.GetFiles(folder)
            .Where(f => new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(f).ToLowerInvariant()))
            .OrderBy(File.GetLastWriteTimeUtc).LastOrDefault();
    }
}
