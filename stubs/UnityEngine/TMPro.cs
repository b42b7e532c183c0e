// Stand-in for TextMesh Pro (TMPro: TextMeshProUGUI, TMP_FontAsset, TMP_TextInfo), written from the scripts' calls.
// Nothing is drawn: the text is kept, and its width estimated from its length (about half the font size a character).
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public struct TMP_LineInfo
    {
        public float width;
    }

    public class TMP_TextInfo
    {
        public TMP_LineInfo[] lineInfo;
    }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public Color color { get; set; } = Color.white;
        public Color faceColor { get; set; } = Color.white;
        internal float fontSize = 36f;

        static readonly Regex tags = new Regex("<[^>]*>");

        float Width(string line) => tags.Replace(line, "").Length * fontSize * 0.5f;

        // The width the text needs on one line per paragraph, unwrapped.
        public float preferredWidth
        {
            get
            {
                float w = 0f;
                foreach (string line in (text ?? "").Split('\n')) w = Math.Max(w, Width(line));
                return w;
            }
        }

        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }

        // Lines as laid out: paragraphs wrapped at spaces to the width of the text's RectTransform, if it has one.
        public TMP_TextInfo textInfo
        {
            get
            {
                float max = go != null && transform is RectTransform rt && rt.rect.width > 0f ? rt.rect.width : float.MaxValue;
                var widths = new List<float>();
                foreach (string paragraph in (text ?? "").Split('\n'))
                {
                    string line = null;
                    foreach (string word in paragraph.Split(' '))
                    {
                        string next = line == null ? word : line + " " + word;
                        if (line != null && Width(next) > max) { widths.Add(Width(line)); next = word; }
                        line = next;
                    }
                    widths.Add(Width(line ?? ""));
                }
                // Like TMP's own buffer, the array is longer than the lines in use; unused entries are empty.
                var info = new TMP_TextInfo { lineInfo = new TMP_LineInfo[Math.Max(widths.Count, 4)] };
                for (int i = 0; i < widths.Count; i++) info.lineInfo[i].width = widths[i];
                return info;
            }
        }
    }
}
