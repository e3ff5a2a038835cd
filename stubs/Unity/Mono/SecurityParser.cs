// Stand-in for Mono.Xml.SecurityParser (Mono's mscorlib): reads XML into a System.Security.SecurityElement tree.
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement root;

        public void LoadXml(string xml)
        {
            root = null;
            var stack = new Stack<SecurityElement>();
            var settings = new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true, IgnoreProcessingInstructions = true, DtdProcessing = DtdProcessing.Ignore };
            using (XmlReader r = XmlReader.Create(new StringReader(xml), settings))
            {
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element)
                    {
                        // Mono keeps attribute values and texts escaped, as SecurityElement wants them
                        var e = new SecurityElement(r.Name);
                        if (root == null) root = e; else stack.Peek().AddChild(e);
                        for (bool a = r.MoveToFirstAttribute(); a; a = r.MoveToNextAttribute())
                            e.AddAttribute(r.Name, SecurityElement.Escape(r.Value));
                        r.MoveToElement();
                        if (!r.IsEmptyElement) stack.Push(e);
                    }
                    else if (r.NodeType == XmlNodeType.EndElement) stack.Pop();
                    else if (r.NodeType == XmlNodeType.Text || r.NodeType == XmlNodeType.CDATA)
                        stack.Peek().Text = SecurityElement.Escape(r.Value);
                }
            }
        }

        public SecurityElement ToXml() { return root; }
    }
}
