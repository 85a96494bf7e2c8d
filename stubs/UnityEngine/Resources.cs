// Stand-in for Unity's UnityEngine.Resources and its assets (TextAsset, Texture, Texture2D, RenderTexture), read from Host.ResourcesPath.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class Resources
{
    internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    // .txt/.xml give a TextAsset, .png a Texture2D, .prefab a blank GameObject asset.
    public static Object Load(string path)
    {
        if (cache.TryGetValue(path, out var o) && o) return o;
        string b = Path.Combine(Host.ResourcesPath, path), n = Path.GetFileName(path);
        o = null;
        foreach (var ext in new[] { ".txt", ".xml" })
            if (File.Exists(b + ext)) { o = new TextAsset(File.ReadAllBytes(b + ext)); break; }
        if (o == null && File.Exists(b + ".png"))
        {
            var d = File.ReadAllBytes(b + ".png");
            o = d.Length >= 24 ? new Texture2D(BigEndian(d, 16), BigEndian(d, 20)) : new Texture2D(0, 0);
        }
        if (o == null && File.Exists(b + ".prefab")) o = new GameObject(n, new Transform(), true);
        if (o == null) return null;
        o.name = n;
        return cache[path] = o;
    }

    public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { readyFrame = Time.frameCount + 1 };

    static int BigEndian(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    internal TextAsset(byte[] data) { text = new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); }
    public string text { get; }
}

public class Texture : Object
{
    public int width { get; set; }
    public int height { get; set; }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    /// <summary>
    /// Both methods have empty bodies in this stub, so no pixels are read or uploaded, unlike
    /// Unity, where ReadPixels copies from the active render target and Apply sends the changes to
    /// the GPU.
    /// </summary>
    public void ReadPixels(Rect source, int destX, int destY) { }
    public void Apply() { }
}

public class RenderTexture : Texture
{
    public static RenderTexture active { get; set; }
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
}
