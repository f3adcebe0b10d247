using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

using FentaTo.Log;

namespace Torlafen.MapCenter
{
    /// <summary>
    /// Position of one tile in the tile grid of a zoom level.
    /// </summary>
    public class CacheTile
    {
        public CacheTile(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }

    /// <summary>
    /// Disk cache of map tiles: one file a tile, &lt;dir&gt;\&lt;zoom&gt;\&lt;x&gt;_&lt;y&gt;.tile, and an index
    /// (cache.idx) of the tiles with their size and the time they were stored. A tile stored before
    /// the map version is out of date and counts as missing. When the tiles exceed the size limit the
    /// oldest are removed. Callers serialise access (the data source's lock).
    /// </summary>
    public class TileCache
    {
        private class Entry
        {
            public long Size;
            public DateTime Stored;
        }

        private const string IndexName = "cache.idx";

        private readonly bool mWithEncoding;
        private readonly Dictionary<string, Entry> mIndex = new Dictionary<string, Entry>();
        private string mDir;
        private byte mMinZoom;
        private byte mMaxZoom;
        private long mMaxSize;
        private long mSize;
        private DateTime mMapVersion = DateTime.MinValue;

        /// <summary>
        /// With encoding every tile is written through the PNG encoder; without it the tile keeps
        /// the image format it came in.
        /// </summary>
        public TileCache(bool withEncoding)
        {
            mWithEncoding = withEncoding;
        }

        /// <summary>Index changed since it was last loaded or saved.</summary>
        public bool WasChange { get; private set; }

        public void InitCache(string cacheDir, byte minZoom, byte maxZoom, long dataSize)
        {
            mDir = cacheDir;
            mMinZoom = minZoom;
            mMaxZoom = maxZoom;
            mMaxSize = dataSize;
            mIndex.Clear();
            mSize = 0;

            string idx = Path.Combine(mDir, IndexName);
            if (File.Exists(idx))
            {
                foreach (string line in File.ReadAllLines(idx))
                {
                    string[] f = line.Split(';');
                    if (f.Length != 3 || !File.Exists(TilePath(f[0])))
                        continue;
                    Entry e = new Entry();
                    e.Size = long.Parse(f[1], CultureInfo.InvariantCulture);
                    e.Stored = new DateTime(long.Parse(f[2], CultureInfo.InvariantCulture));
                    mIndex[f[0]] = e;
                    mSize += e.Size;
                }
            }
            WasChange = false;
        }

        /// <summary>
        /// Tiles stored before this time are out of date; null takes every stored tile.
        /// </summary>
        public void SetMapVersion(DateTime? version)
        {
            mMapVersion = version ?? DateTime.MinValue;
        }

        public bool ExistInCache(byte zoom, CacheTile tile)
        {
            Entry e;
            if (zoom < mMinZoom || zoom > mMaxZoom || !mIndex.TryGetValue(Key(zoom, tile), out e))
                return false;
            if (e.Stored >= mMapVersion)
                return true;
            Remove(Key(zoom, tile));
            return false;
        }

        public Bitmap GetFromCache(byte zoom, CacheTile tile)
        {
            try
            {
                return new Bitmap(new MemoryStream(File.ReadAllBytes(TilePath(Key(zoom, tile)))));
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Warning, ex, "Tile cache read failed");
                Remove(Key(zoom, tile));
                return null;
            }
        }

        public void AddToCache(Bitmap image, byte zoom, CacheTile tile)
        {
            if (image == null || zoom < mMinZoom || zoom > mMaxZoom)
                return;

            string key = Key(zoom, tile);
            string path = TilePath(key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            ImageFormat format = mWithEncoding || image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : image.RawFormat;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);
                File.WriteAllBytes(path, ms.ToArray());

                Entry old;
                if (mIndex.TryGetValue(key, out old))
                    mSize -= old.Size;
                Entry e = new Entry();
                e.Size = ms.Length;
                e.Stored = DateTime.Now;
                mIndex[key] = e;
                mSize += e.Size;
            }
            WasChange = true;

            // The oldest tiles go first until the cache fits its limit again.
            if (mMaxSize > 0 && mSize > mMaxSize)
            {
                List<KeyValuePair<string, Entry>> all = new List<KeyValuePair<string, Entry>>(mIndex);
                all.Sort(delegate(KeyValuePair<string, Entry> a, KeyValuePair<string, Entry> b) { return a.Value.Stored.CompareTo(b.Value.Stored); });
                foreach (KeyValuePair<string, Entry> kv in all)
                {
                    if (mSize <= mMaxSize)
                        break;
                    Remove(kv.Key);
                }
            }
        }

        public void SaveCache()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, Entry> kv in mIndex)
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", kv.Key, kv.Value.Size, kv.Value.Stored.Ticks));
            File.WriteAllLines(Path.Combine(mDir, IndexName), lines.ToArray());
            WasChange = false;
        }

        public void Clear()
        {
            foreach (string key in new List<string>(mIndex.Keys))
                Remove(key);
            SaveCache();
        }

        private void Remove(string key)
        {
            Entry e;
            if (!mIndex.TryGetValue(key, out e))
                return;
            mIndex.Remove(key);
            mSize -= e.Size;
            try { File.Delete(TilePath(key)); }
            catch (IOException) { }
            WasChange = true;
        }

        private static string Key(byte zoom, CacheTile tile)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}/{1}_{2}", zoom, tile.X, tile.Y);
        }

        private string TilePath(string key)
        {
            string[] p = key.Split('/');
            return Path.Combine(Path.Combine(mDir, p[0]), p[1] + ".tile");
        }
    }
}
