// Stand-in for the HyphenationJpn text layout plug-in: breaks text into lines of (width / font size) characters; no line starts with closing punctuation.
using System.Text;
using UnityEngine.UI;

public static class HyphenationJpn
{
    const string Closers = "、。，．・：；？！ー）」』】］｝〕〉》ぁぃぅぇぉっゃゅょァィゥェォッャュョ,.:;?!)]}";

    public static string SetText(Text text, string str)
    {
        int perLine = (int)(text.rectTransform.sizeDelta.x / text.fontSize);
        if (perLine < 1) return str;
        StringBuilder sb = new StringBuilder();
        string[] paragraphs = str.Split('\n');
        for (int p = 0; p < paragraphs.Length; p++)
        {
            if (p > 0) sb.Append('\n');
            string s = paragraphs[p];
            int start = 0;
            while (s.Length - start > perLine)
            {
                int end = start + perLine;
                while (end - 1 > start && Closers.IndexOf(s[end]) >= 0) end--;
                sb.Append(s, start, end - start).Append('\n');
                start = end;
            }
            sb.Append(s, start, s.Length - start);
        }
        return sb.ToString();
    }
}
