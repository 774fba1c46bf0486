// Stand-in for ICSharpCode.AvalonEdit (not served on NuGet for WPF): a text document, syntax
// definitions read from XSHD files, and a TextEditor that shows a document as plain monospaced
// text (no colouring).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>The text a TextEditor shows and edits.</summary>
    public sealed class TextDocument
    {
        public TextDocument(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>A syntax definition, known by its name.</summary>
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    /// <summary>The shared place definitions are resolved from.</summary>
    public sealed class HighlightingManager
    {
        private HighlightingManager()
        {
        }

        public static HighlightingManager Instance { get; } = new HighlightingManager();
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        /// <summary>
        /// Reads an XSHD document (root "SyntaxDefinition" with a "name" attribute). The stand-in
        /// draws no colours, so only the name is kept and no other definition is referenced.
        /// </summary>
        public static IHighlightingDefinition Load(XmlReader reader, HighlightingManager resolver)
        {
            var root = XElement.Load(reader);
            return new XshdDefinition((string)root.Attribute("name"));
        }

        private sealed class XshdDefinition : IHighlightingDefinition
        {
            public XshdDefinition(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// Shows Document in a monospaced text box and writes edits back into it. SyntaxHighlighting is
    /// held but not drawn.
    /// </summary>
    public class TextEditor : TextBox
    {
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
            nameof(Document), typeof(TextDocument), typeof(TextEditor),
            new PropertyMetadata(null, (d, e) => ((TextEditor)d).Text = ((TextDocument)e.NewValue)?.Text ?? string.Empty));

        public static readonly DependencyProperty SyntaxHighlightingProperty = DependencyProperty.Register(
            nameof(SyntaxHighlighting), typeof(IHighlightingDefinition), typeof(TextEditor));

        public TextEditor()
        {
            FontFamily = new FontFamily("Consolas");
            AcceptsReturn = true;
            AcceptsTab = true;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public TextDocument Document
        {
            get => (TextDocument)GetValue(DocumentProperty);
            set => SetValue(DocumentProperty, value);
        }

        public IHighlightingDefinition SyntaxHighlighting
        {
            get => (IHighlightingDefinition)GetValue(SyntaxHighlightingProperty);
            set => SetValue(SyntaxHighlightingProperty, value);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Document != null) Document.Text = Text;
        }
    }
}
