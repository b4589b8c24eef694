// Stand-in for the MarkdownSharp library (not served by NuGet here). It has only what KREG calls,
// new Markdown().Transform(text) in AboutOverlay, and hands the text on to the Markdig package.
namespace MarkdownSharp
{
    public class Markdown
    {
        /// <summary>
        /// Markdown text in, HTML out.
        /// </summary>
        public string Transform(string text)
        {
            return Markdig.Markdown.ToHtml(text ?? string.Empty);
        }
    }
}
