// Stand-in for Unity's coroutine types: Coroutine, the yield instructions, AsyncOperation and WWW
// (which reads local files and answers web addresses with an error, as there is no network).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal string MethodName;
        internal object Waiting;
        internal int YieldFrame;
        internal float ResumeAt;
        internal bool Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public class WWW : System.IDisposable
    {
        readonly string m_url;
        byte[] m_bytes;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        /// <summary>
        /// postData and headers are never used, so a form or post body changes nothing; Unity's WWW
        /// sends them as a POST request.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            // The file is read before the constructor returns and isDone is already true, where
            // Unity's WWW downloads over later frames; a coroutine that yields it still resumes
            // only in the next frame, since Ready waits for a new frame count.
            if (url.Contains("://") && !url.StartsWith("file://") || !File.Exists(path))
                error = url.Contains("://") && !url.StartsWith("file://") ? "Cannot resolve destination host" : "Couldn't open file " + path;
            else m_bytes = File.ReadAllBytes(path);
            isDone = true;
            progress = 1f;
        }

        public string url { get { return m_url; } }
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get { return m_bytes ?? new byte[0]; } }
        public string text { get { return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); } }
        public int bytesDownloaded { get { return bytes.Length; } }

        /// <summary>The downloaded bundle, or null when the download failed.</summary>
        public AssetBundle assetBundle
        {
            get { return error != null ? null : new AssetBundle { name = Path.GetFileName(url), m_bytes = bytes }; }
        }

        /// <summary>Keeps the image bytes in the texture; a PNG also gives the texture its size.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            byte[] b = bytes;
            if (b.Length == 0) return;
            texture.m_encoded = b;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
            {
                texture.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                texture.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
            }
        }
        /// <summary>
        /// Does nothing here; Unity's Dispose aborts the request and releases it.
        /// </summary>
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<string> m_fields = new List<string>();
        public void AddField(string fieldName, string value) { m_fields.Add(System.Uri.EscapeDataString(fieldName) + "=" + System.Uri.EscapeDataString(value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", m_fields)); } }
    }
}
